using UnityEngine;

/// <summary>
/// Holds the player and its chest, counts the shoot locks and puts items into the world.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject Player;
    public PlayerStats playerStats;
    public PersonalPlayerChest personalPlayerChest;

    public bool canShoot = true;
    private int shootLock;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Counts nested locks; shooting is allowed only while every lock is matched by an unlock.
    /// </summary>
    public void LockShoot(bool lockIt)
    {
        if (lockIt)
            shootLock++;
        else
        {
            shootLock--;
        }

        canShoot = shootLock <= 0;
    }

    public void SpawnItem(Item item, Vector3 position)
    {
        ItemWorldManager.Instance.SpawnItemWorld(item, position);
    }
}
