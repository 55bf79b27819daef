using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// An item in the bag, the equipment, the chest or the world; gear keeps its class in a saved game.
/// </summary>
[JsonDerivedType(typeof(Head), "Head")]
[JsonDerivedType(typeof(ChestPlate), "ChestPlate")]
[JsonDerivedType(typeof(Weapon), "Weapon")]
public class Item
{
    public enum Itemtype
    {
        ItemNull,
        Wed,
        Exp,
        Healthpot,
        ChestMod,
        Head,
        ChestPlate,
        Weapon
    }

    public Itemtype itemType;
    public int stacks = 1;
    public int Availability;
    public int LvL;
    public int Price;
    public int Rarity;

    public int getLvL()
    {
        return LvL;
    }

    /// <summary>
    /// Potions and chest mods stack; gear doesn't.
    /// </summary>
    public bool IsStackable()
    {
        return itemType == Itemtype.Healthpot || itemType == Itemtype.ChestMod;
    }

    /// <summary>
    /// Sets the item up as that type; a chest mod gets its kind, Availability 12, 13 or 14, at random.
    /// </summary>
    public void SetItem(Itemtype type)
    {
        itemType = type;
        if (type == Itemtype.ChestMod)
        {
            Availability = Random.Range(12, 15);
        }
    }
}
