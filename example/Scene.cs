/*
 * Builds the whole scene before the first frame: a Managers object carrying the game's singletons
 * and scene data, a Player object with its body, animator, audio and gameplay components, and a
 * 19-slot bag UI, then wires them together. Private [SerializeField] fields are filled by
 * reflection through Set, and public ones by plain assignment. In this host AddComponent runs
 * Awake at once, so each manager's static instance exists as soon as it is added. Every Start
 * waits for the first Run, which calls them in the order the components were added.
 */
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// The host's part: builds the game's scene in code as Unity's scene loading would, setting the private
/// [SerializeField] fields the way the loader sets them, and runs its frames.
/// </summary>
public static class Scene
{
    public const float Step = 0.02f;

    /// <summary>
    /// Builds the managers, the bag UI and the player, and returns the player.
    /// </summary>
    public static GameObject Build()
    {
        GameObject managers = new GameObject("Managers");
        GameManager gameManager = managers.AddComponent<GameManager>();
        managers.AddComponent<ItemWorldManager>();
        managers.AddComponent<LootManager>().collectableItems = new List<Item>
        {
            new Item { itemType = Item.Itemtype.Healthpot, Rarity = 1 },
            new Item { itemType = Item.Itemtype.ChestMod, Rarity = 2 },
            new Item { itemType = Item.Itemtype.Wed }
        };
        managers.AddComponent<TextFeedback>();
        ColorAssets colors = managers.AddComponent<ColorAssets>();
        colors.GetGoldColor = new Color(1, 0.84f, 0);
        colors.UpgradedColor = new Color(0.3f, 0.6f, 1);
        managers.AddComponent<ToolTipManager>();
        managers.AddComponent<CheckItemUtil>();
        GameObject artifactPf = new GameObject("Artifact");
        Set(artifactPf.AddComponent<Artifact>(), "names", new[] { "Swift Boots", "Thorn Crown", "Blood Fang", "Old Coin" });
        managers.AddComponent<WeaponEquipAssets>().ArtifactPf = artifactPf;
        managers.AddComponent<AudioManager>().PlayerMovementAudio = new AudioClip { name = "Footstep" };
        Shop shop = managers.AddComponent<Shop>();
        shop.weaponUnlocked = new List<int> { 1, 2, 4 };
        ArtifactsAnimationUi artifactPopup = managers.AddComponent<ArtifactsAnimationUi>();
        GameObject popup = new GameObject("ArtifactPopup");
        // The popup starts hidden; ArtifactsAnimationUi.InitUi shows it when an artifact is found.
        popup.SetActive(false);
        Set(artifactPopup, "popup", popup);

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        PlayerInventory inventory = player.AddComponent<PlayerInventory>();
        player.AddComponent<PlayerMovement>();
        player.AddComponent<IndividualPlayerProgress>();
        player.AddComponent<Staff>();
        WeaponAbility ability = player.AddComponent<WeaponAbility>();
        ability.abilityTime = 0.5f;
        // Each right click sends these two values with WeaponAbility's usedWeaponAbility event.
        ability.whichWeapon = 4;

        UIPlayerInventory ui = new GameObject("InventoryUI").AddComponent<UIPlayerInventory>();
        // Slots 0 to 15 fill the 16-entry bag arrays and slots 16 to 18 fill the 3-entry equipment
        // arrays, so slot 17 becomes equipment index 1.
        for (int i = 0; i < 19; i++)
        {
            GameObject slot = new GameObject("Slot" + i);
            if (i < 16)
            {
                ui.ListOfInventoryAnim[i] = slot.AddComponent<Animator>();
                ui.inventorySlotTexts[i] = slot.AddComponent<TextMeshProUGUI>();
            }
            else
            {
                ui.ListOfEquipAnim[i - 16] = slot.AddComponent<Animator>();
                ui.equipmentSlotTexts[i - 16] = slot.AddComponent<TextMeshProUGUI>();
            }
        }
        ui.inventoryPanel = new GameObject("InventoryPanel");
        // UpdateInventory reads the bag and the equipment through this field.
        Set(ui, "playerInventory", inventory);

        inventory.UiInventory = ui;
        Set(inventory, "inventoryArtifactContainer", new GameObject("ArtifactContainer").transform);
        Set(inventory, "artiShop", managers.AddComponent<ArtifactShop>());
        Set(inventory, "Shop", shop);
        Set(inventory, "artiAnim", artifactPopup);
        Set(inventory, "stats", stats);

        gameManager.Player = player;
        gameManager.playerStats = stats;
        gameManager.personalPlayerChest = managers.AddComponent<PersonalPlayerChest>();
        // Added last, so that its Start loads the saved game after the others have started.
        managers.AddComponent<SaveLoadManager>();
        return player;
    }

    public static void Run(int frames)
    {
        // Each frame lasts Step seconds, so Run(50) advances Time.time by about one second; a
        // count of zero or less runs nothing.
        for (int i = 0; i < frames; i++)
        {
            Host.Frame(Step);
        }
    }

    private static void Set(object target, string field, object value)
    {
        // The name must match a field declared on the target's own class; a wrong name makes
        // GetField return null, and the call then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
