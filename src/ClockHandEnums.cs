/*
 * Names the three clock hands and the 12- or 24-hour formats a hand can use.
 */
namespace TVClockDesigner
{
	internal enum ClockHandType
	{
		HoursHand,
		MinutesHand,
		SecondsHand
	}

	internal enum ClockHandFormat
	{
		e12Hour,
		e24Hour
	}
}
