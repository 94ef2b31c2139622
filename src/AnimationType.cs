/// <summary>
/// Names the first-person animation sets: fist, knife and axe, plus start and end phases for the
/// bow and for fishing.
/// </summary>
public enum AnimationType
{
    Fist,
    Knife,
    Axe,
    BowStart,
    BowEnd,
    FishingStart,
    FishingEnd
}
