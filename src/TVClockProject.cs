/*
 * Reads and writes the RIFF chunk structure of a clock project file, and implements the sound
 * component stored in it. A chunk writer emits the id and a zero size placeholder, then on
 * EndChunk or Dispose seeks back to patch in the real payload length. A chunk reader checks the id
 * and type, and on Dispose skips to the end of the payload, so using blocks keep nested chunks
 * aligned. Fourcc packs up to four characters into a 32-bit id. SoundComponent keeps three
 * optional players for seconds, minutes and hours, loads and saves them as child chunks, and plays
 * each one when its time boundary comes up on a clock tick.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using SoftLab.DirectSound;

namespace TVClockDesigner
{
    #region RiffChunkInfo
    /// <summary>
    /// Base for chunk readers and writers: holds the chunk's id, its RIFF/LIST type, the payload
    /// size and the stream offset just past the size field; subclasses do the stream work in
    /// Dispose(bool).
    /// </summary>
    public class RiffChunkInfo : IDisposable
    {
        /// <summary>
        /// dirty marks a writer whose size is not yet patched, invalid marks a reader that has not
        /// finished parsing its header, and none means the header is settled.
        /// </summary>
        public enum ChunkFlags
        {
            none = 0x0,
            dirty = 0x1,
            invalid = 0x2
        }

        protected RiffChunkInfo(Fourcc id, Fourcc type)
        {
            _id = id;
            _type = type;
        }

        /// <summary>
        /// The finalizer passes false, so subclasses skip all stream work and only the disposed
        /// flag is set.
        /// </summary>
        ~RiffChunkInfo()
        {
            Dispose(false);
        }

        public Fourcc Id { get { return _id; } }
        public UInt32 Size { get { return _size; } }
        public Fourcc Type { get { return _type; } }
        public long Offset { get { return _offset; } }
        public ChunkFlags Flags { get { return _flags; } }

        public static RiffChunkInfo CreateChunk(BinaryWriter writer, Fourcc id, Fourcc type = null)
        {
            return new RiffChunkWriter(writer, id, type);
        }

        public static RiffChunkInfo ReadChunk(BinaryReader reader, Fourcc id, Fourcc type = null)
        {
            return new RiffChunkReader(reader, id, type);
        }

        /// <summary>
        /// Same as Dispose but leaves the object finalizable; for a writer this is what patches the
        /// size, for a reader what skips to the chunk's end.
        /// </summary>
        public void EndChunk()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    _id = null;
                    _type = null;
                }
                _disposed = true;
            }
        }

        public bool IsDisposed()
        {
            return _disposed;
        }

        protected Fourcc _id = null;
        protected UInt32 _size = 0;
        protected Fourcc _type = null;
        protected long _offset = UInt32.MaxValue;
        protected ChunkFlags _flags = ChunkFlags.dirty;
        protected bool _disposed = false;
    }

    public class RiffChunkWriter: RiffChunkInfo
    {
        /// <summary>
        /// Writes the header immediately: the id, a zero size, then the type for RIFF and LIST. The
        /// offset is taken before the type. Example: a LIST started at position 100 records offset
        /// 108; after its type and 20 bytes of data the position is 132, and the size written at
        /// 104 is 24.
        /// </summary>
        public RiffChunkWriter(BinaryWriter writer, Fourcc id, Fourcc type)
            : base(id, type)
        {
            _writer = writer;
            _flags = ChunkFlags.dirty;

            _writer.Write(_id);
            _writer.Write(0u);
            _offset = _writer.BaseStream.Position;

            if (_id == Fourcc.RIFF || _id == Fourcc.LIST)
            {
                _writer.Write(_type);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Runs once per writer and only on explicit disposal, so finalization never seeks
                // the stream.
                if (disposing && _flags == ChunkFlags.dirty && _writer != null)
                {
                    long nTempOffset = _writer.BaseStream.Position;
                    long diff = nTempOffset - _offset;
                    // A payload of 4 GiB or more cannot be stored in the 32-bit size field.
                    if (diff < 0 || diff >= UInt32.MaxValue)
                    {
                        throw new IOException("Riff chunk too large");
                    }
                    // For a LIST the size includes its 4-byte type.
                    _size = (UInt32)diff;
                    _flags = ChunkFlags.none;
                    // The size sits in the four bytes just before the offset; the position is
                    // restored afterwards so the caller keeps writing after the chunk.
                    _writer.BaseStream.Position = _offset - 4;
                    _writer.Write(_size);
                    _writer.BaseStream.Position = nTempOffset;
                    _writer = null;
                }
            }
            base.Dispose(disposing);
        }

        private BinaryWriter _writer = null;
    }

    public class RiffChunkReader : RiffChunkInfo
    {
        /// <summary>
        /// Reads the id and the size, plus the type for RIFF or LIST, and checks each against the
        /// expected value when one is given; a null id or type accepts whatever is in the stream
        /// and records it. Any mismatch throws while the flags are still invalid.
        /// </summary>
        public RiffChunkReader(BinaryReader reader, Fourcc id, Fourcc type)
            : base(id, type)
        {
            _flags = ChunkFlags.invalid;
            var readId = reader.ReadFourcc();
            if (_id != null && readId != _id)
            {
                throw new Exception(string.Format("RIFF id are different. Expecting an '{0}' , got '{1}'", _id, readId));
            }

            _id = readId;
            _size = reader.ReadUInt32();
            _offset = reader.BaseStream.Position;

            if (_id == Fourcc.RIFF || _id == Fourcc.LIST)
            {
                readId = reader.ReadFourcc();
                if (_type != null && readId != _type)
                {
                    throw new Exception(string.Format("RIFF id are different. Expecting an '{0}' , got '{1}'", _type, readId));
                }
                _type = readId;
            }
            _flags = ChunkFlags.none;
            _reader = reader;
        }

        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Seeks to offset plus size, so any payload the caller did not read is skipped.
                // Example: offset 108 and size 24 land at 132, whether or not the type and data
                // were consumed.
                if (disposing && _flags == ChunkFlags.none  && _reader != null)
                {
                    _reader.BaseStream.Position = _offset + this._size;
                    _reader = null;
                }
            }
            base.Dispose(disposing);
        }

        private BinaryReader _reader = null;
    }
    #endregion

    #region Fourcc
    /// <summary>
    /// A four-character code held as a 32-bit value; equality compares the text forms, not the raw
    /// numbers.
    /// </summary>
    public class Fourcc : IEquatable<Fourcc>, IEquatable<UInt32>
    {
        public UInt32 _id = 0;
        public Fourcc()
        {
            _id = 0;
        }

        public Fourcc(UInt32 id)
        {
            _id = id;
        }

        /// <summary>
        /// Copies up to four characters into the id's memory in order, each truncated to a byte,
        /// and leaves missing ones zero. On a little-endian machine the first character becomes the
        /// low byte, so BinaryWriter writes the characters in file order. Example: "img" yields the
        /// bytes i, m, g, 0.
        /// </summary>
        public unsafe Fourcc(string name)
        {
            UInt32 id = 0;
            sbyte* pId = (sbyte*)&id;
            for (int i = 0; i < 4 && i < name.Length; ++i)
            {
                pId[i] = (sbyte)name[i];
            }
            _id = id;
        }

        public unsafe override string ToString()
        {
            UInt32 id = _id;
            sbyte* pId = (sbyte*)&id;
            // Zero bytes become spaces, so "img" prints as "img " and the result always has four
            // characters.
            return new string(pId, 0, 4).Replace('\0', ' ');
        }

        public static explicit operator string(Fourcc fourcc)
        {
            return fourcc.ToString();
        }

        /// <summary>
        /// Compares the printed forms ignoring case, so "fmt" and "fmt " are equal, as are "RIFF"
        /// and "riff".
        /// </summary>
        public bool Equals(Fourcc other)
        {
            if (other == null)
                return false;
            else
                return this.ToString().Equals(other.ToString(), StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return Equals(obj as Fourcc);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }


        public bool Equals(UInt32 other)
        {
            return Equals(new Fourcc(other));
        }

        // overloading operators
        public static bool operator ==(Fourcc left, Fourcc right)
        {
            // Casting to object avoids recursing into this operator; two nulls are equal, and a
            // null and a non-null are not.
            if ((object)left == null || (object)right == null)
            {
                return Object.Equals(left, right);
            }
            else
            {
                return left.Equals(right);
            }
        }

        public static bool operator !=(Fourcc left, Fourcc right)
        {
            if (left == null || right == null)
            {
                return !Object.Equals(left, right);
            }
            else
            {
                return !left.Equals(right);
            }
        }

        public int Length { get { return 4; } }

        /// <summary>
        /// Chunk ids and LIST types used by the project format; names shorter than four characters
        /// are padded with zero bytes.
        /// </summary>
        public static readonly Fourcc RIFF = new Fourcc("RIFF");
        public static readonly Fourcc LIST = new Fourcc("LIST");
        public static readonly Fourcc Day = new Fourcc("day");
        public static readonly Fourcc DayOfWeek = new Fourcc("dofw");
        public static readonly Fourcc DigitalClock = new Fourcc("dclc");
        public static readonly Fourcc Image = new Fourcc("img");
        public static readonly Fourcc Images = new Fourcc("imgs");
        public static readonly Fourcc Format = new Fourcc("fmt");
        public static readonly Fourcc FormatWAV = new Fourcc("fmt ");
        public static readonly Fourcc Wave = new Fourcc("WAVE");
        public static readonly Fourcc HoursHand = new Fourcc("hour");
        public static readonly Fourcc MainHeader = new Fourcc("clc2");
        public static readonly Fourcc MinutesHand = new Fourcc("min");
        public static readonly Fourcc SecondsHand = new Fourcc("sec");
        public static readonly Fourcc Year = new Fourcc("year");
        public static readonly Fourcc Month = new Fourcc("mnth");
        public static readonly Fourcc Separator = new Fourcc("sep");
        public static readonly Fourcc AM = new Fourcc("am");
        public static readonly Fourcc PM = new Fourcc("pm");
        public static readonly Fourcc Sound = new Fourcc("snd");
        public static readonly Fourcc SecondsSound = new Fourcc("ssnd");
        public static readonly Fourcc MinutesSound = new Fourcc("msnd");
        public static readonly Fourcc HoursSound = new Fourcc("hsnd");
        public static readonly Fourcc Data = new Fourcc("data");
        public static readonly Fourcc Background = new Fourcc("bkgr");
    }

    public static class FourccExtensions
    {
        public static void Write(this BinaryWriter writer, Fourcc fourcc)
        {
            writer.Write(fourcc._id);
        }

        public static Fourcc ReadFourcc(this BinaryReader reader)
        {
            return new Fourcc(reader.ReadUInt32());
        }

        /// <summary>
        /// Reads four bytes and throws unless they match header under the case-insensitive
        /// comparison.
        /// </summary>
        public static void readAndCheckHeader(this BinaryReader reader, Fourcc header)
        {
            Fourcc fourcc = reader.ReadFourcc();
            if (header != fourcc)
            {
                throw new Exception(string.Format("RIFF id are different. Expecting an '{0}' , got '{1}'", header, fourcc));
            }
        }

        /// <summary>
        /// Writes the fields in WAVEFORMATEX order: tag, channels, sample rate, average byte rate,
        /// block align and bits per sample. A 16-bit extra-size field follows, then that many extra
        /// bytes; formats without extra data get a zero size.
        /// </summary>
        public static void Write(this BinaryWriter writer, WaveFormat wf)
        {
            writer.Write((UInt16)wf.FormatTag);
            writer.Write((UInt16)wf.Channels);
            writer.Write((UInt32)wf.SamplesPerSecond);
            writer.Write((UInt32)wf.AverageBytesPerSecond);
            writer.Write((UInt16)wf.BlockAlign);
            writer.Write((UInt16)wf.BitsPerSample);
            WaveFormatExtraData wfex = wf as WaveFormatExtraData;
            if (wfex != null)
            {
                writer.Write((UInt16)wf.ExtraSize);
                if (wf.ExtraSize > 0)
                {
                    writer.Write(wfex.ExtraData, 0, wf.ExtraSize);
                }
            }
            else
            {
                writer.Write((UInt16)0);
            }
        }
    }
    #endregion

    #region SoundComponent
    /// <summary>
    /// Slot 0 plays on each second, slot 1 on each minute and slot 2 on each hour; any slot may be
    /// empty.
    /// </summary>
    internal class SoundComponent : ProjectComponentBase
    {
        const int maxPlayers = 3;
        private SoundPlayer[] _players = new SoundPlayer[maxPlayers];

        /// <summary>
        /// Chunk id for each slot, in the same index order as _players; load and save map between
        /// slots and chunks through this array.
        /// </summary>
        private Fourcc[] _riffs = new Fourcc[]{ Fourcc.SecondsSound, Fourcc.MinutesSound, Fourcc.HoursSound };

        /// <summary>
        /// Time passed to the previous onTick, or the start time set by onStart; a target boundary
        /// must lie after it to be played.
        /// </summary>
        private DateTime _prevTickDateTime = DateTime.MinValue;
        private TimeSpan _maxTickIntreval = new TimeSpan(0, 0, 1);
        /// <summary>
        /// Last boundary played for each slot, so a boundary sounds once even when several ticks
        /// map to it.
        /// </summary>
        private DateTime _prevTickPlaySec = DateTime.MinValue;
        private DateTime _prevTickPlayMin = DateTime.MinValue;
        private DateTime _prevTickPlayHour = DateTime.MinValue;

        private TimeSpan _playDeltaSec = TimeSpan.FromMilliseconds(500);
        private TimeSpan _playDeltaMin = TimeSpan.FromSeconds(30);
        private TimeSpan _playDeltaHour = TimeSpan.FromSeconds(60);

        public SoundComponent()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    disposeData();
                }
                base.Dispose(disposing);
            }
        }

        public int PlayersCount { get { return _players.Length; } }
        public override string Name { get { return Resources.Strings.Sound; } }
        public override Fourcc RIFFHeader { get { return Fourcc.Sound; } }

        public override Control createPropertiesControl()
        {
            return new SoundComponentPropertiesControl(this);
        }

        /// <summary>
        /// Parses child chunks until dataSize bytes are consumed, each costing its 8-byte header
        /// plus its payload; for example, dataSize 1016 holding two 500-byte payloads ends at zero.
        /// Players are built into a local array and replace the current ones only after every chunk
        /// is parsed, so a failure leaves the component unchanged. In that case the partly built
        /// players are disposed and the exception is rethrown.
        /// </summary>
        public override void load(BinaryReader reader, int dataSize)
        {
            SoundPlayer[] players = new SoundPlayer[maxPlayers];
            try
            {
                int dataLeft = dataSize;
                while (dataLeft > 0)
                {
                    // A null id accepts any chunk; disposing the chunk afterwards moves the reader
                    // to its end even if the player read less.
                    using (var chunk = RiffChunkInfo.ReadChunk(reader, null))
                    {
                        int ind = 0;
                        for (; ind < _players.Length; ++ind)
                        {
                            if (chunk.Id == _riffs[ind])
                            {
                                break;
                            }
                        }
                        if (ind == _players.Length)
                        {
                            throw new Exception("Unknown RIFF header.");
                        }

                        if (players[ind] != null)
                        {
                            throw new Exception("Sound section repetition.");
                        }
                        // The player reads from the chunk payload and also receives the slot's
                        // limit from getMaxSoundDuration.
                        players[ind] = new SoundPlayer(MainForm.Project.SoundDevice, reader, (int)chunk.Size, getMaxSoundDuration(ind));
                        dataLeft -= (8 + (int)chunk.Size);
                    }
                }
                // The old players are disposed only now, after parsing has succeeded.
                disposeData();
                players.CopyTo(_players, 0);
                State = ProjectComponentState.Initialized;
            }
            catch
            {
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null)
                    {
                        players[i].Dispose();
                    }
                    players[i] = null;
                }
                throw;
            }
        }

        /// <summary>
        /// Writes one chunk per initialized player, using the slot's id; empty or uninitialized
        /// slots are left out, and load accepts any subset of slots in any order.
        /// </summary>
        public override void save(BinaryWriter writer)
        {
            for (int i = 0; i < _players.Length; i++)
            {
                if (_players[i] != null && _players[i].IsInitialized)
                {
                    using (var chunk = RiffChunkInfo.CreateChunk(writer, _riffs[i], null))
                    {
                        _players[i].save(writer);
                    }
                }
            }
        }

        /// <summary>
        /// For each slot, adds half the sound's Duration to the tick time and truncates the result
        /// to the second, minute or hour. Example for the minutes slot with Duration 4: a tick at
        /// 12:00:58.5 gives 12:01:00.5, truncated to 12:01:00. That target plays if the previous
        /// tick was earlier and 12:01:00 has not been played yet; the next tick at 12:00:59.5 maps
        /// to the same target and is skipped.
        /// </summary>
        public override void onTick(DateTime dateTime)
        {
            if (_players[0] != null)
            {
                // The sound starts half its Duration early so its middle lands on the boundary.
                // The target must be later than the previous tick and later than the last played
                // target, so each second plays once.
                DateTime ticksPlayed = dateTime.AddSeconds(_players[0].Duration / 2);
                ticksPlayed = new DateTime(ticksPlayed.Year, ticksPlayed.Month, ticksPlayed.Day,
                    ticksPlayed.Hour, ticksPlayed.Minute, ticksPlayed.Second, ticksPlayed.Kind);
                if (ticksPlayed > _prevTickDateTime && ticksPlayed > _prevTickPlaySec)
                {
                    _players[0].play();
                    _prevTickPlaySec = ticksPlayed;
                }
            }

            if (_players[1] != null)
            {
                DateTime ticksPlayed = dateTime.AddSeconds(_players[1].Duration / 2);
                ticksPlayed = new DateTime(ticksPlayed.Year, ticksPlayed.Month, ticksPlayed.Day,
                    ticksPlayed.Hour, ticksPlayed.Minute, 0, ticksPlayed.Kind);
                if (ticksPlayed > _prevTickDateTime && ticksPlayed > _prevTickPlayMin)
                {
                    _players[1].play();
                    _prevTickPlayMin = ticksPlayed;
                }
            }

            if (_players[2] != null)
            {
                DateTime ticksPlayed = dateTime.AddSeconds(_players[2].Duration / 2);
                ticksPlayed = new DateTime(ticksPlayed.Year, ticksPlayed.Month, ticksPlayed.Day,
                    ticksPlayed.Hour, 0, 0, ticksPlayed.Kind);
                if (ticksPlayed > _prevTickDateTime && ticksPlayed > _prevTickPlayHour)
                {
                    _players[2].play();
                    _prevTickPlayHour = ticksPlayed;
                }
            }
            _prevTickDateTime = dateTime;
        }

        public override void onStop()
        {
            for (int i = 0; i < _players.Length; i++)
            {
                if (_players[i] != null)
                {
                    _players[i].stop();
                }
            }
        }

        /// <summary>
        /// Boundaries at or before the start moment are then never played.
        /// </summary>
        public override void onStart()
        {
            _prevTickDateTime = DateTime.Now;
        }

        public string getPlayerDescription(int nPlayer)
        {
            switch (nPlayer)
            {
                case 0:
                    return Resources.Strings.SecondsSound;
                case 1:
                    return Resources.Strings.MinutesSound;
                case 2:
                    return Resources.Strings.HoursSound;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Per-slot limit passed to the player on load and in UpdateSounds: 1 for the seconds slot,
        /// 10 for minutes and hours, and 0 for any other index.
        /// </summary>
        public double getMaxSoundDuration(int nPlayer)
        {
            switch (nPlayer)
            {
                case 0:
                    return 1;
                case 1:
                    return 10;
                case 2:
                    return 10;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns 0 for an empty slot; an index outside 0 to 2 throws from the array access.
        /// </summary>
        public double getSoundDuration(int nPlayer)
        {
            if (_players[nPlayer] == null)
                return 0;
            return _players[nPlayer].Duration;
        }

        public SoundPlayer getPlayer(int nPlayer)
        {
            return _players[nPlayer];
        }

        /// <summary>
        /// Disposes the slot's current player before storing the new one, which may be null to
        /// clear the slot. Clearing an already empty slot returns early and does not mark the
        /// project modified. The state becomes Initialized if any slot is filled, otherwise
        /// NotInitialized.
        /// </summary>
        public void setPlayer(int nPlayer, SoundPlayer player)
        {
            if (_players[nPlayer] != null)
            {
                _players[nPlayer].Dispose();
            }
            else if (player == null)
            {
                return;
            }
            _players[nPlayer] = player;


            ProjectComponentState state = ProjectComponentState.NotInitialized;
            for (int i = 0; i < _players.Length; i++)
            {
                if (_players[i] != null)
                {
                    state = ProjectComponentState.Initialized;
                    break;
                }
            }
            State = state;
            MainForm.Project.IsModified = true;
        }

        /// <summary>
        /// Unlike disposeData, also resets the state and marks the project modified.
        /// </summary>
        public void clearAllPlayers()
        {
            for (int i = 0; i < _players.Length; i++)
            {
                if (_players[i] != null)
                {
                    _players[i].Dispose();
                }
                _players[i] = null;
            }

            State = ProjectComponentState.NotInitialized;
            MainForm.Project.IsModified = true;
        }

        /// <summary>
        /// Disposes and empties all slots without touching the state or the modified flag; used by
        /// Dispose and load.
        /// </summary>
        void disposeData()
        {
            for (int i = 0; i < _players.Length; i++)
            {
                if (_players[i] != null)
                {
                    _players[i].Dispose();
                }
                _players[i] = null;
            }
        }

        /// <summary>
        /// Rebinds each filled slot's player to soundDevice with that slot's limit; i tracks the
        /// slot index because foreach gives none.
        /// </summary>
        internal void UpdateSounds(Device soundDevice)
        {
            int i = 0;
            foreach (var p in _players)
            {
                if (p != null)
                {
                    p.UpdatePlayer(soundDevice, getMaxSoundDuration(i));
                }
                ++i;
            }
        }
    }
    #endregion
}
