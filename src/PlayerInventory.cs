/*
 * Holds the player's sixteen bag slots, three equipment slots and a list of artifact objects, and
 * calls UiInventory.UpdateInventory after most changes. Pickups enter through AddItem, which
 * raises the static pickedUpItem event and then either turns the item into gold or experience or
 * stores it, merging a stackable item into an existing slot. Drag and drop between the bag, the
 * equipment slots and the personal chest goes through ChangeAtSlot and ChangeAtEquipmentSlot. Tab
 * toggles the UI unless LockInventory holds a lock, and opening the UI also locks shooting. The
 * loot bag coroutine spawns a burst of gear around the player and saves the game when it finishes.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class PlayerInventory : MonoBehaviour, IResetable, ILoadSave
{
    public bool canOpenInv;
    public List<Artifact> artifactsInventory = new List<Artifact>();
    private PersonalPlayerChest personalPlayerChest;

    [SerializeField] private Transform inventoryArtifactContainer;
    [SerializeField] private ArtifactShop artiShop;
    [SerializeField] private Shop Shop;
    [SerializeField] private ArtifactsAnimationUi artiAnim;

    //inventory
    public Item[] ListOfItems = new Item[16];
    public Item[] ListOfEquipment = new Item[3];
    [SerializeField]
    public UIPlayerInventory UiInventory;

    [SerializeField] private PlayerStats stats;

    /// <summary>
    /// Set only through SetInventory. While it is true, a pickup that cannot merge into a stack is
    /// dropped at the player's position instead of being stored.
    /// </summary>
    private bool InventoryFull;
    public bool opened;
    /// <summary>
    /// Count of LockInventory(true) calls not yet undone; the inventory can be opened only while
    /// this is zero or below.
    /// </summary>
    private int invLock;
    /// <summary>
    /// Records that OpenInventory locked shooting. CloseInventory releases that lock only when it
    /// was taken, and only once.
    /// </summary>
    private bool locked;
    private Transform lastPickingUpHand;

    public delegate void OnItemPickUp(Item.Itemtype typeToCheck);

    public static event OnItemPickUp pickedUpItem;

    /// <summary>
    /// Counts bag items whose Availability is positive and not 12, 13 or 14, and whose level is
    /// nonzero. These are the same availabilities that ClearInventory(false) removes, and equipment
    /// slots are not counted. For example, three such items plus one item with Availability 13
    /// returns 3.
    /// </summary>
    public int CalculateLvlFromInventory()
    {
          int lvl = 0;

          foreach (Item itm in ListOfItems)
          {
              if(itm != null)
                {
                int availa = itm.Availability;
                    if (availa > 0 && availa != 12 && availa != 13 && availa != 14 && itm.getLvL() != 0)
                    {
                        lvl++;
                    }
                }
          }

          return lvl;
    }

    /// <summary>
    /// Spawns between 15 and 24 drops, because the integer Random.Range excludes its upper bound.
    /// Movement stays locked until the spawner passes its last step, and that final step unlocks
    /// movement and saves the game.
    /// </summary>
    public void DropLootForLootBag(int lvl)
    {
        int HowMuch = UnityEngine.Random.Range(15, 25);
        GetComponent<PlayerMovement>().LockMove(true);
        TextFeedback.Instance.InitFeedback(0, "Opening...", GameManager.instance.Player.gameObject, false, false, ColorAssets.Instance.GetGoldColor);
        StartCoroutine(lootbagItemSpawner(lvl, 0, HowMuch,0.15f));
    }


    /// <summary>
    /// Picks a point on the circle around center. The angle is measured from straight up, so an
    /// angle of 0 gives center plus (0, radius).
    /// </summary>
    private Vector2 RandomCircle(Vector2 center, float radius)
    {
        float ang = UnityEngine.Random.value * 360;
        Vector2 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        return pos;
    }

    /// <summary>
    /// Each call spawns one step of loot and then starts a new coroutine with counter + 1, so the
    /// steps run in order about 0.1 seconds apart. The call in which counter equals howMuch only
    /// finishes up.
    /// </summary>
    System.Collections.IEnumerator lootbagItemSpawner(int lvl, int counter, int howMuch, float radius)
    {
        if(counter == howMuch)
        {
            GetComponent<PlayerMovement>().LockMove(false);
            TextFeedback.Instance.InitFeedback(0, "Done...", GameManager.instance.Player.gameObject, false, false, ColorAssets.Instance.GetGoldColor);
            SaveLoadManager.Instance.SaveGame();
            yield break;

        }

        // Each step has one chance in ten of dropping a health potion at rarity 1.
        if (UnityEngine.Random.Range(0, 10) == 8)
        {
            Item itm = new Item { itemType = Item.Itemtype.Healthpot, Rarity = 1 };
            Vector2 potionPos = RandomCircle(transform.position, radius);
            ItemWorldManager.Instance.SpawnItemWorld(itm, potionPos);
        }

        // Each step has one chance in five of dropping a random entry from the loot manager's
        // collectable list. An entry of type ItemNull is logged by its index instead of being
        // spawned.
        if (UnityEngine.Random.Range(0, 5) == 2)
        {
            
            int collectableItemsRandom = UnityEngine.Random.Range(0, LootManager.instance.collectableItems.Count);
            Item HoldItem = LootManager.instance.collectableItems[collectableItemsRandom];
             if(HoldItem.itemType == Item.Itemtype.ChestMod)
            {
                HoldItem.SetItem(Item.Itemtype.ChestMod);
            }
            Vector2 collectablePos = RandomCircle(transform.position, radius);
            if(HoldItem.itemType != Item.Itemtype.ItemNull)
                ItemWorldManager.Instance.SpawnItemWorld(HoldItem, collectablePos);
            else
            {
                Debug.Log(collectableItemsRandom);
            }
        }

       
        Vector2 gearPos = RandomCircle(transform.position, radius);
        // Range(0, 101) yields 0 to 100, and each threshold overrides the one before it. Up to 10
        // gives rarity 0 and -30 levels, 11 to 20 gives -20, and 21 to 30 gives -15. Then 31 to 90
        // gives rarity 1 and -10, 91 to 95 rarity 2 and 0, 96 to 99 rarity 3 and +5, and only 100
        // gives rarity 4 and +20.
        int randomRarityChance = UnityEngine.Random.Range(0, 101);
        int Rarity = 0;
        int randomLvlModifikator = -30;
        if (randomRarityChance > 10)
        {
            randomLvlModifikator = -20;
        }
        if (randomRarityChance > 20)
        {
            randomLvlModifikator = -15;
        }
        if (randomRarityChance > 30)
        {
            //Rare
            Rarity = 1;
            randomLvlModifikator = -10;
        }
        if (randomRarityChance > 90)
        {
            //Epic
            Rarity = 2;
            randomLvlModifikator = 0;
        }
        if (randomRarityChance > 95)
        {
            //Legendary
            Rarity = 3;
            randomLvlModifikator = 5;
        }
        if (randomRarityChance > 99)
        {
            //Mythical
            Rarity = 4;
            randomLvlModifikator = 20;
        }

        // Levels are floored at 10. For example, lvl 25 with a roll of 15 gives 25 - 20 = 5, which
        // is raised to 10, while a roll of 93 gives 25.
        int actualLvl = lvl + randomLvlModifikator;
        if (actualLvl <= 10)
        {
            actualLvl = 10;
        }
        
        // On the last spawning step there is an even chance of a forced rarity 4 item at lvl + 22.
        // This level is set after the floor, so the floor of 10 does not apply to it.
        if (counter == howMuch -1 && UnityEngine.Random.Range(0,2) == 1)
        {
            Rarity = 4;
            randomLvlModifikator = 22;
            actualLvl = lvl + randomLvlModifikator;
        }

        yield return new WaitForSeconds(0.1f);


        // Range(0, 4) yields 0 to 3, and 3 matches no case, so about one step in four spawns no
        // gear. A weapon takes its type from the shop's list of unlocked weapons.
        int randomItem = UnityEngine.Random.Range(0, 4);
        switch (randomItem)
        {
            case 0:
                ItemWorldManager.Instance.SpawnItemWorld(new Head(actualLvl, 0, Rarity), gearPos);
                break;
                case 1:
                ItemWorldManager.Instance.SpawnItemWorld(new ChestPlate(actualLvl, 0, Rarity), gearPos);
                break;
                case 2:
                ItemWorldManager.Instance.SpawnItemWorld(new Weapon(actualLvl, 0, Shop.weaponUnlocked[UnityEngine.Random.Range(0, Shop.weaponUnlocked.Count)], Rarity), gearPos);
                break;
        }

        float newRadius = radius;
        // The radius grows by 0.05 after steps 0, 4, 8 and so on. With 20 steps the last drops use
        // 0.15 + 5 × 0.05 = 0.40.
        if((counter % 4) == 0)
        {
            newRadius += 0.05f;
        }

        StartCoroutine(lootbagItemSpawner(lvl, counter + 1, howMuch,newRadius));
    }

    /// <summary>
    /// Compares by reference, searching the bag first and then the equipment, and removes only the
    /// first slot found. For a stack in the bag this takes off one unit, not the whole stack.
    /// </summary>
    public void RemoveSpecificItem(Item it)
    {
        for (int i = 0; i < ListOfItems.Length; i++)
        {
            if (ListOfItems[i] == it)
            {
                RemoveItemAtSlot(i, true);
                return;
            }
        }

        for (int i = 0; i < ListOfEquipment.Length; i++)
        {
            if (ListOfEquipment[i] == it)
            {
                RemoveItemAtEquipmentSlot(i, true);
                return;
            }
        }
    }

    /// <summary>
    /// Does nothing while the inventory UI is closed.
    /// </summary>
    public void AnimInventory(int slot, bool isEquipment)
    {
        if (!opened)
            return;
        if(!isEquipment)
            UiInventory.ListOfInventoryAnim[slot].SetTrigger("OnChange");
        else
        {
            UiInventory.ListOfEquipAnim[slot].SetTrigger("OnChange");
        }
    }

    /// <summary>
    /// Locks nest, so two LockInventory(true) calls need two LockInventory(false) calls before
    /// canOpenInv is true again. An extra unlock drives the count below zero, and opening is still
    /// allowed then.
    /// </summary>
    public void LockInventory(bool locks)
    {

        if(locks)
            invLock++;
        else
        {
            invLock--;
        }

        if(invLock > 0)
        {
            canOpenInv = false;
        }
        else
        {
            canOpenInv = true;
        }

    }

    /// <summary>
    /// An artifact already owned only gets its count raised and shows feedback. A new one is
    /// registered with the artifact shop, instantiated from the shared prefab under the inventory
    /// container, shown with the pickup animation and added to the list.
    /// </summary>
    public void addArtifact(int whichOne)
    {

        foreach (Artifact arti in artifactsInventory)
        {
            if (arti.whichArtifact == whichOne)
            {
                arti.count++;
                TextFeedback.Instance.InitFeedback(1, arti.getName(), stats.gameObject, true, false, ColorAssets.Instance.UpgradedColor);
                return;
            }
        }

        artiShop.AddArtifact(whichOne, false);
        var artifact =
            Instantiate(WeaponEquipAssets.Instance.ArtifactPf.transform, inventoryArtifactContainer).GetComponent<Artifact>();
        artifact.SetArtifact(whichOne, true);
        artiAnim.InitUi(whichOne);
        artifactsInventory.Add(artifact);
        
    }

    /// <summary>
    /// Used by LoadData to rebuild an artifact with its saved count. It passes true to the shop
    /// instead of false, and plays no pickup animation or feedback.
    /// </summary>
    public void addArtifactForLoad(int whichOne, int howMany)
    {

        artiShop.AddArtifact(whichOne, true);
        var artifact =
            Instantiate(WeaponEquipAssets.Instance.ArtifactPf.transform, inventoryArtifactContainer).GetComponent<Artifact>();
        artifact.SetArtifact(whichOne, true);
        artifact.count = howMany;
        artifactsInventory.Add(artifact);

    }

    /// <summary>
    /// Returns the count of the first artifact with this id, or 0 when none is owned.
    /// </summary>
    public int getArtifactsCount(int whichOne)
    {
        foreach (Artifact arti in artifactsInventory)
            {
                if (arti.whichArtifact == whichOne)
                {
                return arti.count;
                  
                }
            }
        return 0;
    }

    public bool isFull()
    {
        return InventoryFull;
    }

    public void SetInventory(bool isFull)
    {
        InventoryFull = isFull;
    }


    /// <summary>
    /// The chest reference is read from GameManager.instance here, so the GameManager must be set
    /// up by the time Start runs.
    /// </summary>
    private void Start()
    {
        canOpenInv = true;

        InventoryFull = false;
        opened = false;
        UiInventory.UpdateInventory();
        UiInventory.CloseInventory();

        personalPlayerChest = GameManager.instance.personalPlayerChest;
    }

    /// <summary>
    /// Opens the UI, empties every bag and equipment slot, closes the UI again and stops any
    /// tooltip.
    /// </summary>
    public void ResetThis()
    {
        UiInventory.OpenInventory();
        ClearInventory(true);
        UiInventory.CloseInventory();
        ToolTipManager.Instance.stopLastToolTip();
    }

    /// <summary>
    /// Returns true when every bag slot is null and, if withEquipment is set, every equipment slot
    /// as well.
    /// </summary>
    public bool checkIfInventoryEmpty(bool withEquipment)
    {
        bool empty = true;

        foreach (Item itm in ListOfItems)
        {
            if(itm != null)
            {
                empty = false;
            }
        }

        if(withEquipment)
        {
            foreach (Item itm in ListOfEquipment)
            {
                if (itm != null)
                {
                    empty = false;
                }
            }
        }


        return empty;
    }

    public void StandartStats()
    {

    }

    /// <summary>
    /// Slots listed in AlreadySearched count as taken once per listing; a listed slot is returned
    /// again only while those listings stay below its stack count.
    /// </summary>
    public int containsItem(Item ItemToCompair, List<int> AlreadySearched)
    {
        int i = 0;

        foreach (Item itm in ListOfItems)
        {
            if (itm == null)
            {
                i++;
            }
            else
            {
                if (AlreadySearched.Contains(i))
                {
                    int stacks = 0;
                    foreach (int j in AlreadySearched)
                    {
                        if (j == i)
                            stacks++;
                    }

                    // For example, when slot 3 holds a stack of 2, it can still be returned with
                    // AlreadySearched [3], but with [3, 3] it is skipped and the search moves on.
                    if (stacks >= itm.stacks)
                    {
                        i++;
                        continue;
                    }
                }

                // Matches on itemType and Availability only, and returns the first such slot
                // index.
                if (itm.itemType == ItemToCompair.itemType &&itm.Availability == ItemToCompair.Availability)
                {
                    return i;
                }
                else
                {
                    i++;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the index of the first bag slot with the same itemType and Availability, or -1.
    /// Every branch advances i, so i always equals the array index.
    /// </summary>
    public int containsItem(Item ItemToCompair)
    {
        int i = 0;

        foreach (Item itm in ListOfItems)
        {
            if (itm == null)
            {
                i++;
            }
            else
            {
                if (itm.itemType == ItemToCompair.itemType && itm.Availability == ItemToCompair.Availability)
                {
                    return i;
                }
                else
                {
                    i++;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Runs the same search over the three equipment slots.
    /// </summary>
    public int containsItemEquip(Item ItemToCompair)
    {
        int i = 0;

        foreach (Item itm in ListOfEquipment)
        {
            if (itm == null)
            {
                i++;
            }
            else
            {
                if (itm.itemType == ItemToCompair.itemType && itm.Availability == ItemToCompair.Availability)
                {
                    return i;
                }
                else
                {
                    i++;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// With whithEquip false, the equipment stays and so do bag items whose Availability is 0 or
    /// below, or 12, 13 or 14. With whithEquip true, every bag and equipment slot is emptied.
    /// </summary>
    public void ClearInventory(bool whithEquip)
    {
        for (int i = 0; i < ListOfItems.Length; i++)
        {
            if (ListOfItems[i] != null)
            {
                if (!whithEquip)
                {
                    int availab = ListOfItems[i].Availability;

                    if (availab <= 0 || availab == 12 || availab == 13 || availab == 14)
                        continue;
                }

                ListOfItems[i] = null;
            }
        }

        if (whithEquip)
        {
            for (int i = 0; i < ListOfEquipment.Length; i++)
            {
                ListOfEquipment[i] = null;
            }
        }


        UiInventory.UpdateInventory();
    }

    public void OpenInventory()
    {
        GameManager.instance.LockShoot(true);
        locked = true;
        UiInventory.OpenInventory();
        opened = true;
    }

    public void CloseInventory()
    {
        ToolTipManager.Instance.stopLastToolTip();
        UiInventory.CloseInventory();
        UiInventory.UpdateInventory();

        if (locked)
        {
            GameManager.instance.LockShoot(false);
            locked = false;
        }
        opened = false;
    }

    /// <summary>
    /// Tab both opens and closes the inventory, but it is ignored while the inventory is locked, so
    /// an open inventory cannot be closed with Tab during a lock. lockAll in PlayerMovement closes
    /// the inventory before it locks it.
    /// </summary>
    private void Update()
    {

        if (!canOpenInv)
            return;
        if (!opened)
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                OpenInventory();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                CloseInventory();
            }
        }
    }

    /// <summary>
    /// The event fires for every pickup, including gold and experience. Wed and Exp items become
    /// one gold or one experience and are not stored.
    /// </summary>
    public void AddItem(Item item)
    {
        
        pickedUpItem?.Invoke(item.itemType);
        switch (item.itemType)
        {
            case Item.Itemtype.Wed:
                stats.ChangeGold(1);
                break;
            case Item.Itemtype.Exp:
                stats.ChangeExp(1);
                break;
            default:
                AddToInventory(item);
                
                break;
        }
    }

    /// <summary>
    /// Drops the whole first occupied bag slot, including its stack, 0.1 units along the player's
    /// LookDir. Logs a message when the bag is empty.
    /// </summary>
    public void DropFirstItem()
    {
        int i = 0;
        foreach (Item itm in ListOfItems)
        {
            if (itm != null)
            {
                GameManager.instance.SpawnItem(itm,transform.position + new Vector3(GetComponent<PlayerMovement>().LookDir.x, GetComponent<PlayerMovement>().LookDir.y)*0.1f);
                ListOfItems[i] = null;
                UiInventory.UpdateInventory();
                return;
            }
            else
            {
                i++;
            }

        }
        Debug.Log("Empty Inventory!");
    }

    /// <summary>
    /// Throws when the slot is already empty, so callers must pass only occupied slots.
    /// </summary>
    public void RemoveItemAtEquipmentSlot(int SlotNumber, bool Refreshes)
    {
        if (ListOfEquipment[SlotNumber] == null)
        {
            throw new System.Exception("There is no item in this Slot");
        }
        
        ListOfEquipment[SlotNumber] = null;
        if (Refreshes)
        {
            UiInventory.UpdateInventory();
        }
    }

    /// <summary>
    /// A stackable slot holding more than one unit loses one unit and stays filled; otherwise the
    /// slot is emptied. Throws on an empty slot.
    /// </summary>
    public void RemoveItemAtSlot(int SlotNumber, bool Refreshes)
    {
        if (ListOfItems[SlotNumber] == null)
        {
            throw new System.Exception("There is no item in this Slot");
        }

        if (ListOfItems[SlotNumber].IsStackable() && ListOfItems[SlotNumber].stacks > 1)
        {
            ListOfItems[SlotNumber].stacks -= 1;
            if (Refreshes)
            {
                UiInventory.UpdateInventory();
            }
            return;
        }

        ListOfItems[SlotNumber] = null;
        if (Refreshes)
        {
            UiInventory.UpdateInventory();
        }
    }

    /// <summary>
    /// A stackable item is merged into the first matching slot before the full check, so a stack
    /// can still grow while InventoryFull is set. For example, adding a stackable item whose type
    /// and Availability match a 4-stack makes it 5.
    /// </summary>
    public void AddToInventory(Item item)
    {
        int i = 0;
        if (item.IsStackable())
        {
            int containsCheck = containsItem(item);
            if (containsCheck != -1)
            {
                ListOfItems[containsCheck].stacks += 1;
                UiInventory.UpdateInventory();
                return;
            }
        }

        if (InventoryFull)
        {
            ItemWorldManager.Instance.SpawnItemWorld(item, transform.position);
            return;
        }

        foreach (Item itm in ListOfItems)
        {
            if (itm == null)
            {
                AnimInventory(i,false);

                // A new stack is a fresh Item with stacks set to 1 and the other fields copied,
                // whatever stacks the incoming item carried. A non-stackable item is stored as the
                // same object.
                if (item.IsStackable())
                {
                    ListOfItems[i] = new Item { itemType = item.itemType, stacks = 1, Availability = item.Availability, LvL = item.LvL,Price = item.Price, Rarity = item.Rarity };
                }
                else
                    ListOfItems[i] = item;
                break;
            }
            i++;
        }
        
        UiInventory.UpdateInventory();
    }

    /// <summary>
    /// Overwrites the slot without checking what was there.
    /// </summary>
    public void AddToInventoryAtSlot(Item item, int slot)
    {
        ListOfItems[slot] = item;
        UiInventory.UpdateInventory();
    }

    /// <summary>
    /// Moves a dragged item onto bag slot SlotNumber. FromInventory false means the item came from
    /// personal chest slot oldSlotNumber. Otherwise isEquipment true means it came from equipment
    /// slot oldSlotNumber, and false means bag slot oldSlotNumber.
    /// </summary>
    public void ChangeAtSlot(Item item, int SlotNumber, int oldSlotNumber, bool isEquipment, bool FromInventory, DragDrop dragDrop)
    {
        if (FromInventory && !isEquipment && SlotNumber == oldSlotNumber) { return; }
        
        if (ListOfItems[SlotNumber] == null)
        {
            if (!FromInventory)
            {
                CheckItemUtil.Instance.checkAndRemoveItem(dragDrop);
                ListOfItems[SlotNumber] = item;
                UiInventory.UpdateInventory();
                return;
            }

            // The order of these steps matters for stacks. When item is the object held in the old
            // slot, RemoveItemAtSlot only lowers its count, and the target is then replaced by a
            // fresh one-unit copy. For example, dragging a 3-stack from slot 2 to empty slot 5
            // leaves 2 in slot 2 and 1 in slot 5.
            ListOfItems[SlotNumber] = item;
            if (isEquipment)
            {
                RemoveItemAtEquipmentSlot(oldSlotNumber, false);
            }
            else
            {
                RemoveItemAtSlot(oldSlotNumber, false);
            }

            if (item.IsStackable())
            {
                ListOfItems[SlotNumber] = new Item{itemType = item.itemType, stacks = 1, Availability = item.Availability, LvL = item.LvL, Price = item.Price, Rarity = item.Rarity};
            }
            UiInventory.UpdateInventory();




            return;
        }

        //Dosen't go over unstackable because unstackable items don't have stacks
        Item temp = ListOfItems[SlotNumber];
        if (!FromInventory)
        {
            // Same-type stackable items merge into the dragged object, so 4 in the slot plus 2
            // from the chest gives 6. Otherwise the two items swap, and the displaced one is
            // written straight into the chest slot the dragged item came from.
            if (item.IsStackable() && item.itemType == temp.itemType)
            {
                CheckItemUtil.Instance.checkAndRemoveItem(dragDrop);
                item.stacks = temp.stacks + item.stacks;
                ListOfItems[SlotNumber] = item;
            }
            else
            {
                ListOfItems[SlotNumber] = item;
                personalPlayerChest.ItemsInChest[oldSlotNumber] = temp;
            }

            UiInventory.UpdateInventory();
 
            return;
        }

        // An equipment item is swapped into the bag only when the occupant has the same
        // Availability; any other occupant leaves both slots unchanged.
        if (isEquipment && item.Availability == temp.Availability)
        {
            ListOfItems[SlotNumber] = item;
            ListOfEquipment[oldSlotNumber] = temp;
            UiInventory.UpdateInventory();
            return;
        }
        
        if (isEquipment)
        {
            return;
        }

        // In a move from bag to bag, same-type stackable items merge and the source slot is
        // cleared; otherwise the two slots swap.
        if(item.IsStackable() && item.itemType == temp.itemType)
        {
            ListOfItems[oldSlotNumber] = null;
            item.stacks = temp.stacks + item.stacks;
            ListOfItems[SlotNumber] = item;
        }
        else
        {
            ListOfItems[SlotNumber] = item;
            ListOfItems[oldSlotNumber] = temp;
        }
        UiInventory.UpdateInventory();
    }

    /// <summary>
    /// Moves a dragged item onto equipment slot SlotNumber. isEquipment and FromInventory mean the
    /// same as in ChangeAtSlot.
    /// </summary>
    public void ChangeAtEquipmentSlot(Item item, int SlotNumber, int oldSlotNumber, bool isEquipment, bool FromInventory, DragDrop dragDrop)
    {
        if (ListOfEquipment[SlotNumber] == null)
        {
            if (!FromInventory)
            {
                CheckItemUtil.Instance.checkAndRemoveItem(dragDrop);
                ListOfEquipment[SlotNumber] = item;
                UiInventory.UpdateInventory();
                return;
            }
            
           
            if (isEquipment)
            {
                RemoveItemAtEquipmentSlot(oldSlotNumber, false);
            }
            else
            {
                // When the source is a bag slot holding more than one unit of a stackable item,
                // this only lowers its count by one.
                RemoveItemAtSlot(oldSlotNumber, false);
            }
            ListOfEquipment[SlotNumber] = item;
            UiInventory.UpdateInventory();



            return;
        }

        Item temp = ListOfEquipment[SlotNumber];

        // Dropping an item onto the slot that already holds it does nothing.
        if(temp == item)
        {
            return;
        }
        // For an item from the chest, the chest slot is emptied and the item equipped. The old
        // equipment goes back to the chest through AddItem, not into slot oldSlotNumber.
        if (!FromInventory)
        {
            personalPlayerChest.RemoveItemAtSlot(oldSlotNumber);
            ListOfEquipment[SlotNumber] = item;
            personalPlayerChest.AddItem(temp);
            return;
        }
        else
        {
            // Within the inventory the two items swap: the old equipment goes to the source
            // equipment slot, or back into the source bag slot.
            RemoveItemAtEquipmentSlot(SlotNumber, false);
            ListOfEquipment[SlotNumber] = item;
            if (isEquipment)
                ListOfEquipment[oldSlotNumber] = temp;
            else
                AddToInventoryAtSlot(temp, oldSlotNumber);
        }

        UiInventory.UpdateInventory();
    }

    /// <summary>
    /// Copies the slots by index, so data.ListOfItems and data.ListOfEquipment need at least 16 and
    /// 3 entries. Artifacts are rebuilt from the parallel whichArtifacts and artifactsCount lists,
    /// which are then cleared.
    /// </summary>
    public void LoadData(DataToLoadSave data)
    {
        for(int i = 0; i < ListOfItems.Length; i++)
        {
            ListOfItems[i] = data.ListOfItems[i];
        }

        for (int i = 0; i < ListOfEquipment.Length; i++)
        {
            ListOfEquipment[i] = data.ListOfEquipment[i];
        }
        int counter = 0;
        foreach (int x in data.whichArtifacts)
        {
            addArtifactForLoad(x, data.artifactsCount[counter]);

            counter++;

        }
        data.whichArtifacts.Clear();
        data.artifactsCount.Clear();
        UiInventory.UpdateInventory();
    }
    public void SaveData(ref DataToLoadSave data)
    {
        // Clearing first means each save writes the current artifacts once, instead of appending
        // them to the entries from the last save.
        data.whichArtifacts.Clear();
        data.artifactsCount.Clear();

        foreach (Artifact arti in artifactsInventory)
        {
            data.whichArtifacts.Add(arti.whichArtifact);
            data.artifactsCount.Add(arti.count);

        }

        for (int i = 0; i < ListOfItems.Length; i++)
        {
            data.ListOfItems[i] = ListOfItems[i];
        }

        for (int i = 0; i < ListOfEquipment.Length; i++)
        {
            data.ListOfEquipment[i] = ListOfEquipment[i];
        }
    }

}
