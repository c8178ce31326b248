// Stand-in for the outside component behind SLDefaultDirectories.ClassId, which names the
// program's default folders: the user's documents folder for this program's files, and the
// user's application-data folder for settings.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TVClockDesigner.External
{
	[Guid("AF581F2B-A951-489B-AFE6-8D6D9D2D0B16")]
	public class SLDefaultDirectoriesStandIn : ISLDefaultDirectories
	{
		public string GetSettingsDirectory()
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
		}

		public string GetDefaultDirectory()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Application.ProductName);
		}
	}
}
