/// <summary>
/// Equipment slots numbered from 1, so the default value 0 matches no slot.
/// </summary>
public enum Slot
{
    head = 1,
    body =2 ,
    lags = 3,
    hand =4,
    steps =5,
	bag =6
}
