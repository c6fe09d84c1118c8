/*
 * Starts the tutorial level without the intro animation and gives the player the Slash skill and
 * five potions.
 */
using UnityEngine;

public class StarterTutorialLevel : StarterGame
{
    public GameObject levelStarter;
    protected override void Awake()
    {
        base.Awake();
        levelStarter.SetActiveRecursively(false);
        
        // Giving tutorial player basic stuff.
        PlayerStats.skillBasicName = "Slash";
        MobileStats.potions = 5;
    }
}
