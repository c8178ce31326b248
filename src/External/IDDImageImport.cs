/*
 * Declares two IUnknown-based COM interfaces for image import. The query interface returns an
 * importer for a file name and filter index, and the importer reports its dimensions and alpha
 * depth and takes a raw pointer with its byte size.
 */
using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	[Guid("B8FAD912-576A-4EA6-99A1-E9637571D69A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDDImageImport
	{
		int GetWidth();
		int GetHeight();
		void GetDimensions(
			out int width,
			out int height);
		int GetAlphaDeep();		
		void Import(
			IntPtr pData,
			int dataSize);
	};

	[Guid("8582E2EA-B8B4-490D-83FA-ABB1DBD70743")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDDImageImportQuery
	{
		string GetImportFilterString();
		IDDImageImport GetImportObject(
			string fileName,
			int filterIndex);
	};
}
