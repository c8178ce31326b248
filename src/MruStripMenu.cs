/*
 * Keeps a most-recent-first list of file names as MruMenuItem entries in a menu item's drop-down,
 * capped at maxEntries, and mirrors it to the values File1..FileN under an HKEY_CURRENT_USER
 * subkey. Every change ends with updateTexts, so the shown numbers always follow the order. The
 * click handler reports the zero-based index that SetFirstFile and RemoveFile also take. The
 * drop-down must hold only MruMenuItem items, or the casts throw.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TVClockDesigner
{
	/// <summary>
	/// The recent files list under a menu item, most recent first, kept under a registry key as
	/// the values File1, File2 and so on.
	/// </summary>
	internal class MruStripMenu : IDisposable
	{
		public delegate void ClickedHandler(int number, string filename);

		private readonly ToolStripMenuItem _recentFileMenuItem;
		private readonly ClickedHandler _clickedHandler;
		private readonly string _registryKeyName;
		private readonly int _maxEntries;

		public MruStripMenu(ToolStripMenuItem recentFileMenuItem, ClickedHandler clickedHandler, string registryKeyName, bool loadFromRegistry, int maxEntries)
		{
			_recentFileMenuItem = recentFileMenuItem;
			_clickedHandler = clickedHandler;
			_registryKeyName = registryKeyName;
			_maxEntries = maxEntries;
			if (loadFromRegistry)
				loadFromRegistryKey();
		}

		public ToolStripItemCollection MenuItems
		{
			get { return _recentFileMenuItem.DropDownItems; }
		}

		/// <summary>
		/// Puts the file first; a file already listed moves there.
		/// </summary>
		public void AddFile(string filename)
		{
			for (int i = MenuItems.Count - 1; i >= 0; i--)
			{
				// Comparing without case makes C:\A.tv and c:\a.tv one entry; walking backwards
				// keeps indices valid while removing.
				if (String.Equals(((MruMenuItem)MenuItems[i]).Filename, filename, StringComparison.OrdinalIgnoreCase))
					MenuItems.RemoveAt(i);
			}
			MenuItems.Insert(0, new MruMenuItem(filename, filename, onItemClick));
			while (MenuItems.Count > _maxEntries)
				MenuItems.RemoveAt(MenuItems.Count - 1);
			updateTexts();
		}

		public void SetFirstFile(int number)
		{
			ToolStripItem item = MenuItems[number];
			MenuItems.RemoveAt(number);
			MenuItems.Insert(0, item);
			updateTexts();
		}

		public void RemoveFile(int number)
		{
			MenuItems.RemoveAt(number);
			updateTexts();
		}

		public void SaveToRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryKeyName))
			{
				// Deleting every value first stops a shorter list from leaving stale FileN values
				// behind.
				foreach (string name in key.GetValueNames())
					key.DeleteValue(name);
				for (int i = 0; i < MenuItems.Count; i++)
					key.SetValue("File" + (i + 1), ((MruMenuItem)MenuItems[i]).Filename);
			}
		}

		public void Dispose()
		{
			MenuItems.Clear();
		}

		private void loadFromRegistryKey()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryKeyName))
			{
				for (int i = 1; i <= _maxEntries; i++)
				{
					string filename = key.GetValue("File" + i) as string;
					// Missing or empty values are skipped, so File1 and File3 without File2 load
					// as items 1 and 2.
					if (!String.IsNullOrEmpty(filename))
						MenuItems.Add(new MruMenuItem(filename, filename, onItemClick));
				}
			}
			updateTexts();
		}

		/// <summary>
		/// Each item shows its number, with an access key for the first nine.
		/// </summary>
		private void updateTexts()
		{
			for (int i = 0; i < MenuItems.Count; i++)
				MenuItems[i].Text = (i < 9 ? "&" : "") + (i + 1) + " " + ((MruMenuItem)MenuItems[i]).Filename;
		}

		private void onItemClick(object sender, EventArgs e)
		{
			MruMenuItem item = (MruMenuItem)sender;
			_clickedHandler(MenuItems.IndexOf(item), item.Filename);
		}
	}
}
