using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BeltaDex
{
	/// <summary>
	/// Member values are sent as the lIndex of SetString, so each explicit number must stay as the
	/// native component expects; renaming is harmless, renumbering is not.
	/// </summary>
	public enum eBeltaDexInfoType
	{
		eSLAInfoAboutDlgTitle = 0,
		eSLAInfoProgramName = 1,
		eSLAInfoVersionNum = 2,
		eSLAInfoProgramDescr = 3,
		eSLAInfoCopyrightStr = 4,
		eSLAInfoCopyrightCompany = 5,
		eSLAInfoRegisteredTo = 6,
		eSLAInfoProductsList = 7,
		eSLAInfoSoftwareTitle = 8
	}

	/// <summary>
	/// Interfaces derived from IUnknown are called by slot, so method order and signatures must
	/// match the native declaration exactly; the Guid is what QueryInterface asks for.
	/// </summary>
	[Guid("424ED810-EE03-4BC1-8058-E882B1C6E330")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
	public interface IBeltaDexAddInfo 
	{
		/// <summary>
		/// Sets addional information (info, menu command and window caption).
		/// </summary>
		/// <param name="bstrAddInfo">
		///		Additional information that willl be displayed on info page.
		///		If you don't specify information text and pass NULL, you must specify 
		///		ID of additional info string to be shown with indirect string option.
		/// </param>
		/// <param name="bstrButton">
		///		Additional button caption or NULL.
		///		If you don't specify text and pass NULL, you must specify 
		///		ID of additional from the string table with indirect string option.
		/// </param>
		/// <param name="bstrCaption">
		///		Additional caption or NULL.
		///		If you don't specify text and pass NULL, you must specify 
		///		ID of additional from the string table with indirect string option.
		/// </param>
		void SetAddInfo(
			string bstrAddInfo,
			string bstrButton,
			string bstrCaption); 
	}

	/// <summary>
	/// lIndex takes an eBeltaDexInfoType value cast to int.
	/// </summary>
	[Guid("E3608DE0-A4FC-4B80-B7DE-FF1E84885DA6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation)]
	public interface IBeltaDexSetString 
	{
		/// <summary>
		/// Sets string value for specified item.
		/// </summary>
		/// <param name="lIndex">
		///		String to replace. You can specify one of the following values:
		///		- SLA_ABOUT_DLG_TITLE
		///		- SLA_PROGRAM_NAME
		///		- SLA_VERSION_NUM
		///		- SLA_PROGRAM_DESCR
		///		- SLA_COPYRIGHT_STR
		///		- SLA_COPYRIGHT_COMPANY
		///		- SLA_REGISTERED_TO
		///		- SLA_PRODUCTS_LIST
		///		- SLA_SOFTWARE_TITLE
		/// </param>
		/// <param name="bstrString">New string value to replace with.</param>
		void SetString(int lIndex, string bstrString); 
	}

	/// <summary>
	/// The DispId is the number late-bound callers invoke ShowAboutDlg by, so it must stay as
	/// registered in the type library.
	/// </summary>
	[Guid("8D578F9B-D703-4377-A3B3-A59CC0991AC7") ]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
	public interface IShowAboutDlg
	{
		/// <summary>
		/// Shows "Software License" about dialog.
		/// </summary>
		/// <param name="lParentHwnd">Window handle of the parent window.</param>
		/// <param name="lModuleHandle">Instance handle of the current application module.</param>
		/// <param name="lIconID">Icon ID.</param> 
		/// <param name="lUserLicenseRequire">
		///		License requirement flag. Set it to 0, if you want to display products 
		///		list independ to user license status or set it to 1 if the list of
		///		products will be displayed only if user has license for the main product.
		/// </param>
		/// <param name="lLocale">Locale ID.</param> 
		[DispId(0x60010000)]
		void ShowAboutDlg(
			int lParentHwnd,
			int lModuleHandle,
			int lIconID,
			int lUserLicenseRequire,
			int lLocale); 
	};

	/// <summary>
	/// C# long is 64 bits, so this variant passes the parent and module handles as 64-bit values,
	/// unlike the int handles of IShowAboutDlg.
	/// </summary>
	[Guid("D09CB827-1A1F-46E1-BDFE-92BD8D96D8E1")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
	public interface IShowAboutDlgDispatch 
	{
		/// <summary>
		/// Shows "Software License" about dialog.
		/// Alternative DIspatch interface.
		/// </summary>
		/// <param name="lParentHwnd">Window handle of the parent window.</param>
		/// <param name="lModuleHandle">Instance handle of the current application module.</param>
		/// <param name="lIconID">Icon ID.</param> 
		/// <param name="lUserLicenseRequire">
		///		License requirement flag. Set it to 0, if you want to display products 
		///		list independ to user license status or set it to 1 if the list of
		///		products will be displayed only if user has license for the main product.
		/// </param>
		/// <param name="lLocale">Locale ID.</param> 

		[DispId(0x00000001)]
		void ShowAboutDlg2(
			long lParentHwnd,
			long lModuleHandle,
			int lIconID,
			int lUserLicenseRequire,
			int lLocale);
	};
}
