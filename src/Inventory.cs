/*
 * Keeps the player's stock as public ints. Each call raises probes or cships by one, or lowers
 * another count by the given amount. Nothing stops a count from going below zero.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    // The player's stock, set by the scene.
    public int bonds;
    public int metals;
    public int elec;
    public int organics;
    public int pop;
    public int probes;
    public int cships;

    public void addToProbes()
    {
        probes += 1;
    }

    public void addToCships()
    {
        cships += 1;
    }

    public void removeFromBonds(int amount)
    {
        bonds -= amount;
    }

    public void removeFromMetals(int amount)
    {
        metals -= amount;
    }

    public void removeFromElec(int amount)
    {
        elec -= amount;
    }

    public void removeFromOrganics(int amount)
    {
        organics -= amount;
    }

    public void removeFromPop(int amount)
    {
        pop -= amount;
    }
}
