/*
 * Holds the player's stats as public fields with one getter each, and grows gold and experience
 * through ChangeGold and ChangeExp. A negative amount takes gold or experience away, and neither
 * method checks for a lower bound. For example, gold 10 followed by ChangeGold(-15) leaves -5.
 */
using UnityEngine;

/// <summary>
/// The stats set on the player; gold and experience grow as they are picked up.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public int damage;
    public int currentHealth;
    public int abilityPower;
    public float attackSpeedMod;
    public int fragments;
    public int lifeSteal;
    public int thorns;
    public int gold;
    public int exp;
    public float movementSpeedMod;

    public int getDmg() { return damage; }
    public int getCurrentHealth() { return currentHealth; }
    public int GetAbilityPower() { return abilityPower; }
    public float getAttackSpeedMod() { return attackSpeedMod; }
    public int getFragments() { return fragments; }
    public int GetLifeSteal() { return lifeSteal; }
    public int GetThornstat() { return thorns; }
    public int GetGold() { return gold; }
    public int GetExp() { return exp; }
    public float getMovementSpeedMod() { return movementSpeedMod; }

    public void ChangeGold(int amount)
    {
        gold += amount;
    }

    public void ChangeExp(int amount)
    {
        exp += amount;
    }
}
