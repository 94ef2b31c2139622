/*
 * Connection type values for a Fyber user profile: wifi or 3G.
 */
namespace FyberPlugin{
    public enum UserConnection
    {
        wifi,
        three_g
    }
}
