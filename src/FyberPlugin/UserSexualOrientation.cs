/*
 * Orientation values for a Fyber user profile, with unknown as the fallback.
 */
namespace FyberPlugin
{
    public enum UserSexualOrientation
    {
        straight,
        bisexual,
        gay,
        unknown
    }
}
