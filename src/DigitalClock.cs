/*
 * Implements a digital clock component that draws hours, minutes and seconds from ten digit images
 * held by the base image sequence, plus a separator bitmap and an AM/PM pair that this object owns
 * and disposes. Every setter that affects drawing recomputes the initialization state through
 * CheckState and CombineStates, recomputes the cached size in onSizeChanged and marks the project
 * modified. draw lays out the visible digit groups left to right, fades the separators over each
 * second and adds an AM or PM suffix in 12-hour mode. Persistence writes fixed format fields in
 * SaveFormat and then RLE-encoded image chunks in save. load decodes those chunks using the image
 * sizes that LoadFormat reads.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using TVClockDesigner.Resources;

namespace TVClockDesigner
{
    /// <summary>
    /// The ten digit images come from the base sequence, which getImage indexes by digit value 0-9.
    /// The separator and AM/PM bitmaps are kept here.
    /// </summary>
    internal class DigitalClock : FixedComponent
    {
        /// <summary>
        /// These defaults are 24-hour mode, all groups shown and animated separators. They hold
        /// until a setter or LoadFormat replaces them.
        /// </summary>
        DigitalClockFormat _format = DigitalClockFormat.e24Hour;
        DigitalShowFormat _showFormat = DigitalShowFormat.eShowAll;
        bool _animateSeparators = true;

        // meta
        int _separatorWidth; // width of the separator image
        int _separatorHeight; // height of the separator image
        /// <summary>
        /// The file stores a single AM/PM size, and load decodes both the AM and PM images with it.
        /// </summary>
        int _ampmWidth; // width of the AM and PM images
        int _ampmHeight; // height of the AM and PM images

        /// <summary>
        /// These bitmaps belong to this component. The property setters and Dispose release them,
        /// so callers must not keep using a bitmap after replacing it.
        /// </summary>
        Bitmap _separatorImage;
        Bitmap _amImage;
        Bitmap _pmImage;

        /// <summary>
        /// This affects only the tens digit of the hour. Minutes and seconds always draw two
        /// digits.
        /// </summary>
        bool _showLeadingZero;

        /// <summary>
        /// These are the cached layout size, written only by onSizeChanged and returned by Width
        /// and Height.
        /// </summary>
        int _width;
        int _height;

        public DigitalClock() : base(10) // 10 images for digits
        {
        }

        public Bitmap SeparatorImage
        {
            get { return _separatorImage; }
            // The setter takes ownership of the new bitmap and disposes the previous one, unless the
            // same bitmap is set again, so the old instance must not be used by the caller
            // afterwards. State, size and the modified flag are refreshed on every assignment.
            set
            {
                if (_separatorImage != null && _separatorImage != value) {
                    _separatorImage.Dispose();
                }

                _separatorImage = value;

                State = CheckState();
                onSizeChanged();
                MainForm.Project.IsModified = true;
            }
        }

        /// <summary>
        /// This follows the same ownership and refresh rules as SeparatorImage. Setting only one of
        /// AM or PM leaves a 12-hour clock PartiallyInitialized.
        /// </summary>
        public Bitmap AMImage
        {
            get { return _amImage; }
            set
            {
                if (_amImage != null && _amImage != value) {
                    _amImage.Dispose();
                }

                _amImage = value;

                State = CheckState();
                onSizeChanged();
                MainForm.Project.IsModified = true;
            }
        }

        public Bitmap PMImage
        {
            get { return _pmImage; }
            set
            {
                if (_pmImage != null && _pmImage != value) {
                    _pmImage.Dispose();
                }

                _pmImage = value;

                State = CheckState();
                onSizeChanged();
                MainForm.Project.IsModified = true;
            }
        }

        // 0 - 12-hour, 1 - 24-hour
        public DigitalClockFormat Format
        {
            get { return _format; }
            set
            {
                // Only a real change refreshes. Switching to 12-hour can lower State when AM/PM
                // are missing, and it widens the clock by the AM/PM width when hours are shown.
                if (_format != value) {
                    _format = value;
                    State = CheckState();
                    onSizeChanged();
                    MainForm.Project.IsModified = true;
                }
            }
        }

        public DigitalShowFormat ShowFormat
        {
            get { return _showFormat; }
            set
            {
                // Validation happens before anything is stored, so an invalid value throws and
                // leaves the field and State untouched.
                Validate(value);
                if (_showFormat != value) {
                    _showFormat = value;
                    State = CheckState();
                    onSizeChanged();
                    MainForm.Project.IsModified = true;
                }
            }
        }

        /// <summary>
        /// This rejects eShowNone and any value with no bit inside eShowMask, so at least one group
        /// is always visible.
        /// </summary>
        static void Validate(DigitalShowFormat showFormat)
        {
            if (showFormat == DigitalShowFormat.eShowNone) {
                throw new ArgumentOutOfRangeException("showFormat",
                                                      "One of the value (ShowHours, ShowMinutes, ShowSecons) must be set.");
            }
            if ((showFormat & DigitalShowFormat.eShowMask) == 0) {
                throw new ArgumentOutOfRangeException("showFormat",
                                                      "One of the value (ShowHours, ShowMinutes, ShowSecons) must be set.");
            }
        }

        public bool ShowHours
        {
            get { return (ShowFormat & DigitalShowFormat.eShowHours) != 0; }
            set
            {
                // This is a read-modify-write through ShowFormat, so validation and refresh happen
                // there. If hours were the only bit inside eShowMask, clearing it throws and
                // nothing changes.
                var fmt = ShowFormat;

                if (value) {
                    fmt |= DigitalShowFormat.eShowHours;
                } else {
                    fmt &= ~DigitalShowFormat.eShowHours;
                }

                ShowFormat = fmt;
            }
        }

        public bool ShowMinutes
        {
            get { return (ShowFormat & DigitalShowFormat.eShowMinutes) != 0; }
            set
            {
                // Same pattern as ShowHours. Clearing the last visible group throws from Validate.
                var fmt = ShowFormat;

                if (value) {
                    fmt |= DigitalShowFormat.eShowMinutes;
                } else {
                    fmt &= ~DigitalShowFormat.eShowMinutes;
                }

                ShowFormat = fmt;
            }
        }

        public bool ShowSeconds
        {
            get { return (ShowFormat & DigitalShowFormat.eShowSeconds) != 0; }
            set
            {
                // Same pattern as ShowHours. Clearing the last visible group throws from Validate.
                var fmt = ShowFormat;

                if (value) {
                    fmt |= DigitalShowFormat.eShowSeconds;
                } else {
                    fmt &= ~DigitalShowFormat.eShowSeconds;
                }

                ShowFormat = fmt;
            }
        }

        public bool ShowLeadingZero
        {
            get { return _showLeadingZero; }
            set
            {
                // No size refresh is needed, because the width always reserves two hour digits
                // whether or not the leading zero is drawn.
                if (_showLeadingZero != value) {
                    _showLeadingZero = value;
                    MainForm.Project.IsModified = true;
                }
            }
        }

        public bool AnimateSeparators
        {
            get { return _animateSeparators; }
            set
            {
                // This only changes the separator alpha in draw, so neither State nor size is
                // recomputed.
                if (_animateSeparators != value) {
                    _animateSeparators = value;
                    MainForm.Project.IsModified = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Each bitmap's Dispose is wrapped in its own try/catch. A failure on one therefore
            // still lets the others and base.Dispose run.
            if (!_disposed) {
                if (disposing) {
                    if (_separatorImage != null) {
                        try {
                            _separatorImage.Dispose();
                        } catch {
                        }
                    }
                    if (_amImage != null) {
                        try {
                            _amImage.Dispose();
                        } catch {
                        }
                    }
                    if (_pmImage != null) {
                        try {
                            _pmImage.Dispose();
                        } catch {
                        }
                    }
                }

                base.Dispose(disposing);
            }
        }

        // combines the current state with the state of one more component
        static ProjectComponentState CombineStates(ProjectComponentState currState, ProjectComponentState componentState)
        {
            // The state never moves back from PartiallyInitialized. Examples: NotInitialized with
            // Initialized gives PartiallyInitialized, Initialized with Initialized stays
            // Initialized, and an unrecognized current state gives NotInitialized.
            switch (currState) {
                case ProjectComponentState.NotInitialized:
                    if (componentState == ProjectComponentState.NotInitialized) {
                        return ProjectComponentState.NotInitialized;
                    }
                    return ProjectComponentState.PartiallyInitialized;
                case ProjectComponentState.PartiallyInitialized:
                    return ProjectComponentState.PartiallyInitialized;
                case ProjectComponentState.Initialized:
                    if (componentState == ProjectComponentState.Initialized) {
                        return ProjectComponentState.Initialized;
                    }
                    return ProjectComponentState.PartiallyInitialized;
                default:
                    return ProjectComponentState.NotInitialized;
            }
        }

        // checks the state of the object based on the initialized images
        protected override ProjectComponentState CheckState()
        {
            // The base state is combined with the separator and, only in 12-hour mode, the AM/PM
            // pair. For example, a base of Initialized with no separator becomes
            // PartiallyInitialized, and AM/PM are ignored in 24-hour mode.
            var res = base.CheckState();

            if (_separatorImage != null) {
                res = CombineStates(res, ProjectComponentState.Initialized);
            } else {
                res = CombineStates(res, ProjectComponentState.NotInitialized);
            }

            if (_format == DigitalClockFormat.e12Hour) {
                if (_amImage != null && _pmImage != null) {
                    res = CombineStates(res, ProjectComponentState.Initialized);
                } else if (_amImage == null && _pmImage == null) {
                    // Both AM and PM missing counts as uninitialized. Exactly one present counts
                    // as partial.
                    res = CombineStates(res, ProjectComponentState.NotInitialized);                    
                } else {
                    res = CombineStates(res, ProjectComponentState.PartiallyInitialized);
                }
            }

            return res;
        }

        public override string Name
        {
            get { return Strings.DigitalClock; }
        }

        public override int FormatSize
        {
            get
            {
                // Beyond the base this adds 23 bytes, in the order SaveFormat writes them.
                return base.FormatSize +
                       4 + 4 + // _separatorWidth, _separatorHeight
                       4 + 4 + // _ampmWidth, _ampmHeight
                       1 + // _format
                       1 + // _showLeadingZero
                       4 + // eShowFormat
                       1; // _animateSeparators
            }
        }

        public override int MinFormatSize
        {
            get
            {
                // This is 17 bytes beyond the base: the fields LoadFormat reads unconditionally.
                // The trailing six bytes are optional and read only if dataSize leaves room.
                return base.MinFormatSize +
                       4 + 4 + // _separatorWidth, _separatorHeight
                       4 + 4 + // _ampmWidth, _ampmHeight
                       1; // _format
            }
        }

        public override Fourcc RIFFHeader
        {
            get { return Fourcc.DigitalClock; }
        }

        public override int Width
        {
            get { return _width; }
        }

        public override int Height
        {
            get { return _height; }
        }

        public override Control createPropertiesControl()
        {
            return new DigitalClockPropertiesControl(this);
        }

        public override void draw(Graphics graphics, DateTime dateTime)
        {
            // Nothing is drawn until every digit image is loaded and the separator exists, plus
            // both AM and PM in 12-hour mode, so the code below can dereference them freely.
            if (ImagesSequence.LoadedImagesCount != ImagesSequence.ImagesCount ||
                _separatorImage == null ||
                (_format == DigitalClockFormat.e12Hour && (_amImage == null || _pmImage == null))) {
                return;
            }

            // ColorMatrix starts as identity, and Matrix33 scales alpha. For example, at 100 ms
            // alpha is 100/250 = 0.4, and at 900 ms it is (1000 - 900)/250 = 0.4.
            ColorMatrix animationMatrix = new ColorMatrix();

            // The matrix starts as identity, so the separator is fully opaque from 250 to 750 ms
            // and always when animation is off. Alpha rises over the first 250 ms and falls over
            // the last 250 ms.
            if (AnimateSeparators) {
                if (dateTime.Millisecond < 250) {
                    animationMatrix.Matrix33 = (float) dateTime.Millisecond/250;
                } else if (dateTime.Millisecond > 750) {
                    animationMatrix.Matrix33 = (float) (1000 - dateTime.Millisecond)/250;
                }
            }

            using (ImageAttributes animationAttributes = new ImageAttributes()) {
                animationAttributes.SetColorMatrix(animationMatrix);

                // Each image is centred vertically within the component height. For example, with
                // Height 40 and digits 30 px tall, digits are drawn at Top + 5.
                int digVertPos = Top + (Height - ImagesSequence.ImageHeight) / 2;
                int sepVertPos = Top + (Height - _separatorImage.Height) / 2;
                // Only the AM height is used, so PM is drawn at the same vertical offset.
                int ampmVertPos = Top + (Height - (_amImage != null ? _amImage.Height : 0)) / 2;

                Image img;
                int xpos = Left;
                int val = 0;

                if (ShowHours) {
                    val = dateTime.Hour;
                    // convert if 12-hours format
                    if (_format == DigitalClockFormat.e12Hour) {
                        // In 12-hour mode, hour 0 shows as 12, 13-23 show as 1-11, and 12 stays
                        // 12. For example, 15:07 shows hour 3.
                        if (val == 0) {
                            val = 12; // convert 00 hour for PM to 12.
                        } else if (val > 12) {
                            val -= 12; // convert the 12+ PM to int he range of 0-12.
                        }
                    }
                    // When the tens digit is hidden, the digit-0 image is still fetched so xpos
                    // advances by its width. The units digit then stays in the same column, for
                    // example a gap followed by "9".
                    if (ShowLeadingZero || val > 9) {
                        img = ImagesSequence.getImage(val/10);
                        graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    } else {
                        img = ImagesSequence.getImage(0);
                    }
                    xpos += img.Width;

                    img = ImagesSequence.getImage(val%10);
                    graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    xpos += img.Width;
                }

                // Separators go only between adjacent visible groups. Hours plus seconds without
                // minutes get no separator, which matches the width computed in onSizeChanged.
                if (ShowHours && ShowMinutes) {
                    img = _separatorImage;
                    graphics.DrawImage(img, new Rectangle(xpos, sepVertPos, img.Width, img.Height),
                                       0, 0, img.Width, img.Height,
                                       GraphicsUnit.Pixel, animationAttributes);
                    xpos += img.Width;
                }

                // Minutes use dateTime.Minute directly, split into tens and units. For example, 7
                // draws "0" then "7".
                if (ShowMinutes) {
                    img = ImagesSequence.getImage(dateTime.Minute / 10);
                    graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    xpos += img.Width;

                    img = ImagesSequence.getImage(dateTime.Minute % 10);
                    graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    xpos += img.Width;
                }

                if (ShowMinutes && ShowSeconds) {
                    img = _separatorImage;
                    graphics.DrawImage(img, new Rectangle(xpos, sepVertPos, img.Width, img.Height),
                                       0, 0, img.Width, img.Height,
                                       GraphicsUnit.Pixel, animationAttributes);
                    xpos += img.Width;
                }

                // Seconds are drawn in the same way as minutes, always as two digits.
                if (ShowSeconds) {
                    img = ImagesSequence.getImage(dateTime.Second / 10);
                    graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    xpos += img.Width;

                    img = ImagesSequence.getImage(dateTime.Second % 10);
                    graphics.DrawImage(img, xpos, digVertPos, img.Width, img.Height);
                    xpos += img.Width;
                }

                if (ShowHours && _format == DigitalClockFormat.e12Hour) {
                    // Hours 0-11 select AM and 12-23 select PM, using the unconverted hour. The
                    // suffix is drawn after the last visible group.
                    if (dateTime.Hour < 12) {
                        img = _amImage;
                    } else {
                        img = _pmImage;
                    }
                    graphics.DrawImage(img, xpos, ampmVertPos, img.Width, img.Height);
                }
            }
        }

        public override void drawPreview(Graphics graphics)
        {
            // A negative selection draws nothing.
            if (SelectedImage < 0) {
                return;
            }

            Image img = null;

            // Preview indices 0, 1 and 2 are the separator, AM and PM, and digits follow from 3.
            // Indices past the last digit draw nothing.
            if (SelectedImage == 0) {
                // separator
                img = _separatorImage;
            } else if (SelectedImage == 1) {
                // am
                img = _amImage;
            } else if (SelectedImage == 2) {
                // pm
                img = _pmImage;
            } else if (SelectedImage < (ImagesSequence.ImagesCount + 3)) {
                img = ImagesSequence.getImage(SelectedImage - 3);
            }

            if (img != null) {
                graphics.DrawImage(img, Left, Top, img.Width, img.Height);
            }
        }

        public override void load(BinaryReader reader, int dataSize)
        {
            // dataSize is the remaining byte budget of this section. The bytes consumed by
            // base.load are measured from the stream position and then subtracted.
            long startPos = reader.BaseStream.Position;
            // loading format
            base.load(reader, dataSize);
            // subtract just read size
            dataSize -= (int) (reader.BaseStream.Position - startPos);
            // subtract riff header size
            dataSize -= 8;

            // loading separator image
            if (dataSize < 0) {
                throw new Exception("Invalid section size.");
            }
            // Each chunk costs an 8-byte header plus its Size, and the budget must never go
            // negative. For example, with 440 bytes left, the header leaves 432 and a 300-byte
            // separator leaves 132 for the AM/PM chunks.
            using (RiffChunkInfo sepChunk =
                RiffChunkInfo.ReadChunk(reader, Fourcc.Separator, null)) {
                dataSize -= (int) sepChunk.Size;
                if (dataSize < 0) {
                    throw new Exception("Invalid section size.");
                }
                var data = reader.ReadBytes((int) sepChunk.Size);
                // The chunk carries only RLE bytes. The bitmap size comes from the format fields
                // read earlier.
                _separatorImage = ImageUtils.decodeWithRLE(data, _separatorWidth, _separatorHeight);
            }

            // The AM and PM chunks are expected only when the stored AM/PM size is positive.
            // SaveFormat writes 0 x 0 unless both AM and PM images exist, so a file without them
            // stops after the separator.
            if (_ampmWidth > 0 && _ampmHeight > 0) {
                // loading am image
                dataSize -= 8;
                if (dataSize < 0) {
                    throw new Exception("Invalid section size.");
                }
                using (RiffChunkInfo amChunk =
                    RiffChunkInfo.ReadChunk(reader, Fourcc.AM, null)) {
                    dataSize -= (int)amChunk.Size;
                    if (dataSize < 0) {
                        throw new Exception("Invalid section size.");
                    }
                    var data = reader.ReadBytes((int)amChunk.Size);
                    _amImage = ImageUtils.decodeWithRLE(data, _ampmWidth, _ampmHeight);
                }

                // loading pm image
                dataSize -= 8;
                if (dataSize < 0) {
                    throw new Exception("Invalid section size.");
                }
                using (RiffChunkInfo pmChunk =
                    RiffChunkInfo.ReadChunk(reader, Fourcc.PM, null)) {
                    dataSize -= (int)pmChunk.Size;
                    if (dataSize < 0) {
                        throw new Exception("Invalid section size.");
                    }
                    var data = reader.ReadBytes((int)pmChunk.Size);
                    _pmImage = ImageUtils.decodeWithRLE(data, _ampmWidth, _ampmHeight);
                }
            }

            // With all chunks decoded, the component is marked Initialized, and the size is
            // recomputed from the new bitmaps.
            State = ProjectComponentState.Initialized;
            onSizeChanged();
        }

        public override void save(BinaryWriter writer)
        {
            // Nothing is written unless the component is fully Initialized, so a partially
            // configured clock produces no section.
            if (State != ProjectComponentState.Initialized) {
                return;
            }

            // save the format
            base.save(writer);

            // save the separator image
            if (_separatorImage != null) {
                using (RiffChunkInfo.CreateChunk(writer, Fourcc.Separator, null)) {
                    ImageUtils.encodeWithRLE(_separatorImage, writer);
                }
            }

            // save the am image
            if (_amImage != null && _pmImage != null) {
                using (RiffChunkInfo.CreateChunk(writer, Fourcc.AM, null)) {
                    ImageUtils.encodeWithRLE(_amImage, writer);
                }
            }

            // save the pm image
            if (_amImage != null && _pmImage != null) {
                using (RiffChunkInfo.CreateChunk(writer, Fourcc.PM, null)) {
                    ImageUtils.encodeWithRLE(_pmImage, writer);
                }
            }
        }

        protected override int LoadFormat(BinaryReader reader, int dataSize)
        {
            // readSize counts every byte consumed, including the base's, so the optional fields
            // below can be tested against dataSize.
            int readSize = base.LoadFormat(reader, dataSize);

            // loading format
            _separatorWidth = reader.ReadInt32();
            readSize += 4;
            _separatorHeight = reader.ReadInt32();
            readSize += 4;

            _ampmWidth = reader.ReadInt32();
            readSize += 4;
            _ampmHeight = reader.ReadInt32();
            readSize += 4;

            _format = (DigitalClockFormat) reader.ReadByte();
            readSize++;

            // Records shorter than FormatSize stop after the format byte. Missing fields then fall
            // back to no leading zero, all groups (eShowMask) and animated separators.
            _showLeadingZero = false;
            if (dataSize-readSize >= 1) {
                _showLeadingZero = reader.ReadByte() != 0;
                readSize++;
            }

            _showFormat = DigitalShowFormat.eShowNone;
            if (dataSize-readSize >= 4) {
                _showFormat = (DigitalShowFormat) reader.ReadUInt32();
                readSize += 4;
            }

            // A stored value with no group bit is also replaced by eShowMask, so the rule enforced
            // by Validate holds after loading.
            if ((_showFormat & DigitalShowFormat.eShowMask) == 0) {
                _showFormat = DigitalShowFormat.eShowMask; // defaults
            }

            _animateSeparators = true;
            if (dataSize - readSize >= 1) {
                _animateSeparators = reader.ReadByte() != 0;
                readSize++;
            }

            return readSize;
        }

        protected override void SaveFormat(BinaryWriter writer)
        {
            // The write order must match LoadFormat exactly: separator width and height, AM width
            // and height, format byte, leading-zero byte, show format as a uint, animate byte.
            base.SaveFormat(writer);

            // save the images' metadata
            // we could cheat here a bit and not write the ampm meta because
            // it is all good with 24-hod format, but it probably
            // would look confusing when the format is changed to 12-hour
            if (_separatorImage != null) {
                // These sizes are the ones load uses to decode the separator chunk, so they must
                // describe the bitmap that save encodes.
                writer.Write(_separatorImage.Width);
                writer.Write(_separatorImage.Height);
            } else {
                writer.Write(0);
                writer.Write(0);
            }

            // The PM size is not written. Its dimensions are taken to equal AM's when loading. A lone
            // AM or PM image is not saved, so 0 x 0 is written for it.
            if (_amImage != null && _pmImage != null) {
                writer.Write(_amImage.Width);
                writer.Write(_amImage.Height);
            } else {
                writer.Write(0);
                writer.Write(0);
            }

            writer.Write((byte) _format);
            writer.Write((byte)(_showLeadingZero ? 1 : 0));
            // The full flag value is written as a uint, so this record is always the full
            // FormatSize.
            writer.Write((uint) _showFormat);
            writer.Write((byte) (_animateSeparators ? 1 : 0));
        }

        /// <summary>
        /// Width adds two digits per shown group, a separator between adjacent groups and the wider
        /// of AM/PM in 12-hour mode.
        /// </summary>
        protected override void onSizeChanged()
        {
            // width
            int width = 0;
            // For example, with 20 px digits, an 8 px separator, 30 px AM/PM and all groups in
            // 12-hour mode, the width is 3 × 40 + 2 × 8 + 30 = 166.
            int digitWidth = ImagesSequence.ImageWidth;
            int sepWidth = _separatorImage != null ? _separatorImage.Width : 0;
            int ampmWidth = _amImage != null ? _amImage.Width : 0;
            // The wider of AM and PM is reserved so switching between them never overflows the
            // layout.
            ampmWidth = Math.Max(ampmWidth, _pmImage != null ? _pmImage.Width : 0);

            width += ShowHours ? 2*digitWidth : 0;
            width += ShowHours && ShowMinutes ? sepWidth : 0;
            width += ShowMinutes ? 2*digitWidth : 0;
            width += ShowMinutes && ShowSeconds ? sepWidth : 0;
            width += ShowSeconds ? 2*digitWidth : 0;
            width += ShowHours && _format == DigitalClockFormat.e12Hour ? ampmWidth : 0;

            // height
            int height = ImagesSequence.ImageHeight;
            if (_separatorImage != null)
                height = Math.Max(height, _separatorImage.Height);
            // AM/PM affect the height only when they are actually drawn, which is in 12-hour mode
            // with hours shown.
            if (ShowHours && _format == DigitalClockFormat.e12Hour) {
                height = Math.Max(height, _amImage != null ? _amImage.Height : 0);
                height = Math.Max(height, _pmImage != null ? _pmImage.Height : 0);
            }

            // The base is notified only on a real change, so repeated calls from setters with an
            // unchanged size cause no further work.
            if (_width != width || _height != height) {
                _width = width;
                _height = height;
                base.onSizeChanged();
            }
        }
    }
}
