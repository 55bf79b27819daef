using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The collectables a loot bag can drop, filled in the scene.
/// </summary>
public class LootManager : MonoBehaviour
{
    public static LootManager instance;

    public List<Item> collectableItems = new List<Item>();

    private void Awake()
    {
        instance = this;
    }
}
