/// <summary>
/// Gear for equipment slot Availability 2.
/// </summary>
public class ChestPlate : Item
{
    public ChestPlate(int lvl, int price, int rarity)
    {
        itemType = Itemtype.ChestPlate;
        Availability = 2;
        LvL = lvl;
        Price = price;
        Rarity = rarity;
    }
}
