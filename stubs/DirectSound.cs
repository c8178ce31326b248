// Stand-in for the DirectSound wrapper library (SoftLab.DirectSound): these machines have no sound
// device. It lists one stand-in output device; a secondary buffer keeps the bytes written to it and
// reports Playing from Play until Stop or until the sound's length has passed. WaveFormat reads and
// writes the real WAVEFORMATEX layout.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SoftLab.DirectSound
{
	public enum CooperativeLevel
	{
		Priority = 2
	}

	public enum WaveFormatTag : short
	{
		FormatPCM = 1
	}

	public enum LockFlag
	{
		EntireBuffer = 2
	}

	[Flags]
	public enum BufferDescriptionFlags
	{
		GlobalFocus = 0x8000
	}

	[Flags]
	public enum SecondaryBufferStatus
	{
		Playing = 1
	}

	[Flags]
	public enum BufferPlayFlags
	{
		None = 0
	}

	public class DeviceInformation
	{
		public DeviceInformation(string description, Guid driverGuid)
		{
			Description = description;
			DriverGuid = driverGuid;
		}

		public string Description { get; private set; }
		public Guid DriverGuid { get; private set; }
	}

	public class DevicesCollection : IEnumerable
	{
		private static readonly DeviceInformation[] _devices =
		{
			new DeviceInformation("Stand-in output device", new Guid("5C1E3B9A-7D42-4E6B-9F0A-2B8C4D6E8F10"))
		};

		public int Count { get { return _devices.Length; } }

		public DeviceInformation this[int index] { get { return _devices[index]; } }

		public void Reset()
		{
		}

		public IEnumerator GetEnumerator()
		{
			return _devices.GetEnumerator();
		}
	}

	public class Device : IDisposable
	{
		/// <summary>
		/// The driver GUID is ignored and nothing is opened, whereas DirectSound opens the output
		/// device for that driver here.
		/// </summary>
		public Device(Guid driverGuid)
		{
		}

		/// <summary>
		/// Accepts any handle and level and does nothing, whereas DirectSound applies the level to
		/// the device for that window.
		/// </summary>
		public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level)
		{
		}

		public void Dispose()
		{
		}
	}

	/// <summary>
	/// WAVEFORMATEX: six fixed fields and cbSize, 18 bytes packed on 2.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public class WaveFormat
	{
		private WaveFormatTag _formatTag;
		private short _channels;
		private int _samplesPerSecond;
		private int _averageBytesPerSecond;
		private short _blockAlign;
		private short _bitsPerSample;
		private short _extraSize;

		public WaveFormat()
		{
		}

		public WaveFormat(WaveFormat source)
		{
			_formatTag = source._formatTag;
			_channels = source._channels;
			_samplesPerSecond = source._samplesPerSecond;
			_averageBytesPerSecond = source._averageBytesPerSecond;
			_blockAlign = source._blockAlign;
			_bitsPerSample = source._bitsPerSample;
			_extraSize = source._extraSize;
		}

		public WaveFormatTag FormatTag { get { return _formatTag; } }
		public short Channels { get { return _channels; } }
		public int SamplesPerSecond { get { return _samplesPerSecond; } }
		public int AverageBytesPerSecond { get { return _averageBytesPerSecond; } }
		public short BlockAlign { get { return _blockAlign; } }
		public short BitsPerSample { get { return _bitsPerSample; } }
		public short ExtraSize { get { return _extraSize; } }

		/// <summary>
		/// Reads a format chunk's payload: 16 bytes of PCMWAVEFORMAT, then cbSize and its extra
		/// bytes when the chunk holds them.
		/// </summary>
		public static WaveFormat FromFormatChunk(BinaryReader reader, int formatChunkSize)
		{
			if (formatChunkSize < 16)
				throw new InvalidDataException("Invalid format chunk.");
			WaveFormat wf = new WaveFormat();
			wf._formatTag = (WaveFormatTag)reader.ReadInt16();
			wf._channels = reader.ReadInt16();
			wf._samplesPerSecond = reader.ReadInt32();
			wf._averageBytesPerSecond = reader.ReadInt32();
			wf._blockAlign = reader.ReadInt16();
			wf._bitsPerSample = reader.ReadInt16();
			if (formatChunkSize < 18)
				return wf;
			short extraSize = reader.ReadInt16();
			if (extraSize <= 0)
				return wf;
			WaveFormatExtraData wfex = new WaveFormatExtraData(wf, reader.ReadBytes(Math.Min(extraSize, formatChunkSize - 18)));
			return wfex;
		}

		public static WaveFormat MarshalFromPtr(IntPtr pointer)
		{
			WaveFormat wf = new WaveFormat();
			Marshal.PtrToStructure(pointer, wf);
			return wf;
		}
	}

	public class WaveFormatExtraData : WaveFormat
	{
		public WaveFormatExtraData(WaveFormat format, byte[] extraData)
			: base(format)
		{
			ExtraData = extraData;
		}

		public byte[] ExtraData { get; private set; }
	}

	public class BufferDescription : IDisposable
	{
		public BufferDescription(WaveFormat format)
		{
			Format = format;
		}

		public WaveFormat Format { get; private set; }
		public bool DeferLocation { get; set; }
		public int BufferBytes { get; set; }
		public BufferDescriptionFlags Flags { get; set; }

		public void Dispose()
		{
		}
	}

	public class SecondaryBuffer : IDisposable
	{
		private readonly byte[] _data;
		private readonly int _averageBytesPerSecond;
		private readonly Stopwatch _clock = new Stopwatch();
		private int _position;

		public SecondaryBuffer(BufferDescription desc, Device device)
		{
			if (device == null)
				throw new ArgumentNullException("device");
			_data = new byte[desc.BufferBytes];
			_averageBytesPerSecond = desc.Format.AverageBytesPerSecond;
		}

		public void Write(int offset, byte[] data, LockFlag flags)
		{
			Array.Copy(data, 0, _data, offset, Math.Min(data.Length, _data.Length - offset));
		}

		public SecondaryBufferStatus Status
		{
			get
			{
				// Playing is derived from elapsed time at the format's average rate, counted from
				// the stored position rather than from a real play cursor: 88200 bytes left at
				// 44100 per second read as Playing for two seconds.
				if (_clock.IsRunning && _clock.Elapsed.TotalSeconds * _averageBytesPerSecond < _data.Length - _position)
					return SecondaryBufferStatus.Playing;
				return 0;
			}
		}

		public void SetCurrentPosition(int position)
		{
			_position = position;
		}

		public void Play(int priority, BufferPlayFlags flags)
		{
			_clock.Restart();
		}

		public void Stop()
		{
			if (_clock.IsRunning)
				_position = Math.Min(_data.Length, _position + (int)(_clock.Elapsed.TotalSeconds * _averageBytesPerSecond));
			_clock.Reset();
		}

		public void Dispose()
		{
			_clock.Reset();
		}
	}
}
