using UnityEngine;

/// <summary>
/// The player's own chest that items are dragged to and from.
/// </summary>
public class PersonalPlayerChest : MonoBehaviour
{
    public Item[] ItemsInChest = new Item[16];

    public void AddItem(Item item)
    {
        for (int i = 0; i < ItemsInChest.Length; i++)
        {
            if (ItemsInChest[i] == null)
            {
                ItemsInChest[i] = item;
                return;
            }
        }
    }

    public void RemoveItemAtSlot(int slot)
    {
        ItemsInChest[slot] = null;
    }
}
