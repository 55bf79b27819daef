/*
 * xUnit tests for IndividualPlayerProgress, which samples the player's stats into currentProgress.
 * Stats are set directly and frames are advanced with Scene.Run. The record is then read after a
 * ten-second update, after a one-minute restart, and after a save followed by Restart.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : SceneTest
{
    private IndividualPlayerProgress.PlayerProgressStruct Record => IndividualPlayerProgress.Instance.currentProgress;

    /// <summary>Sets the sampled stats; the record's other stats are their sum, attack speed cut to whole.</summary>
    private void SetStats(int damage, int health, int others)
    {
        (stats.damage, stats.currentHealth, stats.abilityPower, stats.attackSpeedMod, stats.fragments, stats.lifeSteal, stats.thorns) =
            (damage, health, others - 4, 1.9f, 1, 1, 1);
    }

    [Fact]
    public void EveryTenSecondsTheRecordKeepsTheLargerOfOldAndNew()
    {
        // SetStats(8, 90, 15) gives otherStats 11 + 1 + 1 + 1 + 1 = 15. Lvl 40 and rarity 3 are
        // the highest among the bag, equipment, world and chest items.
        SetStats(8, 90, 15);
        stats.ChangeGold(4);
        stats.ChangeExp(6);
        inventory.AddItem(new Head(12, 0, 1));
        inventory.ListOfEquipment[2] = new Weapon(20, 0, 1, 2);
        ItemWorldManager.Instance.SpawnItemWorld(new ChestPlate(40, 0, 0), new Vector3(2, 2));
        GameManager.instance.personalPlayerChest.AddItem(new Head(30, 0, 3));
        // Nothing is recorded by frame 495, and by frame 505 the ten-second sample has been taken.
        Scene.Run(495);
        Assert.Equal(0, Record.Damage);

        Scene.Run(10);
        Assert.Equal((8, 90, 15, 4, 6, 40, 3), (Record.Damage, Record.Health, Record.otherStats, Record.Gold, Record.Exp, Record.Lvl, Record.rarity));
        // Each stat keeps the larger value: damage stays 8, while health 120 and others 20 replace
        // the old values.
        SetStats(3, 120, 20);
        Scene.Run(500);
        Assert.Equal((8, 120, 20), (Record.Damage, Record.Health, Record.otherStats));
    }

    [Fact]
    public void EveryMinuteTheRecordStartsAfreshFromANewSample()
    {
        SetStats(8, 90, 15);
        // A sample at 500 frames records damage 8, and the lower stats leave it untouched through
        // frame 2990. A fresh sample replaces it by frame 3005, one minute at 3000 frames.
        Scene.Run(600);
        SetStats(3, 50, 10);
        Scene.Run(2390);
        Assert.Equal(8, Record.Damage);
        Scene.Run(15);
        Assert.Equal((3, 50, 10), (Record.Damage, Record.Health, Record.otherStats));
    }

    [Fact]
    public void TheRecordSurvivesASaveAndTheNextStartAndResetZeroesIt()
    {
        IndividualPlayerProgress.Instance.currentProgress = new IndividualPlayerProgress.PlayerProgressStruct { Damage = 1, Health = 2, Exp = 3, Gold = 4, otherStats = 7, Lvl = 5 };
        SaveLoadManager.Instance.SaveGame();
        Restart();
        Assert.Equal((1, 2, 3, 4, 7, 5), (Record.Damage, Record.Health, Record.Exp, Record.Gold, Record.otherStats, Record.Lvl));

        // ResetThis returns the record to the default struct.
        IndividualPlayerProgress.Instance.ResetThis();
        Assert.Equal(new IndividualPlayerProgress.PlayerProgressStruct(), Record);
    }
}
