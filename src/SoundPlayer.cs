/*
 * Holds one PCM sound in memory and plays it through a DirectSound secondary buffer. The samples
 * come from one of two sources. The first is a media file: an IGetAVIInfo COM object locates its
 * audio chunks, which are then read straight from the file. The second is the format and data
 * chunks of an already open RIFF reader. Both paths cap the byte count at a maximum duration,
 * compute the duration from that count and copy all of it into a freshly created buffer. The same
 * bytes can be written back as a standalone WAVE file or as chunks inside a caller's writer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SoftLab.DirectSound;
using TVClockDesigner.External;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
	internal class SoundPlayer : IDisposable
	{
		
		#region Constructors

		public SoundPlayer(Device soundDevice, string fileName, double maxDuration)
		{
			ReloadFile(soundDevice, fileName, maxDuration);
		}

		public SoundPlayer(Device soundDevice, BinaryReader reader, int size, double maxDuration)
		{
			_soundDevice = soundDevice;
			_loadedFile = null;
			try
			{
				// Expects a format chunk followed directly by a data chunk, and rejects any format
				// that is not PCM.
				using (RiffChunkInfo chunkFmt = RiffChunkInfo.ReadChunk(reader, Fourcc.Format, null))
				{
					_wf = new WaveFormat(WaveFormat.FromFormatChunk(reader, (int)chunkFmt.Size));
					if (_wf.FormatTag != WaveFormatTag.FormatPCM)
						throw new ExceptionForUser(Messages.AudioFormatIsNotPCM);
				}
				using (RiffChunkInfo chunkData = RiffChunkInfo.ReadChunk(reader, Fourcc.Data, null))
				{
					int dataSize = (int)chunkData.Size;
					// Byte limit in whole sample frames.
					int bufDataSize = _wf.BlockAlign * (int)(maxDuration * _wf.SamplesPerSecond);
					if (dataSize > bufDataSize)
						dataSize = bufDataSize;
					_soundData = reader.ReadBytes(dataSize);
					// For that PCM format, AverageBytesPerSecond is 176400, so 441000 bytes give a
					// duration of 2.5 s.
					_duration = _soundData.Length / (double)_wf.AverageBytesPerSecond;
				}
				CreateSoundBufferAndWrite();
			}
			catch
			{
				// If loading did not produce a format and non-empty data, both are cleared so
				// IsInitialized reports false. The exception is rethrown in either case.
				if (_wf == null || _soundData == null || _soundData.Length == 0)
				{
					_wf = null;
					_soundData = null;
				}
				throw;
			}
		}

		private void CreateSoundBufferAndWrite()
		{
			// Any earlier buffer is released first. Without a format, data or device the method
			// leaves no buffer, which turns play and stop into no-ops.
			if (_soundBuffer != null)
				_soundBuffer.Dispose();
			_soundBuffer = null;
			if (_wf == null || _soundData == null || _soundDevice == null)
				return;
			using (BufferDescription bd = new BufferDescription(_wf))
			{
				// DeferLocation leaves hardware or software placement to play time, and
				// GlobalFocus keeps the sound audible while another application has focus.
				bd.DeferLocation = true;
				// The buffer is sized to the whole sound, so a single write fills it and playback
				// needs no streaming.
				bd.BufferBytes = _soundData.Length;
				bd.Flags |= BufferDescriptionFlags.GlobalFocus;
				_soundBuffer = new SecondaryBuffer(bd, _soundDevice);
			}	
			_soundBuffer.Write(0, _soundData, LockFlag.EntireBuffer);
		}
		
		#endregion

		#region Finalizing and disposing

		~SoundPlayer()
		{
			Dispose(false);
		}

		public bool IsPlaying
		{
			get
			{
				return _soundBuffer != null && (_soundBuffer.Status & SecondaryBufferStatus.Playing) != 0;
			}
		}

		public double Duration
		{
			get
			{ 
				return _duration; 
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				// Only the explicit Dispose path releases the secondary buffer; a finalizer run
				// only marks the object as disposed.
				if (disposing)
				{
					if (_soundBuffer != null)
						_soundBuffer.Dispose();
					_soundBuffer = null;
					_soundDevice = null;
				}
				_disposed = true;
			}
		}

		#endregion

		public void play()
		{
			if (_soundBuffer != null)
			{
				// Stopping and rewinding first makes play restart a sound that is already playing
				// from its beginning. BufferPlayFlags.None plays it once without looping.
				_soundBuffer.Stop();
				_soundBuffer.SetCurrentPosition(0);
				_soundBuffer.Play(0, BufferPlayFlags.None);
			}
		}

		public void stop()
		{
			if (_soundBuffer != null)
				_soundBuffer.Stop();
		}

		public void saveToFile(string fileName)
		{
			// The outer RIFF WAVE chunk wraps the format and data chunks, and the nested using
			// blocks close the inner chunks before the outer one.
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			using (BinaryWriter writer = new BinaryWriter(stream))
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.RIFF, Fourcc.Wave))
			{
				WriteFormatChankForWave(writer);
				WriteDataChank(writer);
			}
		}

		/// <summary>
		/// Uses Fourcc.Format, the tag the reader constructor looks for, whereas the standalone
		/// file uses Fourcc.FormatWAV.
		/// </summary>
		private void WriteFormatChank(BinaryWriter writer)
		{
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.Format, null))
				writer.Write(_wf);
		}

		private void WriteFormatChankForWave(BinaryWriter writer)
		{
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.FormatWAV, null))
				writer.Write(_wf);
		}

		private void WriteDataChank(BinaryWriter writer)
		{
			using (RiffChunkInfo.CreateChunk(writer, Fourcc.Data, null))
			{
				writer.Write(_soundData);
				// RIFF chunks are word aligned, so an odd-length data block gets one pad byte.
				if ((_soundData.Length & 1) != 0)
					writer.Write((byte)0);
			}
		}

		/// <summary>
		/// Writes the format and data chunks in the order the BinaryReader constructor reads them
		/// back.
		/// </summary>
		public void save(BinaryWriter writer)
		{
			WriteFormatChank(writer);
			WriteDataChank(writer);
		}

		internal void UpdatePlayer(Device soundDevice, double maxDuration)
		{
			_soundDevice = soundDevice;
			// Rebuilds the buffer on the given device from the sound data already held.
			CreateSoundBufferAndWrite();
		}

		private void ReloadFile(Device soundDevice, string fileName, double maxDuration)
		{
			_soundDevice = soundDevice;
			_loadedFile = fileName;

			IGetAVIInfo info = null;

			try
			{
				info = (IGetAVIInfo)GetAVIInfo.Create();
				info.Load(fileName);
				int audioCount = 0;
				info.GetAudioStreamNumber(out audioCount);
				if (audioCount < 1)
					throw new Exception("No audio streams.");
				int audioStream, size;
				int sizeInfo = 64;
				IntPtr ptrAudioInfo = Marshal.AllocHGlobal(sizeInfo);
				try
				{
					// The stream-info call is used here only to learn the size of the format
					// structure, and its 64-byte buffer is freed right away.
					info.GetAudioStreamInfo(0, ptrAudioInfo, sizeInfo, out audioStream, out size);
				}
				finally
				{
					Marshal.FreeHGlobal(ptrAudioInfo);
				}
				IntPtr ptrFormat = Marshal.AllocHGlobal(size);
				try
				{
					info.GetAudioFormatInfo(0, ptrFormat, size, out audioStream);
					_wf = WaveFormat.MarshalFromPtr(ptrFormat);
				}
				finally
				{
					Marshal.FreeHGlobal(ptrFormat);
				}
				if (_wf.FormatTag != WaveFormatTag.FormatPCM)
					throw new ExceptionForUser(Resources.Messages.AudioFormatIsNotPCM);
				// This is the same whole-frame byte budget as in the reader constructor.
				uint dataSize = (uint)_wf.BlockAlign * (uint)(maxDuration * _wf.SamplesPerSecond);
				int dataBlocks;
				info.GetAudioChunkNumber(0, out dataBlocks);
				using (MemoryStream mem = new MemoryStream())
				using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				using (BinaryReader reader = new BinaryReader(stream))
				{
					// Reads chunk by chunk until the chunks run out or the budget is used up. With
					// a budget of 1000 and two 600-byte chunks, it reads 600 bytes, then 400, then
					// stops.
					for (int i = 0; i < dataBlocks && dataSize > 0; i++)
					{
						int offsetHigh;
						uint offsetLow, blocksSize;
						info.GetAudioChunkInfo(0, i, out offsetHigh, out offsetLow, out blocksSize);
						blocksSize = (blocksSize > dataSize) ? dataSize : blocksSize;
						dataSize -= blocksSize;
						// The high and low halves form a 64-bit offset; for example, high 1 and
						// low 16 give 4294967312.
						long offset = ((long)offsetHigh << 32) | offsetLow;
						stream.Seek(offset, SeekOrigin.Begin);
						mem.Write(reader.ReadBytes((int)blocksSize), 0, (int)blocksSize);
					}
					_soundData = mem.ToArray();
					_duration = _soundData.Length / (double)_wf.AverageBytesPerSecond;
				}
				CreateSoundBufferAndWrite();
			}
			catch
			{
				// As in the reader constructor, an incomplete load clears the format and data, and
				// here it also forgets the file name.
				if (_wf == null || _soundData == null || _soundData.Length == 0)
				{
					_wf = null;
					_soundData = null;
					_loadedFile = null;
				}
				throw;
			}
			finally
			{
				// A COM object is released on success and failure alike; a stand-in is not a COM object.
				if (info != null && Marshal.IsComObject(info))
					Marshal.ReleaseComObject(info);
			}
		}

		public bool IsInitialized
		{
			get 
			{ 
				return _wf != null && _soundData != null && _soundData.Length != 0;
			}
		}

		private Device _soundDevice;
		private SecondaryBuffer _soundBuffer;
		private WaveFormat _wf;
		protected bool _disposed;
		/// <summary>
		/// Stays null when the sound was read from a RIFF reader.
		/// </summary>
		private string _loadedFile;
		private byte[] _soundData;
		private double _duration;
	}
}
