using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// The weapon kinds unlocked.
    /// </summary>
    public List<int> weaponUnlocked = new List<int>();
}
