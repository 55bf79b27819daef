/*
 * xUnit tests for PlayerInventory. Each test runs on the fresh scene and save folder that
 * SceneTest builds. Items enter through AddItem and move between the bag, the equipment and the
 * personal chest through ChangeAtSlot and ChangeAtEquipmentSlot. The tests then read the bag and
 * equipment arrays directly and find dropped items as ItemWorld objects in the scene. Keys and
 * clicks go through Press and Click, time passes as Scene.Run frames, console output is read after
 * CaptureLog, and persistence is checked by saving and calling Restart. Handlers added to static
 * events are removed before the asserts run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : SceneTest
{
    /// <summary>
    /// Bag and Worn read the inventory's arrays on each access, so an index shows the slot's
    /// current content.
    /// </summary>
    private Item[] Bag => inventory.ListOfItems;
    private Item[] Worn => inventory.ListOfEquipment;
    /// <summary>
    /// Lists every item lying in the scene rather than held by the player.
    /// </summary>
    private static ItemWorld[] World => UnityEngine.Object.FindObjectsOfType<ItemWorld>();
    /// <summary>
    /// Builds a new Healthpot on each call, so stacking is tested between distinct but like
    /// instances.
    /// </summary>
    private static Item Potion() => new Item { itemType = Item.Itemtype.Healthpot };

    [Fact]
    public void PickingUpAddsGoldExperienceStacksAndSlots()
    {
        // Records each picked-up type in order. The handler is kept in a variable so the same
        // delegate can be removed after the loop, because the event is static and would otherwise
        // outlive this test.
        List<Item.Itemtype> picked = new List<Item.Itemtype>();
        PlayerInventory.OnItemPickUp note = picked.Add;
        PlayerInventory.pickedUpItem += note;
        Head head = new Head(12, 0, 1);
        // The Wed and Exp items raise the event but are not stored. The bag ends with both potions
        // stacked in slot 0 (stacks 2), the Head in slot 1 and slot 2 empty, while gold and
        // experience each read 1.
        foreach (Item item in new[] { new Item { itemType = Item.Itemtype.Wed }, new Item { itemType = Item.Itemtype.Exp }, Potion(), head, Potion() })
        {
            inventory.AddItem(item);
        }
        PlayerInventory.pickedUpItem -= note;

        Assert.Equal(new[] { Item.Itemtype.Wed, Item.Itemtype.Exp, Item.Itemtype.Healthpot, Item.Itemtype.Head, Item.Itemtype.Healthpot }, picked);
        Assert.Equal(1, stats.GetGold());
        Assert.Equal(1, stats.GetExp());
        Assert.Equal(2, Bag[0].stacks);
        Assert.Same(head, Bag[1]);
        Assert.Null(Bag[2]);
    }

    [Fact]
    public void StacksNeedTheSameAvailabilityAndAFullBagDropsAtThePlayer()
    {
        // Availability 12, 13, 12: the first and third ChestMod stack in slot 0 because their
        // Availability matches, while the 13 takes slot 1.
        foreach (int kind in new[] { 12, 13, 12 })
        {
            inventory.AddItem(new Item { itemType = Item.Itemtype.ChestMod, Availability = kind });
        }
        Assert.Equal(2, Bag[0].stacks);
        Assert.Equal(13, Bag[1].Availability);

        // Fourteen Heads fill slots 2 through 15, after which isFull reports true.
        for (int i = 2; i < 16; i++)
        {
            inventory.AddItem(new Head(i, 0, 0));
        }
        Assert.True(inventory.isFull());
        // An item that finds no slot is not stored but placed in the world as a single ItemWorld
        // at the player's position.
        Head extra = new Head(1, 0, 0);
        inventory.AddItem(extra);
        Assert.DoesNotContain(extra, Bag);
        Assert.Equal((extra, player.transform.position), (World.Single().item, World.Single().transform.position));

        // With false as the second argument, emptied slot 15 does not receive the next AddItem:
        // the new Head also goes to the world, giving two lying items.
        inventory.RemoveItemAtSlot(15, false);
        inventory.AddItem(new Head(1, 0, 0));
        Assert.Null(Bag[15]);
        Assert.Equal(2, World.Length);
    }

    [Fact]
    public void TabOpensAndClosesTheBagWhileShootingWaitsAndLocksAreCounted()
    {
        // A left click while the bag is open must not fire the shot whose push-back MovementTests
        // measures, so the body stays still. Closing the bag restores canShoot.
        Press(KeyCode.Tab);
        Assert.True(inventory.UiInventory.inventoryPanel.activeSelf);
        Click(0, 800, 300);
        Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
        Press(KeyCode.Tab);
        Assert.False(inventory.opened);
        Assert.True(GameManager.instance.canShoot);

        // Locks are counted: two locks and one unlock still leave Tab ignored, and only the second
        // unlock lets it open the bag.
        inventory.LockInventory(true);
        inventory.LockInventory(true);
        inventory.LockInventory(false);
        Press(KeyCode.Tab);
        Assert.False(inventory.opened);
        inventory.LockInventory(false);
        Press(KeyCode.Tab);
        Assert.True(inventory.opened);
    }

    [Fact]
    public void ChangeAtSlotWithinTheBagSplitsMergesAndSwaps()
    {
        // The setup puts two stacked potions in slot 0 and the Head in slot 1. The arguments are
        // item, target slot, source slot, whether the source is equipment, true for a bag or
        // equipment source and false for the chest, and the DragDrop used for chest moves.
        inventory.AddItem(Potion());
        inventory.AddItem(Potion());
        Head head = new Head(10, 0, 0);
        inventory.AddItem(head);

        // Dropping an item on its own slot changes nothing.
        inventory.ChangeAtSlot(head, 1, 1, false, true, null);
        Assert.Same(head, Bag[1]);
        // Moving a stack of 2 onto empty slot 5 moves one item only, so slots 0 and 5 each hold 1.
        inventory.ChangeAtSlot(Bag[0], 5, 0, false, true, null);
        Assert.Equal(1, Bag[0].stacks);
        Assert.Equal(1, Bag[5].stacks);
        // Dropping onto a like stack merges: 1 + 1 gives 2 in slot 0 and empties slot 5.
        inventory.ChangeAtSlot(Bag[5], 0, 5, false, true, null);
        Assert.Equal(2, Bag[0].stacks);
        Assert.Null(Bag[5]);
        Item stack = Bag[0];
        // Unlike items swap, and the stack instance itself moves to slot 1.
        inventory.ChangeAtSlot(head, 0, 1, false, true, null);
        Assert.Same(head, Bag[0]);
        Assert.Same(stack, Bag[1]);
    }

    [Fact]
    public void ChangeAtSlotFromTheChestTakesMergesAndSwaps()
    {
        Item[] chest = GameManager.instance.personalPlayerChest.ItemsInChest;
        DragDrop drag = new GameObject("Drag").AddComponent<DragDrop>();
        // The DragDrop's chestSlot is set to the source slot before each chest move.
        Item first = new Item { itemType = Item.Itemtype.Healthpot, stacks = 3 };
        Item second = new Item { itemType = Item.Itemtype.Healthpot, stacks = 2 };
        Head head = new Head(10, 0, 0);
        chest[2] = first;
        chest[3] = second;
        chest[4] = head;

        drag.chestSlot = 2;
        // A whole chest stack moved onto an empty bag slot keeps its instance.
        inventory.ChangeAtSlot(first, 0, 2, false, false, drag);
        Assert.Same(first, Bag[0]);
        drag.chestSlot = 3;
        // Merging 3 + 2 gives 5 in slot 0 and empties both chest slots. The swap that follows
        // shows the merged stack is now held by second.
        inventory.ChangeAtSlot(second, 0, 3, false, false, drag);
        Assert.Equal(5, Bag[0].stacks);
        Assert.Null(chest[2]);
        Assert.Null(chest[3]);
        // Swapping with an unlike item sends the bag's stack back into source chest slot 4.
        inventory.ChangeAtSlot(head, 0, 4, false, false, drag);
        Assert.Same(head, Bag[0]);
        Assert.Same(second, chest[4]);
    }

    [Fact]
    public void ChangeAtSlotFromEquipmentMovesSwapsOnlyLikeForLike()
    {
        Head worn = new Head(10, 0, 0);
        Head other = new Head(20, 0, 0);
        Weapon weapon = new Weapon(5, 0, 1, 0);
        Worn[0] = worn;
        // Moving worn gear onto an empty bag slot empties the equipment slot.
        inventory.ChangeAtSlot(worn, 2, 0, true, true, null);
        Assert.Same(worn, Bag[2]);
        Assert.Null(Worn[0]);

        Worn[0] = other;
        // A Head dropped on a bag slot that holds another Head swaps them, returning the first
        // Head to Worn[0].
        inventory.ChangeAtSlot(other, 2, 0, true, true, null);
        Assert.Same(other, Bag[2]);
        Assert.Same(worn, Worn[0]);

        Worn[1] = weapon;
        // A Weapon dropped on a bag slot that holds a Head is refused and both items stay put.
        // Moved onto empty slot 1, the Weapon leaves the equipment.
        inventory.ChangeAtSlot(weapon, 2, 1, true, true, null);
        Assert.Same(other, Bag[2]);
        Assert.Same(weapon, Worn[1]);
        inventory.ChangeAtSlot(weapon, 1, 1, true, true, null);
        Assert.Same(weapon, Bag[1]);
        Assert.Null(Worn[1]);
    }

    [Fact]
    public void ChangeAtEquipmentSlotTakesFromChestBagAndEquipment()
    {
        Item[] chest = GameManager.instance.personalPlayerChest.ItemsInChest;
        DragDrop drag = new GameObject("Drag").AddComponent<DragDrop>();
        Head first = new Head(1, 0, 0), second = new Head(2, 0, 0), third = new Head(3, 0, 0);
        chest[0] = first;
        // From the chest, the Head fills empty Worn[0] and chest slot 0 empties.
        inventory.ChangeAtEquipmentSlot(first, 0, 0, false, false, drag);
        Assert.Same(first, Worn[0]);
        Assert.Null(chest[0]);
        // A bag move that names the empty bag slot 0 leaves Worn[0] as it was.
        inventory.ChangeAtEquipmentSlot(first, 0, 0, false, true, null);
        Assert.Same(first, Worn[0]);

        chest[5] = second;
        // Equipping over a worn Head swaps them, but the displaced first lands in chest slot 0,
        // not in source slot 5, and slot 5 empties.
        inventory.ChangeAtEquipmentSlot(second, 0, 5, false, false, drag);
        Assert.Same(second, Worn[0]);
        Assert.Same(first, chest[0]);
        Assert.Null(chest[5]);

        Bag[4] = third;
        // From the bag, the displaced Head takes the source bag slot 4.
        inventory.ChangeAtEquipmentSlot(third, 0, 4, false, true, null);
        Assert.Same(third, Worn[0]);
        Assert.Same(second, Bag[4]);

        // A move between equipment slots into empty Worn[1] leaves Worn[0] empty.
        inventory.ChangeAtEquipmentSlot(third, 1, 0, true, true, null);
        Assert.Same(third, Worn[1]);
        Assert.Null(Worn[0]);
        inventory.ChangeAtEquipmentSlot(second, 0, 4, false, true, null);
        Assert.Same(second, Worn[0]);
        Assert.Null(Bag[4]);
        // A move onto occupied Worn[1] swaps the two Heads, and nothing spills into the bag.
        inventory.ChangeAtEquipmentSlot(second, 1, 0, true, true, null);
        Assert.Equal((second, third, null), (Worn[1], Worn[0], Bag[0]));
    }

    [Fact]
    public void RemovingAndDroppingItems()
    {
        // The setup puts two stacked potions in slot 0, the Head in slot 1 and a Weapon in
        // Worn[2].
        inventory.AddItem(Potion());
        inventory.AddItem(Potion());
        Head head = new Head(1, 0, 0);
        inventory.AddItem(head);
        Weapon weapon = new Weapon(1, 0, 1, 0);
        Worn[2] = weapon;

        // With true, each call takes one from the stack: 2 becomes 1, then the slot empties.
        inventory.RemoveItemAtSlot(0, true);
        Assert.Equal(1, Bag[0].stacks);
        inventory.RemoveItemAtSlot(0, true);
        Assert.Null(Bag[0]);
        // RemoveSpecificItem finds its item in the bag or in the equipment.
        // checkIfInventoryEmpty(true) counts equipment too.
        inventory.RemoveSpecificItem(head);
        inventory.RemoveSpecificItem(weapon);
        Assert.True(inventory.checkIfInventoryEmpty(true));
        // Removing from an empty equipment slot throws exactly Exception, since Assert.Throws
        // checks the exact type.
        Assert.Throws<Exception>(() => inventory.RemoveItemAtEquipmentSlot(2, true));

        // One frame of holding D turns the player to face right, so the dropped Head lands 0.1 to
        // the right of the player.
        Input.held.Add(KeyCode.D);
        Scene.Run(1);
        inventory.AddItem(head);
        inventory.DropFirstItem();
        Assert.Null(Bag[0]);
        Assert.Equal((head, player.transform.position + new Vector3(0.1f, 0)), (World.Single().item, World.Single().transform.position));
    }

    [Fact]
    public void ClearingKeepsChestModsAndPotionsUnlessEquipmentGoesToo()
    {
        inventory.AddItem(new Head(1, 0, 0));
        inventory.AddItem(new Item { itemType = Item.Itemtype.ChestMod, Availability = 13 });
        inventory.AddItem(Potion());
        Worn[0] = new Head(2, 0, 0);
        // ClearInventory(false) removes the Head but keeps the ChestMod, the potion and the worn
        // Head.
        inventory.ClearInventory(false);
        Assert.Null(Bag[0]);
        Assert.All(new[] { Bag[1], Bag[2], Worn[0] }, Assert.NotNull);

        inventory.RemoveItemAtSlot(1, true);
        inventory.RemoveItemAtSlot(2, true);
        // checkIfInventoryEmpty(false) ignores equipment, so the worn Head only counts when true
        // is passed.
        Assert.True(inventory.checkIfInventoryEmpty(false));
        Assert.False(inventory.checkIfInventoryEmpty(true));
        inventory.ClearInventory(true);
        Assert.True(inventory.checkIfInventoryEmpty(true));
    }

    [Fact]
    public void ContainsFindsLikeItemsAndCountsSearchedStacks()
    {
        // The setup puts the Head in slot 0, two stacked potions in slot 1 and a Weapon in
        // Worn[2].
        inventory.AddItem(new Head(1, 0, 0));
        inventory.AddItem(Potion());
        inventory.AddItem(Potion());
        Worn[2] = new Weapon(1, 0, 1, 0);

        // containsItem matches by kind rather than instance and returns the slot index or -1.
        Assert.Equal(1, inventory.containsItem(Potion()));
        Assert.Equal(-1, inventory.containsItem(new ChestPlate(1, 0, 0)));
        // The list holds one entry per stack already used. {1} leaves one of slot 1's two potions,
        // {1, 1} uses both, and {0} uses the single Head, so the last two return -1.
        Assert.Equal(1, inventory.containsItem(Potion(), new List<int> { 1 }));
        Assert.Equal(-1, inventory.containsItem(new ChestPlate(1, 0, 0), new List<int> { 1 }));
        Assert.Equal(-1, inventory.containsItem(Potion(), new List<int> { 1, 1 }));
        Assert.Equal(-1, inventory.containsItem(new Head(1, 0, 0), new List<int> { 0 }));
        // containsItemEquip finds a Weapon in Worn[2] even with a different level and kind. No
        // Head is worn.
        Assert.Equal(2, inventory.containsItemEquip(new Weapon(9, 0, 2, 0)));
        Assert.Equal(-1, inventory.containsItemEquip(new Head(1, 0, 0)));
    }

    [Fact]
    public void ANewArtifactIsRegisteredAndShownAHeldOneCounts()
    {
        StringWriter log = CaptureLog();
        // The first addArtifact creates one Artifact under the ArtifactContainer object, records
        // id 1 in the ArtifactShop and shows it in the ArtifactsAnimationUi.
        inventory.addArtifact(1);
        Artifact artifact = inventory.artifactsInventory.Single();
        Assert.Equal("ArtifactContainer", artifact.transform.parent.gameObject.name);
        Assert.Contains(1, UnityEngine.Object.FindObjectsOfType<ArtifactShop>().Single().ownedArtifacts);
        Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<ArtifactsAnimationUi>().Single().shownArtifact);

        // Adding id 1 again creates no new object but raises its count to 2. An id never added
        // counts 0.
        inventory.addArtifact(1);
        Assert.Single(inventory.artifactsInventory);
        Assert.Equal(2, inventory.getArtifactsCount(1));
        Assert.Equal(0, inventory.getArtifactsCount(2));
        Assert.Contains("Thorn Crown", log.ToString());
    }

    /// <summary>
    /// Opens a loot bag of level lvl and waits it out. At the 50 frames per second implied by
    /// ProgressTests' ten-second check at 500 frames, the move lock is still held at 1.4 s and
    /// released by 2.6 s, between the logged Opening... and Done.... Returns all items lying in the
    /// world.
    /// </summary>
    private List<Item> OpenLootBag(int lvl, StringWriter log)
    {
        inventory.DropLootForLootBag(lvl);
        Assert.Contains("Opening...", log.ToString());
        Scene.Run(70);
        Assert.Equal(1, movement.moveLock);
        Scene.Run(60);
        Assert.Equal(0, movement.moveLock);
        Assert.Contains("Done...", log.ToString());
        return ItemWorldManager.Instance.GetAllItemsInWorld().ToList();
    }

    [Fact]
    public void ALootBagDropsGearByRarityAroundThePlayerThenSaves()
    {
        List<Item> drops = OpenLootBag(35, CaptureLog());
        // Gear means Availability 1 to 3, and every other drop must be stackable or Wed.
        List<Item> gear = drops.Where(item => item.Availability is >= 1 and <= 3).ToList();
        Assert.InRange(gear.Count, 1, 24);
        Assert.All(drops.Except(gear), item => Assert.True(item.IsStackable() || item.itemType == Item.Itemtype.Wed));
        foreach (Item item in gear)
        {
            // Allowed levels by Rarity for a level-35 bag: rarity 0 gives 10, 15 or 20, rarity 1
            // gives 25, rarity 2 gives 35, rarity 3 gives 40 and rarity 4 gives 55 or 57.
            int[] levels = new[] { new[] { 10, 15, 20 }, new[] { 25 }, new[] { 35 }, new[] { 40 }, new[] { 55, 57 } }[item.Rarity];
            Assert.Contains(item.LvL, levels);
        }
        Assert.All(gear.OfType<Weapon>(), weapon => Assert.Contains(weapon.whichWeapon, new[] { 1, 2, 4 }));
        // Drops lie 0.14 to 0.5 from the origin, where the player starts, and opening the bag also
        // writes save.json.
        Assert.All(World, lying => Assert.InRange(((Vector2)lying.transform.position).magnitude, 0.14f, 0.5f));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "save.json")));
    }

    [Fact]
    public void LootBagGearIsNeverBelowLevelTen()
    {
        List<Item> gear = OpenLootBag(1, CaptureLog()).Where(item => item.Availability is >= 1 and <= 3).ToList();
        // At level 1, rarity 4 gear comes at 21 or 23 and all other gear at 10.
        Assert.All(gear, item => Assert.Contains(item.LvL, item.Rarity == 4 ? new[] { 21, 23 } : new[] { 10 }));
    }

    [Fact]
    public void InventoryLevelCountsLevelledGearOnly()
    {
        inventory.AddItem(new Head(12, 0, 1));
        inventory.AddItem(new ChestPlate(3, 0, 0));
        inventory.AddItem(new Weapon(0, 0, 1, 0));
        inventory.AddItem(new Item { itemType = Item.Itemtype.ChestMod, Availability = 12, LvL = 5 });
        inventory.AddItem(new Item { itemType = Item.Itemtype.Healthpot, LvL = 5 });
        // Expects 2: only the Head (12) and ChestPlate (3) count, while the level-0 Weapon, the
        // ChestMod and the potion add nothing.
        Assert.Equal(2, inventory.CalculateLvlFromInventory());
    }

    [Fact]
    public void BagEquipmentAndArtifactsSurviveASaveAndTheNextStart()
    {
        // Weapon arguments are LvL, Price, whichWeapon and Rarity, in the order the assert reads
        // them back. Artifact 2 is added twice so that its count is checked after the restart.
        inventory.AddItem(new Weapon(20, 5, 4, 2));
        inventory.AddItem(Potion());
        Worn[1] = new ChestPlate(7, 0, 1);
        inventory.addArtifact(2);
        inventory.addArtifact(2);
        inventory.addArtifact(0);
        SaveLoadManager.Instance.SaveGame();
        Restart();

        Weapon weapon = Assert.IsType<Weapon>(Bag[0]);
        Assert.Equal((20, 5, 4, 2), (weapon.LvL, weapon.Price, weapon.whichWeapon, weapon.Rarity));
        Assert.Equal(Item.Itemtype.Healthpot, Bag[1].itemType);
        Assert.Equal(7, Assert.IsType<ChestPlate>(Worn[1]).LvL);
        Assert.Equal(2, inventory.getArtifactsCount(2));
        Assert.Equal(1, inventory.getArtifactsCount(0));
    }

    [Fact]
    public void ResetEmptiesBagAndEquipmentAndHidesTheToolTip()
    {
        GameObject toolTip = new GameObject("ToolTip");
        ToolTipManager.Instance.lastToolTip = toolTip;
        inventory.AddItem(new Item { itemType = Item.Itemtype.ChestMod, Availability = 12 });
        Worn[0] = new Head(1, 0, 0);
        // ResetThis empties bag and equipment, including a ChestMod that ClearInventory(false)
        // would keep. It also closes the panel and hides the last tooltip.
        inventory.ResetThis();
        Assert.True(inventory.checkIfInventoryEmpty(true));
        Assert.False(inventory.UiInventory.inventoryPanel.activeSelf);
        Assert.False(toolTip.activeSelf);
    }
}
