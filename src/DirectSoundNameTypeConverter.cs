/*
 * Converts between a sound device's driver GUID and its description text so that a property editor
 * can show device names and store GUIDs. ConvertTo looks a GUID up in a device collection and
 * returns that device's description. ConvertFrom does the reverse by matching the description.
 * GetStandardValues offers the no-sound GUID followed by every enumerated device GUID. The NoSound
 * resource text and _NoSoundGuid map to each other without touching the device list, which is
 * created on first need and kept in a field.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace TVClockDesigner
{
  class DirectSoundNameTypeConverter : TypeConverter
  {
    /// <summary>
    /// Only a Guid counts as valid, even though ConvertFrom also accepts strings.
    /// </summary>
    public override bool IsValid(ITypeDescriptorContext typeDescriptorContext, object value)
    {
      if (value is Guid)
      {
        return true;
      }

      return false;
    }
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      if (destinationType == typeof(String))
        return true;
      return base.CanConvertTo(context, destinationType);
    }
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof(String))
        return true;
      return base.CanConvertFrom(context, sourceType);
    }
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo info, object value)
    {
      if (value is String)
      {
        try
        {
          String stringValue = value as String;
          // The no-sound text is checked first, so it maps to the fixed GUID without building the
          // device collection.
          if (stringValue == TVClockDesigner.Resources.Strings.NoSound)
          {
            return _NoSoundGuid;
          }

          if (_DXSoundDevices == null)
          {
            _DXSoundDevices = new SoftLab.DirectSound.DevicesCollection();
          }
          if (_DXSoundDevices != null)
          {
            // The collection is kept across calls, so it is reset before every walk, as in the
            // other methods.
            _DXSoundDevices.Reset();
            foreach (SoftLab.DirectSound.DeviceInformation devInfo in _DXSoundDevices)
            {
              // The first device with a matching description wins, so later devices with the same
              // description cannot be picked by text.
              if (devInfo.Description == stringValue)
              {
                return devInfo.DriverGuid;
              }
            }
          }
        }
        catch
        {
        }
      }
      // Reached for non-strings, unmatched text or any exception above, and the base class then
      // reports the conversion as unsupported.
      return base.ConvertFrom(context, info, value);
    }
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      try
      {
        if (value is Guid && destinationType == typeof(String))
        {
          Guid guid = (Guid)value;
          // Starts as the no-sound text, so a GUID that matches no enumerated device is also shown
          // as no sound.
          String stringValue = TVClockDesigner.Resources.Strings.NoSound;
          if (guid != _NoSoundGuid)
          {
            if (_DXSoundDevices == null)
            {
              _DXSoundDevices = new SoftLab.DirectSound.DevicesCollection();
            }
            if (_DXSoundDevices != null)
            {
              _DXSoundDevices.Reset();
              foreach (SoftLab.DirectSound.DeviceInformation devInfo in _DXSoundDevices)
              {
                if (devInfo.DriverGuid == guid)
                {
                  stringValue = devInfo.Description;
                  break;
                }
              }
            }
          }
          return stringValue;
        }
      }
      catch (Exception)
      {
      }

      // Other value types, other target types or an exception during lookup fall through to the
      // base conversion.
      return base.ConvertTo(context, culture, value, destinationType);
    }
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      ArrayList guids = new ArrayList();
      if (_DXSoundDevices == null)
      {
        _DXSoundDevices = new SoftLab.DirectSound.DevicesCollection();
      }
      // The no-sound entry goes first, so the list has at least one choice even when no devices
      // are found.
      guids.Add(_NoSoundGuid);
      if (_DXSoundDevices != null)
      {
        _DXSoundDevices.Reset();
        foreach (SoftLab.DirectSound.DeviceInformation devInfo in _DXSoundDevices)
        {
          guids.Add(devInfo.DriverGuid);
        }
      }

      return new StandardValuesCollection(guids);
    }
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      // The list is exclusive, so the editor offers only these values and accepts no free text.
      return true;
    }

    /// <summary>
    /// This is the fixed GUID that stands for the no-sound choice in every conversion above.
    /// </summary>
    private static Guid _noSoundGuid = new Guid("{F95F126E-95B5-42db-8E31-D7832B57B140}");
    private SoftLab.DirectSound.DevicesCollection _DXSoundDevices;

    /// <summary>
    /// Static, so other code can compare a stored GUID with the no-sound choice without a converter
    /// instance.
    /// </summary>
    public static Guid _NoSoundGuid
    {
      get { return _noSoundGuid; }
    }

  }
}
