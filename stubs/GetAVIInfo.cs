// Stand-in for the outside RIFF media reader behind GetAVIInfo.ClassId: it reads RIFF WAVE files
// for the members SoundPlayer calls (one audio stream, its format and its data chunk).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TVClockDesigner.External
{
	[Guid("568DF44F-DEAC-11D3-BBEE-0000B4908D28")]
	public class GetAVIInfoStandIn : IGetAVIInfo
	{
		private const int WaveFormatExSize = 18;
		private byte[] _format;
		private long _dataOffset;
		private uint _dataSize;

		public void Load(string file_name)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file_name)))
			using (RiffChunkInfo riff = RiffChunkInfo.ReadChunk(reader, Fourcc.RIFF, Fourcc.Wave))
			{
				_format = null;
				_dataOffset = -1;
				long end = Math.Min(riff.Offset + riff.Size, reader.BaseStream.Length);
				while (reader.BaseStream.Position + 8 <= end)
				{
					using (RiffChunkInfo chunk = RiffChunkInfo.ReadChunk(reader, null))
					{
						if (chunk.Id == Fourcc.FormatWAV)
							_format = reader.ReadBytes((int)chunk.Size);
						else if (chunk.Id == Fourcc.Data)
						{
							_dataOffset = chunk.Offset;
							_dataSize = (uint)Math.Min(chunk.Size, end - chunk.Offset);
						}
					}
					// Chunk bodies are word aligned.
					if ((reader.BaseStream.Position & 1) != 0)
						reader.BaseStream.Position++;
				}
			}
			if (_format == null || _dataOffset < 0)
				throw new InvalidDataException("Not a RIFF WAVE file.");
		}

		public void GetAudioStreamNumber(out int num)
		{
			num = _format == null ? 0 : 1;
		}

		/// <summary>
		/// size_info is the format's size, at least a whole WAVEFORMATEX.
		/// </summary>
		public void GetAudioStreamInfo(int index, IntPtr stream_header, int size, out int ln, out int size_info)
		{
			ln = 0;
			size_info = Math.Max(_format.Length, WaveFormatExSize);
		}

		public void GetAudioFormatInfo(int index, IntPtr format_info, int buf_size, out int copy_size)
		{
			copy_size = Math.Min(buf_size, Math.Max(_format.Length, WaveFormatExSize));
			byte[] buffer = new byte[copy_size];
			Array.Copy(_format, buffer, Math.Min(_format.Length, copy_size));
			Marshal.Copy(buffer, 0, format_info, copy_size);
		}

		public void GetAudioChunkNumber(int index, out int chunk_count)
		{
			chunk_count = 1;
		}

		public void GetAudioChunkInfo(int index, int chunk_number, out int hi_offset, out uint low_offset, out uint size)
		{
			hi_offset = (int)(_dataOffset >> 32);
			low_offset = (uint)_dataOffset;
			size = _dataSize;
		}

		public void GetName(out string file_name) { throw new NotSupportedException(); }
		public void GetVideoStreamNumber(out int num) { throw new NotSupportedException(); }
		public void GetVideoStreamInfo(int index, IntPtr stream_header, int size, out int ln, out int size_info, out int size_infoex) { throw new NotSupportedException(); }
		public void GetVideoFrameNumber(int index, out int frame_count) { throw new NotSupportedException(); }
		public void GetVideoFrameInfo(int index, int frame_number, out int hi_offset, out uint low_offset, out uint size) { throw new NotSupportedException(); }
		public void GetVideoFormatInfo(int index, out byte format_info, int buf_size, out int copy_size) { throw new NotSupportedException(); }
		public void GetVideoExtFormatInfo(int index, out byte format_info, int buf_size, out int copy_size) { throw new NotSupportedException(); }
		public void GetAudioSampleInfo(int index, uint sample_number, out uint chunk_num, out uint offset) { throw new NotSupportedException(); }
		public void GetMainHeader(out byte buffer, int buf_size, out int copy_size) { throw new NotSupportedException(); }
		public void GetVideoFrameInfo2(int index, int frame_number, out int hi_offset, out uint low_offset, out uint size, out uint flags) { throw new NotSupportedException(); }
		public void GetAudioChunkInfo2(int index, int chunk_number, out int hi_offset, out uint low_offset, out uint size, out uint flags) { throw new NotSupportedException(); }
		public void FastLoad(string file_name) { throw new NotSupportedException(); }
	}
}
