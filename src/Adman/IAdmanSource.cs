/*
 * Defines an ad source that takes a request for an id, a user and a preview string, then raises
 * success with data or failure with a message.
 */
namespace Adman
{
	public interface IAdmanSource
	{
		event OnErrorDelegate OnFail;
		event OnSuccessDelegate OnSuccess;

		void Request( AdmanId id, UserId userId, string preview );
	}

	public delegate void OnErrorDelegate( string msg );

	public delegate void OnSuccessDelegate( AdmanData data );
}
