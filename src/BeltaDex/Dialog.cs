/*
 * Wraps a COM object, created from a fixed class ID, that shows an About dialog. Callers set the
 * text properties, may call SetAddInfo, and then call Show. Show sends each non-empty string to
 * the object before asking it to display the dialog. Dispose, or the finalizer, releases the COM
 * object the first time it runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace BeltaDex
{
	public class Dialog : IDisposable
	{
		private static readonly Guid CLSID = new Guid("92B01CAD-E832-4516-AE94-EB0BD965EDB6");

		private object _aboutObj;
		private bool disposed;

		public Dialog()
		{
			// Creation failures are swallowed and leave _aboutObj null. Show then returns false
			// and SetAddInfo does nothing.
			try
			{
				_aboutObj = TVClockDesigner.External.ComActivator.Create(CLSID);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Dispose(false) takes the same release path as Dispose(), because Dispose(bool) does not
		/// branch on its flag.
		/// </summary>
		~Dialog()
		{
			Dispose(false);
		}

		public string AboutDlgTitle { get; set; }
		public string ProgramName   { get; set; }
		public string VersionNum    { get; set; }
		public string ProgramDescr  { get; set; }
		public string CopyrightStr  { get; set; }
		public string CopyrightCompany { get; set; }

		/// <summary>
		/// Returns true only when the object supports the dialog interface and every call completes
		/// without throwing. Any exception from setting strings or showing the dialog is turned
		/// into false.
		/// </summary>
		public bool Show(IntPtr owner, bool showUserLicense)
		{
			IntPtr dllInstance = IntPtr.Zero;
			try
			{
				IShowAboutDlgDispatch iShowAboutDlgDispatch;
				IBeltaDexSetString iBeltaDexSetString;
				iShowAboutDlgDispatch = _aboutObj as IShowAboutDlgDispatch;
				if (iShowAboutDlgDispatch == null) return false;
				iBeltaDexSetString = _aboutObj as IBeltaDexSetString;
				if (iBeltaDexSetString != null)
				{
					// Null or empty properties are not sent at all.
					if (!string.IsNullOrEmpty(AboutDlgTitle)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoAboutDlgTitle, AboutDlgTitle);
					if (!string.IsNullOrEmpty(ProgramName)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoProgramName, ProgramName);
					if (!string.IsNullOrEmpty(VersionNum)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoVersionNum, VersionNum);
					if (!string.IsNullOrEmpty(ProgramDescr)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoProgramDescr, ProgramDescr);
					if (!string.IsNullOrEmpty(CopyrightStr)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoCopyrightStr, CopyrightStr);
					if (!string.IsNullOrEmpty(CopyrightCompany)) iBeltaDexSetString.SetString((int)eBeltaDexInfoType.eSLAInfoCopyrightCompany, CopyrightCompany);
				}
				// The handle of this assembly's module and the standard Windows application icon
				// ID are passed along with the owner window. Each handle is widened to a 64-bit
				// integer for the COM call.
				dllInstance = Marshal.GetHINSTANCE(GetType().Module);
				const ushort IDI_APPLICATION = 32512;
				// The current UI culture's LCID goes with the call, so the dialog receives the
				// thread's display language.
				iShowAboutDlgDispatch.ShowAboutDlg2(GetTopLevelWindow(owner).ToInt64(), dllInstance.ToInt64(), IDI_APPLICATION, showUserLicense ? 3 : 2, System.Threading.Thread.CurrentThread.CurrentUICulture.LCID);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public void SetAddInfo(string bstrAddInfo, string bstrButton, string bstrCaption)
		{
			IBeltaDexAddInfo iBeltaDexAddInfo = _aboutObj as IBeltaDexAddInfo;
			if (iBeltaDexAddInfo != null)
			{
				iBeltaDexAddInfo.SetAddInfo(bstrAddInfo, bstrButton, bstrCaption);
			}
		}

		private IntPtr GetTopLevelWindow(IntPtr wnd)
		{
			return wnd;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposed flag makes repeated calls harmless. ReleaseComObject runs only when the
		/// object is a COM wrapper, and the field is cleared either way.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (_aboutObj != null)
				{
					if (Marshal.IsComObject(_aboutObj))
						Marshal.ReleaseComObject(_aboutObj);
					_aboutObj = null;
				}
				disposed = true;
			}
		}
	}
}
