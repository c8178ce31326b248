/*
 * Bit flags choosing which digital clock fields show, with eShowMask covering all three field
 * bits, plus the hour format.
 */
using System;

namespace TVClockDesigner
{
	[Flags]
	internal enum DigitalShowFormat
	{
		eShowAll = 0x7fffffff,
		eShowNone = 0,
		eShowHours = 1,
		eShowMinutes = 2,
		eShowSeconds = 4,
		eShowMask = 7
	}

	internal enum DigitalClockFormat
	{
		e12Hour,
		e24Hour
	}
}
