/// <summary>
/// Identifies every item, grouped in numbered blocks: weapons and tools from 0, food and healing
/// from 100, raw materials from 300, other gear from 500, and a last block from 700. Inside a block
/// each value counts up by one, so Map is 500 and FlintPowder lands on 595, below MagicCrystal at
/// 700. Inserting a member shifts every number after it in its block. That also changes stored
/// values, because Unity serializes enums as integers. The file also lists item grades.
/// </summary>
public enum ItemType

{

    Fists, PickAxe, Knife, Club, Axe, Sword, Spear, Pistol, Bow, Arrow, Rifle, FishingPole, Dagger,
    Coconut = 100, Banana, Potatoes, Berries, HealthPack, Fish, Meat, FriedMeat, Chocolate, Soda, Water, Drugs, HealPotion,
    Wood = 300, Stone, Iron, Flower, Bottle, Stick, Campfire, Matches,
    Map = 500, Daybook, Flashlight, Sunglasses, Sandwatches, TownSign, Newspaper, Radio, AntiRadSuit, AirTank, Portal, Cave,
    AnimalSkin, Charcoal, Flint, Fiber, Cloth, Leather, Rope, CornSeed, SunflowerSeed, CarrotSeed, Carrot, Oil,
    ClothShirt, ClothPlants, ClothBoots, FirstAidAdd,
    BFloor, BWall, BWallWW, BWallWD, BTable, BTableM, BTableS, BStair, BBox, BBed, BRoof, BTorch, BTableW, BTableA, BTableB,
    BMetalTrap, BWallS, BWallSWW, BWallSWD, BWallSWD2, BRoofS, BWallSWR,
    well, railing1, railing2, railing3, railing4, railing5, BFloor1, BFloor2, HTorch,
    YHat, YBody, YHands, YLags, YSteps, Nail, Boat, MHat, MChest, MBoots, MHands, MLags, Scrap, FriedFish,
    SmallBag, Bag, BigBag, Bone, Slime, AntiRad, SWD,
    Knife_1, Hammer_s, Hammer_b, Bat, Plunger, CrowBar, Shovel, HockeyStick, Pipe, Ak, Pistol_01, Mp5,
    PistolBullet, RifleBullet, GunPowder, FlintPowder,
    MagicCrystal = 700, BRaft, BPlant, BDesalter, None
}

public enum itemsGrade

{

    Map, Low, Normal, Rare

}
