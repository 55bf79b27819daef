using UnityEngine;

/// <summary>
/// The dragged item's UI; knows which chest slot the item was dragged from.
/// </summary>
public class DragDrop : MonoBehaviour
{
    public int chestSlot;
}
