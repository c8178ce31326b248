// Stand-in for the outside about box behind BeltaDex.Dialog's class id: it keeps the strings it is
// given by slot and shows them in a plain modal dialog owned by the given window. Where no program
// name or version was given, it shows the program's own, read from the assembly it is built into
// (the module whose handle it is handed). It shows no licence state and unlocks nothing.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BeltaDex
{
	[Guid("92B01CAD-E832-4516-AE94-EB0BD965EDB6")]
	public class AboutBoxStandIn : IShowAboutDlgDispatch, IBeltaDexSetString
	{
		private readonly string[] _strings = new string[9];

		public void SetString(int lIndex, string bstrString)
		{
			_strings[lIndex] = bstrString;
		}

		public void ShowAboutDlg2(long lParentHwnd, long lModuleHandle, int lIconID, int lUserLicenseRequire, int lLocale)
		{
			Assembly program = typeof(AboutBoxStandIn).Assembly;
			if (String.IsNullOrEmpty(_strings[(int)eBeltaDexInfoType.eSLAInfoProgramName]))
				_strings[(int)eBeltaDexInfoType.eSLAInfoProgramName] = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyProductAttribute))).Product;
			if (String.IsNullOrEmpty(_strings[(int)eBeltaDexInfoType.eSLAInfoVersionNum]))
				_strings[(int)eBeltaDexInfoType.eSLAInfoVersionNum] = program.GetName().Version.ToString();
			using (Form form = new Form())
			{
				Label label = new Label();
				label.Dock = DockStyle.Fill;
				label.Padding = new Padding(12);
				label.Text = String.Join(Environment.NewLine + Environment.NewLine,
					Array.FindAll(_strings, s => !String.IsNullOrEmpty(s) && s != _strings[(int)eBeltaDexInfoType.eSLAInfoAboutDlgTitle]));
				Button ok = new Button();
				ok.Text = "OK";
				ok.Dock = DockStyle.Bottom;
				ok.DialogResult = DialogResult.OK;
				form.Text = _strings[(int)eBeltaDexInfoType.eSLAInfoAboutDlgTitle];
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(360, 220);
				form.Controls.Add(label);
				form.Controls.Add(ok);
				form.AcceptButton = form.CancelButton = ok;
				form.ShowDialog(Control.FromHandle(new IntPtr(lParentHwnd)));
			}
		}
	}
}
