using System;
using UnityEngine;

/// <summary>
/// The fight result's buttons; its event holds the to-dos for the player's return from the fight.
/// </summary>
public class FightResultOperationScript2 : MonoBehaviour
{
    public static event Action FightBackToDoEvent;

    /// <summary>
    /// The back button: each to-do runs once and is then cleared, and the fight result closes.
    /// </summary>
    private void OnBack()
    {
        Action todo = FightBackToDoEvent;
        FightBackToDoEvent = null;
        if (todo != null)
        {
            todo();
        }
        Destroy(gameObject);
    }
}
