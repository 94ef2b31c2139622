/*
 * Gender values for a Fyber user profile: male, female or other.
 */
namespace FyberPlugin
{
    public enum UserGender
    {
        male,
        female,
        other
    }
}
