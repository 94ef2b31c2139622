/*
 * Names the ad markup tags, such as creatives, media files and tracking events.
 */
namespace Adman {
  public enum TagName {
    CompanionAds,
    Duration,
    Impression,
    Creative,
    TrackingEvents,
    StaticResource,
    MediaFiles,
    Extensions
  };
}
