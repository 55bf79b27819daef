using System.Linq;
using UnityEngine;

/// <summary>
/// Puts items into the world and finds the ones lying there.
/// </summary>
public class ItemWorldManager : MonoBehaviour
{
    public static ItemWorldManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void SpawnItemWorld(Item item, Vector3 position)
    {
        GameObject itemWorld = new GameObject("ItemWorld");
        itemWorld.transform.position = position;
        itemWorld.AddComponent<ItemWorld>().item = item;
    }

    public Item[] GetAllItemsInWorld()
    {
        return FindObjectsOfType<ItemWorld>().Select(lying => lying.item).ToArray();
    }
}
