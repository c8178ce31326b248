namespace TVClockDesigner
{
	/// <summary>
	/// Values follow declaration order from 0, so inserting a member renumbers later ones.
	/// </summary>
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
