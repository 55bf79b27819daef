using UnityEngine;

public class CheckItemUtil : MonoBehaviour
{
    public static CheckItemUtil Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Takes the dragged item out of the chest slot it was dragged from.
    /// </summary>
    public void checkAndRemoveItem(DragDrop dragDrop)
    {
        GameManager.instance.personalPlayerChest.RemoveItemAtSlot(dragDrop.chestSlot);
    }
}
