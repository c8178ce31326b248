/*
 * Declares an IUnknown-based COM interface for writing WAV data in chunks from raw pointers, plus
 * a helper that activates its class by fixed ID.
 */
using System;
using System.Runtime.InteropServices;
using SoftLab.DirectSound;

namespace TVClockDesigner.External
{
	[Guid("60B2FB80-5741-406D-BC09-5372C80FC915")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]	
	public interface IWriteWAV
	{
		/// <summary>
		/// This put_/get_ pair splits one COM property into a setter and a getter, and the getter
		/// returns its value through an out parameter.
		/// </summary>
		void put_MaxDataRate(int nKBytesPerSec);

		void get_MaxDataRate(out int pnKBytesPerSec);

		void Open(
			string file,
			[MarshalAs(UnmanagedType.LPStruct)] WaveFormat pWaveFormat,
			uint fmtsize);
        
		void WriteChunk(
			IntPtr pChunkBuff,
			uint datasize);
        
		void Close();
	};

	public static class WriteWAV
	{
		public static readonly Guid ClassId = new Guid("3F87A186-F08E-479A-A743-E94BEE0771C5");
		public static object Create()
		{
			return ComActivator.Create(ClassId);
		}
	}
}
