/*
 * Declares a dual COM interface for inspecting an AVI file, plus a helper that activates its class
 * by fixed ID. Load or FastLoad takes the file name, and most other members take a stream index to
 * report counts, headers, format blocks and per-frame or per-chunk positions. Each DispId fixes
 * the member's dispatch number for late-bound callers.
 */
using System;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[Guid("3CB22126-3A53-4309-838D-1580A2339C8E")]
	public interface IGetAVIInfo
	{
		[DispId(1)]
		void Load(string file_name);
		[DispId(2)]
		void GetName(out string file_name);
		[DispId(3)]
		void GetVideoStreamNumber(out int num);
		[DispId(4)]
		void GetAudioStreamNumber(out int num);
		/// <summary>
		/// The caller supplies a header buffer pointer and its byte size, and the three trailing
		/// values come back as outputs.
		/// </summary>
		[DispId(5)]
		void GetVideoStreamInfo (
			int index,
			IntPtr stream_header,
			int size,
			out int ln,
			out int size_info,
			out int size_infoex);
		[DispId(6)]
		void GetAudioStreamInfo (
			int index,
			IntPtr stream_header,
			int size,
			out int ln,
			out int size_info);
		[DispId(7)]
		void GetVideoFrameNumber(int index, out int frame_count);
		[DispId(8)]
		void GetAudioChunkNumber(int index, out int chunk_count);
		/// <summary>
		/// The 64-bit file offset is split: offset = ((long)hi_offset &lt;&lt; 32) | low_offset.
		/// </summary>
		[DispId(9)]
		void GetVideoFrameInfo(
			int index,
			int frame_number,
			out int hi_offset,
			out uint low_offset,
			out uint size);
		[DispId(10)]
		void GetAudioChunkInfo(
			int index,
			int chunk_number,
			out int hi_offset,
			out uint low_offset,
			out uint size);
		/// <summary>
		/// Unlike the IntPtr in the audio variant, format_info is a by-reference byte, so the
		/// native side receives the address of whichever byte the caller passes.
		/// </summary>
		[DispId(11)]
		void GetVideoFormatInfo(
			int index,
			out byte format_info,
			int buf_size,
			out int copy_size);
		[DispId(12)]
		void GetAudioFormatInfo(
			int index,
			IntPtr format_info,
			int buf_size,
			out int copy_size);
		[DispId(13)]
		void GetVideoExtFormatInfo(
			int index,
			out byte format_info,
			int buf_size,
			out int copy_size);
		[DispId(14)]
		void GetAudioSampleInfo(
			int index,
			uint sample_number,
			out uint chunk_num,
			out uint offset);
		[DispId(15)]
		void GetMainHeader(
			out byte buffer,
			int buf_size,
			out int copy_size);
		/// <summary>
		/// Matches GetVideoFrameInfo plus a flags output, and the offset is rebuilt the same way:
		/// hi 1 and low 16 give 4294967312.
		/// </summary>
		[DispId(16)]
		void GetVideoFrameInfo2(
			int index,
			int frame_number,
			out int hi_offset,
			out uint low_offset,
			out uint size,
			out uint flags);
		[DispId(17)]
		void GetAudioChunkInfo2(
			int index,
			int chunk_number,
			out int hi_offset,
			out uint low_offset,
			out uint size,
			out uint flags);
		[DispId(18)]
		void FastLoad(string file_name);
	}

	public static class GetAVIInfo
	{
		public static readonly Guid ClassId = new Guid("568DF44F-DEAC-11D3-BBEE-0000B4908D28");
		public static object Create()
		{
			return ComActivator.Create(ClassId);
		}
	}
}
