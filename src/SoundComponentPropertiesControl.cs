/*
 * Lists each sound slot of a SoundComponent in a three-column list view and lets the user load,
 * export and clear the sound in each slot through a context menu, the Delete key or item
 * activation. A row's index is used as its slot index, so rows are added once in slot order and
 * never reordered or removed. Each action first changes the component and then rewrites the
 * affected rows' duration and status cells from what the component reports. The load and save
 * dialogs share the project's FileDialogDirectory, and each accepted dialog updates it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
	internal class SoundComponentPropertiesControl : UserControl
	{
		/// <summary>
		/// Builds one row per slot: the description, the duration the component reports, and a
		/// loaded or not-loaded status. The duration is formatted from seconds with
		/// Strings.TimeFormat; for example, 75.5 s is passed as 0 hours, 1 minute, 15 seconds and
		/// 500 milliseconds.
		/// </summary>
		public SoundComponentPropertiesControl(SoundComponent component)
		{
			InitializeComponent();
			_component = component;
			for (int i = 0; i < _component.PlayersCount; i++)
			{
				ListViewItem item = new ListViewItem(_component.getPlayerDescription(i));
				TimeSpan time = TimeSpan.FromSeconds(_component.getSoundDuration(i));
				item.SubItems.Add(string.Format(Strings.TimeFormat, time.Hours, time.Minutes, time.Seconds, time.Milliseconds));
				if (_component.getPlayer(i) == null)
					item.SubItems.Add(Strings.NotLoaded);
				else
					item.SubItems.Add(Strings.Loaded);
				_soundsListView.Items.Add(item);
			}
		}

		/// <summary>
		/// Recomputes the menu state each time it opens, so it always matches the current selection
		/// and slot contents.
		/// </summary>
		private void _contextMenu_Opening(object sender, CancelEventArgs e)
		{
			if (_soundsListView.SelectedItems.Count != 1)
			{
				_loadMenuItem.Enabled = false;
				_saveAsMenuItem.Enabled = false;
			}
			else
			{
				_loadMenuItem.Enabled = true;
				// Save As needs exactly one selected row whose slot holds a player.
				_saveAsMenuItem.Enabled = _component.getPlayer(_soundsListView.SelectedIndices[0]) != null;
			}

			// The assignment inside the condition keeps the last tested result, so the loop stops
			// at the first slot with a player. The flag stays false only when no slot has one,
			// including when there are no slots.
			bool loaded = false;
			for (int i = 0; i < _component.PlayersCount; i++)
				if (loaded = _component.getPlayer(i) != null)
					break;

			_clearAllMenuItem.Enabled = loaded;

			// This is the same search limited to the selected rows; with nothing selected, Clear
			// stays disabled.
			loaded = false;
			for (int i = 0; i < _soundsListView.SelectedIndices.Count; i++)
				if (loaded = _component.getPlayer(_soundsListView.SelectedIndices[i]) != null)
					break;

			_clearMenuItem.Enabled = loaded;
		}

		private void _loadMenuItem_Click(object sender, EventArgs e)
		{
			loadSound();
		}

		private void _saveAsMenuItem_Click(object sender, EventArgs e)
		{
			SoundPlayer player = _component.getPlayer(_soundsListView.SelectedIndices[0]);
			if (player == null)
				return;
			SaveFileDialog dialog = new SaveFileDialog()
			{
				DefaultExt = "wav",
				Filter = FileFilters.SoundFiles,
				InitialDirectory = MainForm.Project.FileDialogDirectory
			};
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			// The chosen folder is remembered before writing, so it is kept even if saving then
			// fails.
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			try
			{
				player.saveToFile(dialog.FileName);
			}
			catch
			{
				// Any exception from writing is shown together with the target path instead of
				// being propagated.
				MessageBox.Show(Messages.SoundSavingFailed + "\n" + dialog.FileName, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void _clearAllMenuItem_Click(object sender, EventArgs e)
		{
			_component.clearAllPlayers();
			foreach (ListViewItem item in _soundsListView.Items)
			{
				TimeSpan time = TimeSpan.FromSeconds(_component.getSoundDuration(item.Index));
				// The duration is re-read from the component after clearing, so the cell shows
				// whatever the component reports for an empty slot.
				item.SubItems[1].Text = string.Format(Strings.TimeFormat, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
				item.SubItems[2].Text = Strings.NotLoaded;
			}
		}

		private void _clearMenuItem_Click(object sender, EventArgs e)
		{
			clearSelectedSounds();
		}

		private void _soundsListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Only an unmodified Delete key clears; combinations with Alt, Ctrl or Shift are
			// ignored.
			if (e.Alt || e.Control || e.Shift)
				return;
			if (e.KeyCode == Keys.Delete)
			{
				clearSelectedSounds();
			}
		}

		private void _soundsListView_ItemActivate(object sender, EventArgs e)
		{
			loadSound();
		}

		private void loadSound()
		{
			// Item activation can fire with several rows selected, but loading needs exactly one
			// target row.
			if (_soundsListView.SelectedItems.Count != 1)
				return;
			OpenFileDialog dialog = new OpenFileDialog()
			{
				DefaultExt = "wav",
				Filter = FileFilters.SoundFiles,
				InitialDirectory = MainForm.Project.FileDialogDirectory
			};
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(dialog.FileName);
			ListViewItem item = _soundsListView.SelectedItems[0];
			try
			{
				// The player is built before setPlayer is called, so if reading the file throws,
				// the slot keeps its previous sound. The slot's maximum duration caps how much
				// audio is read.
				SoundPlayer player = new SoundPlayer(MainForm.Project.SoundDevice, dialog.FileName, _component.getMaxSoundDuration(item.Index));
				_component.setPlayer(item.Index, player);
				TimeSpan time = TimeSpan.FromSeconds(_component.getSoundDuration(item.Index));
				item.SubItems[1].Text = string.Format(Strings.TimeFormat, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
				// The status cell shows only the file name, while the tooltip keeps the full path.
				item.SubItems[2].Text = Path.GetFileName(dialog.FileName);
				item.ToolTipText = dialog.FileName;
			}
			catch (ExceptionForUser ex)
			{
				// Messages from ExceptionForUser are shown as written on their own line; other
				// exceptions get the Messages.Error text in front.
				MessageBox.Show(Messages.SoundLoadingFailed + "\n" + dialog.FileName + "\n" + ex.Message, Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Messages.SoundLoadingFailed + "\n" + dialog.FileName + Messages.Error + ex.Message, Captions.Error, MessageBoxButtons.OK , MessageBoxIcon.Error);
			}
		}

		private void clearSelectedSounds()
		{
			// Clears every selected row, not just the focused one, and refreshes each row from the
			// component.
			foreach (ListViewItem item in _soundsListView.SelectedItems)
			{
				_component.setPlayer(item.Index, null);
				TimeSpan time = TimeSpan.FromSeconds(_component.getSoundDuration(item.Index));
				item.SubItems[1].Text = string.Format(Strings.TimeFormat, time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
				item.SubItems[2].Text = Strings.NotLoaded;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// The designer container owns the context menu, so disposing it releases the menu
				// as well.
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundComponentPropertiesControl));
			this._soundsListView = new System.Windows.Forms.ListView();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this._contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this._saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this._clearAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// _soundsListView
			// 
			this._soundsListView.AccessibleDescription = null;
			this._soundsListView.AccessibleName = null;
			resources.ApplyResources(this._soundsListView, "_soundsListView");
			this._soundsListView.BackgroundImage = null;
			this._soundsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader1,
            this.columnHeader3});
			this._soundsListView.ContextMenuStrip = this._contextMenu;
			this._soundsListView.Font = null;
			this._soundsListView.FullRowSelect = true;
			this._soundsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._soundsListView.HideSelection = false;
			this._soundsListView.Name = "_soundsListView";
			this._soundsListView.UseCompatibleStateImageBehavior = false;
			this._soundsListView.View = System.Windows.Forms.View.Details;
			this._soundsListView.ItemActivate += new System.EventHandler(this._soundsListView_ItemActivate);
			this._soundsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._soundsListView_KeyDown);
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// _contextMenu
			// 
			this._contextMenu.AccessibleDescription = null;
			this._contextMenu.AccessibleName = null;
			resources.ApplyResources(this._contextMenu, "_contextMenu");
			this._contextMenu.BackgroundImage = null;
			this._contextMenu.Font = null;
			this._contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._loadMenuItem,
            this.toolStripSeparator1,
            this._saveAsMenuItem,
            this.toolStripSeparator2,
            this._clearAllMenuItem,
            this._clearMenuItem});
			this._contextMenu.Name = "_imageMenu";
			this._contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this._contextMenu_Opening);
			// 
			// _loadMenuItem
			// 
			this._loadMenuItem.AccessibleDescription = null;
			this._loadMenuItem.AccessibleName = null;
			resources.ApplyResources(this._loadMenuItem, "_loadMenuItem");
			this._loadMenuItem.BackgroundImage = null;
			this._loadMenuItem.Name = "_loadMenuItem";
			this._loadMenuItem.ShortcutKeyDisplayString = null;
			this._loadMenuItem.Click += new System.EventHandler(this._loadMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.AccessibleDescription = null;
			this.toolStripSeparator1.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// _saveAsMenuItem
			// 
			this._saveAsMenuItem.AccessibleDescription = null;
			this._saveAsMenuItem.AccessibleName = null;
			resources.ApplyResources(this._saveAsMenuItem, "_saveAsMenuItem");
			this._saveAsMenuItem.BackgroundImage = null;
			this._saveAsMenuItem.Name = "_saveAsMenuItem";
			this._saveAsMenuItem.ShortcutKeyDisplayString = null;
			this._saveAsMenuItem.Click += new System.EventHandler(this._saveAsMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.AccessibleDescription = null;
			this.toolStripSeparator2.AccessibleName = null;
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// _clearAllMenuItem
			// 
			this._clearAllMenuItem.AccessibleDescription = null;
			this._clearAllMenuItem.AccessibleName = null;
			resources.ApplyResources(this._clearAllMenuItem, "_clearAllMenuItem");
			this._clearAllMenuItem.BackgroundImage = null;
			this._clearAllMenuItem.Name = "_clearAllMenuItem";
			this._clearAllMenuItem.ShortcutKeyDisplayString = null;
			this._clearAllMenuItem.Click += new System.EventHandler(this._clearAllMenuItem_Click);
			// 
			// _clearMenuItem
			// 
			this._clearMenuItem.AccessibleDescription = null;
			this._clearMenuItem.AccessibleName = null;
			resources.ApplyResources(this._clearMenuItem, "_clearMenuItem");
			this._clearMenuItem.BackgroundImage = null;
			this._clearMenuItem.Name = "_clearMenuItem";
			this._clearMenuItem.ShortcutKeyDisplayString = null;
			this._clearMenuItem.Click += new System.EventHandler(this._clearMenuItem_Click);
			// 
			// SoundComponentPropertiesControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this._soundsListView);
			this.Font = null;
			this.Name = "SoundComponentPropertiesControl";
			this._contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The component whose slots this control edits; every handler indexes it by list row
		/// index.
		/// </summary>
		private SoundComponent _component;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView _soundsListView;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ContextMenuStrip _contextMenu;
		private System.Windows.Forms.ToolStripMenuItem _loadMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _saveAsMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem _clearAllMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _clearMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader1;
	}
}
