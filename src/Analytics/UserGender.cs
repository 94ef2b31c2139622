/*
 * User gender for analytics, with None at 0 as the enum's default value.
 */
namespace Analytics {
	public enum UserGender	{
		None = 0,
		Male = 1,
		Female = 2
	}
}
