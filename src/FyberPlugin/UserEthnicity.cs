/*
 * Ethnicity values that a Fyber user profile can hold, ending with other.
 */
namespace FyberPlugin
{
    public enum UserEthnicity
    {
        asian,
        black,
        hispanic,
        indian,
        middle_eastern,
        native_american,
        pacific_islander,
        white,
        other
    }
}
