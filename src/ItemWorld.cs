using UnityEngine;

/// <summary>
/// An item lying in the world.
/// </summary>
public class ItemWorld : MonoBehaviour
{
    public Item item;
}
