using UnityEngine;

/// <summary>
/// Sits on the player and keeps its rupees, keys and bombs (a negative add spends) and the spells it
/// owns. The spell added last is the current one; with only one spell owned, that one is current.
/// </summary>
public class Inventory : MonoBehaviour
{
    public int rupees;
    public int keys;
    public int bombs;
    public bool hasIceSpell;
    public bool hasWindSpell;
    private bool iceSpellCurrent;

    public int GetRupees()
    {
        return rupees;
    }

    public void AddRupees(int amount)
    {
        rupees += amount;
    }

    public int GetKeys()
    {
        return keys;
    }

    public void AddKey(int amount)
    {
        keys += amount;
    }

    public int GetBombs()
    {
        return bombs;
    }

    public void AddBombs(int amount)
    {
        bombs += amount;
    }

    public void AddIceSpell()
    {
        hasIceSpell = true;
        iceSpellCurrent = true;
    }

    public void AddWindSpell()
    {
        hasWindSpell = true;
        iceSpellCurrent = false;
    }

    public bool isIceSpell()
    {
        return hasIceSpell && (iceSpellCurrent || !hasWindSpell);
    }

    public bool isWindSpell()
    {
        return hasWindSpell && !isIceSpell();
    }
}
