/*
 * Keeps a record of the highest player stats, gold, experience, item level and item rarity seen in
 * the game, so that the record can be saved and restored. Awake publishes the singleton and zeroes
 * the record, and Start looks up the player's stats and inventory. Update then samples on two
 * timers. The short timer merges fresh readings into the record, and the long one wipes the record
 * and measures again, so a peak lasts only one window. LoadData and SaveData move the seven fields
 * through a fixed seven-slot array.
 */
using UnityEngine;

public class IndividualPlayerProgress : MonoBehaviour, IResetable, ILoadSave
{
    private PlayerStats _playerStats;
    private PlayerInventory _playerInventory;

    [SerializeField] private int checkingProgressSecs = 10;
    [SerializeField] private int gettingNewOverallProgressMins = 1;

    public PlayerProgressStruct currentProgress;

    private float lastCheck;
    private float lastNewProgress;

    /// <summary>
    /// Each field holds the largest value seen since the last reset.
    /// </summary>
    public struct PlayerProgressStruct
    {
        public int Damage, Health, otherStats, Gold, Lvl, Exp,
            rarity;

        /// <summary>
        /// The arguments put rarity before Exp, and CheckProgress passes them in that order. Each
        /// field keeps the larger value: old Gold 120 and new Gold 80 gives 120, while old Lvl 3
        /// and new Lvl 5 gives 5.
        /// </summary>
        public PlayerProgressStruct(PlayerProgressStruct oldStruct, int Damage, int Health, int otherStats, int Gold, int Lvl, int rarity, int Exp)
        {
            this.Damage = CheckStat(oldStruct.Damage, Damage);
            this.Health = CheckStat(oldStruct.Health, Health);
            this.otherStats = CheckStat(oldStruct.otherStats, otherStats);
            this.Gold = CheckStat(oldStruct.Gold, Gold);
            this.Lvl = CheckStat(oldStruct.Lvl, Lvl);
            this.rarity = CheckStat(oldStruct.rarity, rarity);
            this.Exp = CheckStat(oldStruct.Exp, Exp);
        }

        /// <summary>
        /// Zeroes six fields on this copy and returns it; Exp is not touched. Awake and ResetThis
        /// call it on a freshly constructed struct, so every field is already zero there.
        /// </summary>
        internal PlayerProgressStruct startingStruct
        {
            get
            {
                Damage = 0;
                Health = 0;
                otherStats = 0;
                Gold = 0;
                Lvl = 0;
                rarity = 0;
                return this;
            }
        }
    }

    /// <summary>
    /// Returns the larger of the two values, and keeps oldstat when they are equal.
    /// </summary>
    private static int CheckStat(int oldstat, int stat)
    {
        if (oldstat < stat)
        {
            return stat;
        }

        return oldstat;
    }

    private void Awake()
    {
        Instance = this;
        lastCheck = Time.time;
        lastNewProgress = Time.time;
        currentProgress = new PlayerProgressStruct().startingStruct;
    }

    public static IndividualPlayerProgress Instance { get; private set; }

    private void Start()
    {
        _playerStats = GameManager.instance.playerStats;
        _playerInventory = _playerStats.GetComponent<PlayerInventory>();
    }

    private void Update()
    {
        // With the default of 10, a merge runs on the first frame that comes more than ten seconds
        // after the last merge.
        if (Time.time - lastCheck > checkingProgressSecs)
        {
            CheckProgress();
            lastCheck = Time.time;
        }

        // The default of 1 minute gives a 60-second window. ResetProgress measures again at once,
        // so the record does not stay at zero until the next short check.
        if (Time.time - lastNewProgress > gettingNewOverallProgressMins * 60)
        {
            ResetProgress();
            lastNewProgress = Time.time;
        }
    }

    private void ResetProgress()
    {
        currentProgress = new PlayerProgressStruct();
        CheckProgress();
    }

    private void CheckProgress()
    {
        // Lvl and rarity start at 0. They become the maxima over every non-null item in the bag,
        // the equipment slots, the items lying in the world and the personal chest.
        int Lvl = 0;
        int rarity = 0;

        int Damage = _playerStats.getDmg();
        int Health = _playerStats.getCurrentHealth();
        int otherStats = _playerStats.GetAbilityPower();
        // The attack speed modifier is truncated toward zero before it is added, so a value of 0.8
        // adds nothing.
        otherStats += (int)_playerStats.getAttackSpeedMod();
        otherStats += _playerStats.getFragments();
        otherStats += _playerStats.GetLifeSteal();
        otherStats += _playerStats.GetThornstat();
        int Gold = _playerStats.GetGold();
        int Exp = _playerStats.GetExp();

        foreach (Item item in _playerInventory.ListOfItems)
        {
            if (item != null)
            {
                Lvl = CheckStat(Lvl, item.getLvL());
                rarity = CheckStat(rarity, item.Rarity);
            }
        }

        foreach (Item item in _playerInventory.ListOfEquipment)
        {
            if (item != null)
            {
                Lvl = CheckStat(Lvl, item.getLvL());
                rarity = CheckStat(rarity, item.Rarity);
            }
        }

        foreach (Item item in ItemWorldManager.Instance.GetAllItemsInWorld())
        {
            if (item != null)
            {
                Lvl = CheckStat(Lvl, item.getLvL());
                rarity = CheckStat(rarity, item.Rarity);
            }
        }

        foreach (Item item in GameManager.instance.personalPlayerChest.ItemsInChest)
        {
            if (item != null)
            {
                Lvl = CheckStat(Lvl, item.getLvL());
                rarity = CheckStat(rarity, item.Rarity);
            }
        }

        // Merging through the constructor means that a lower current reading, such as Health after
        // taking damage, cannot lower the stored value before the next reset.
        currentProgress = new PlayerProgressStruct(currentProgress, Damage, Health, otherStats, Gold, Lvl, rarity, Exp);
    }

    public void ResetThis()
    {
        currentProgress = new PlayerProgressStruct().startingStruct;
    }

    public void StandartStats()
    {
    }

    public void LoadData(DataToLoadSave data)
    {
        // Slot order here must match SaveData.
        currentProgress.Damage = data.PIPArray[0];
        currentProgress.Health = data.PIPArray[1];
        currentProgress.Exp = data.PIPArray[2];
        currentProgress.Gold = data.PIPArray[3];
        currentProgress.otherStats = data.PIPArray[4];
        currentProgress.Lvl = data.PIPArray[5];
        currentProgress.rarity = data.PIPArray[6];
    }

    public void SaveData(ref DataToLoadSave data)
    {
        // The slot order is Damage, Health, Exp, Gold, otherStats, Lvl, rarity, which differs from
        // the field order in the struct.
        data.PIPArray[0] = currentProgress.Damage;
        data.PIPArray[1] = currentProgress.Health;
        data.PIPArray[2] = currentProgress.Exp;
        data.PIPArray[3] = currentProgress.Gold;
        data.PIPArray[4] = currentProgress.otherStats;
        data.PIPArray[5] = currentProgress.Lvl;
        data.PIPArray[6] = currentProgress.rarity;
    }
}
