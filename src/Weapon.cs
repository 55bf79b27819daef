/// <summary>
/// Gear for equipment slot Availability 3; keeps which kind of weapon it is.
/// </summary>
public class Weapon : Item
{
    public int whichWeapon;

    public Weapon(int lvl, int price, int whichWeapon, int rarity)
    {
        itemType = Itemtype.Weapon;
        Availability = 3;
        LvL = lvl;
        Price = price;
        this.whichWeapon = whichWeapon;
        Rarity = rarity;
    }
}
