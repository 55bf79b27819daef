/*
 * Draws the bag and the equipment as text, one slot at a time, from PlayerInventory's ListOfItems
 * and ListOfEquipment. UpdateInventory refills every slot and then reports to the inventory
 * whether all 16 bag slots hold an item. Opening and closing only toggle the panel object. The
 * text arrays and playerInventory must be set before UpdateInventory runs.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The bag panel: shows each bag and equipment slot's item and tells the inventory when the bag is full.
/// </summary>
public class UIPlayerInventory : MonoBehaviour
{
    public Animator[] ListOfInventoryAnim = new Animator[16];
    public Animator[] ListOfEquipAnim = new Animator[3];
    public TextMeshProUGUI[] inventorySlotTexts = new TextMeshProUGUI[16];
    public TextMeshProUGUI[] equipmentSlotTexts = new TextMeshProUGUI[3];

    public GameObject inventoryPanel;
    [SerializeField] private PlayerInventory playerInventory;

    public void OpenInventory()
    {
        inventoryPanel.SetActive(true);
    }

    public void CloseInventory()
    {
        inventoryPanel.SetActive(false);
    }

    public void UpdateInventory()
    {
        // Full starts true and stays true only if no bag slot is null; a single empty slot among
        // the 16 makes it false.
        bool full = true;
        // The loop follows the 16 text slots, so ListOfItems needs at least 16 entries.
        for (int i = 0; i < inventorySlotTexts.Length; i++)
        {
            Item item = playerInventory.ListOfItems[i];
            inventorySlotTexts[i].text = SlotText(item);
            full &= item != null;
        }

        for (int i = 0; i < equipmentSlotTexts.Length; i++)
        {
            equipmentSlotTexts[i].text = SlotText(playerInventory.ListOfEquipment[i]);
        }

        playerInventory.SetInventory(full);
    }

    /// <summary>
    /// A null item gives an empty slot, a stack above one adds its count (a Healthpot with 3 stacks
    /// shows "Healthpot x3"), and anything else shows only its type.
    /// </summary>
    private static string SlotText(Item item)
    {
        if (item == null)
            return "";
        return item.stacks > 1 ? item.itemType + " x" + item.stacks : item.itemType.ToString();
    }
}
