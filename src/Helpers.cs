namespace TVClockDesigner
{
    internal enum YearFormat
    {
        FourDigits,
        TwoDigits
    };

	/// <summary>
	/// NotInitialized is 0, so it is the default value of a new field.
	/// </summary>
	internal enum ProjectComponentState
	{
		NotInitialized,
		PartiallyInitialized,
		Initialized
	};
}
