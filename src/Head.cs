/// <summary>
/// Gear for equipment slot Availability 1.
/// </summary>
public class Head : Item
{
    public Head(int lvl, int price, int rarity)
    {
        itemType = Itemtype.Head;
        Availability = 1;
        LvL = lvl;
        Price = price;
        Rarity = rarity;
    }
}
