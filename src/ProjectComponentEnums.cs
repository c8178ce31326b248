/*
 * Enumerations for the year digit count and a component's initialization stage.
 */
namespace TVClockDesigner
{
    internal enum YearFormat
    {
        FourDigits,
        TwoDigits
    };

	internal enum ProjectComponentState
	{
		NotInitialized,
		PartiallyInitialized,
		Initialized
	};
}
