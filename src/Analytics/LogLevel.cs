/*
 * Analytics logging verbosity, rising from None at 0 to All at 3.
 */
namespace Analytics {
	public enum LogLevel	{
		None				= 0,
		CriticalOnly		= 1,
		Debug				= 2,
		All					= 3
	}
}
