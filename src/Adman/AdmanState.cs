/*
 * Lists the states an ad can report, from fetching and the playback quartiles through impression
 * and completion to error. Also declares callback signatures for state changes, playback progress
 * as position and length, and banner values.
 */
namespace Adman {
  public enum AdmanState {
    Initial,
    FetchingInfo,
    FirstQuartile,
    Midpoint,
    SecondQuartile,
    ThirdQuartile,
    ReadyForPlayback,
    MissingAd,
    PlaybackAction,
    Playing,
    Rewind,
    Paused,
    Impression,
    PlaybackStarted,
    PlaybackResumed,
    PlaybackStopped,
    PlaybackCompleted,
    Error
  };

  public delegate void StateChangedDelegate(AdmanState state);
  public delegate void ChangeProgressDelegate(float position, float length);
  public delegate void BannerEmptyDelegate();
  public delegate void BannerStringDelegate(string val);
}
