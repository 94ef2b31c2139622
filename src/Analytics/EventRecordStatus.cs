/*
 * Result codes for recording an analytics event: failed, recorded, delayed, or a unique, parameter
 * or log count exceeded.
 */
namespace Analytics {

	public enum EventRecordStatus	{
		Failed = 0,
		Recorded = 1,
		UniqueCountExceeded = 2,
		ParamsCountExceeded = 3,
		LogCountExceeded = 4,
		LoggingDelayed = 5
	}
}
