/// <summary>
/// Weapon kinds numbered from 1, Gun at 1 through FishingRod at 5.
/// </summary>
public enum WeaponType

{

    Gun = 1, Grenade, Melee, Bow, FishingRod

}
