/*
 * Declares two IUnknown-based COM interfaces for image export, where the query interface hands out
 * the exporter object. Because the layout is IUnknown-based, member order must match the native
 * vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	[Guid("2B7BDDD5-A9EB-4185-BB6B-34C42208D421")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDDImageExport
	{		
		/// <summary>
		/// The pixel buffer crosses as an untyped pointer, with width and height passed beside it.
		/// </summary>
		void Export(
			string fileName,
			int width,
			int height,
			IntPtr pData);
	};

	[Guid("D0BA3B16-BD3F-4BFD-972C-027268E56F32")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDDImageExportQuery
	{
		string GetExportFilterString();
		IDDImageExport GetExportObject(
			string fileName,
			int filterIndex,
			IntPtr pStorage);
		void ConfigureExport(
			IntPtr hwndOwner,
			int index,
			IntPtr pStorage);
	};
}
