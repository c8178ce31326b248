using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TVClockDesigner.Tests
{
	public class ComTests
	{
		[Fact]
		public void DataAndSettingsFoldersExist()
		{
			Assert.True(Directory.Exists(Program.SLDataPath));
			Assert.True(Directory.Exists(Program.SettingsPath));
			Assert.Equal("IxtaNo", Path.GetFileName(Program.SettingsPath));
		}

		[Fact]
		public void AboutBoxShowsTheStringsItWasGiven()
		{
			string shown = null;
			// Runs on every idle tick until the dialog appears, so it has to tolerate ticks where
			// no form with that title is open yet.
			EventHandler closeAboutBox = delegate
			{
				Form aboutBox = null;
				foreach (Form form in Application.OpenForms)
					if (form.Text == "About Test")
						aboutBox = form;
				if (aboutBox != null)
				{
					shown = aboutBox.Controls[0].Text;
					aboutBox.Close();
				}
			};
			Application.Idle += closeAboutBox;
			bool result;
			using (Form owner = new Form())
			using (BeltaDex.Dialog dialog = new BeltaDex.Dialog())
			{
				owner.Show();
				dialog.AboutDlgTitle = "About Test";
				dialog.ProgramDescr = "Description";
				dialog.CopyrightStr = "Copyright";
				dialog.CopyrightCompany = "Company";
				result = dialog.Show(owner.Handle, false);
			}
			// Unhooked here so the handler does not keep closing forms in later tests.
			Application.Idle -= closeAboutBox;

			Assert.True(result);
			Assert.Contains("Description", shown);
			Assert.Contains("Copyright", shown);
			Assert.Contains("Company", shown);
		}
	}
}
