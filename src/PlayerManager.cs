using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This class is made to create all of the instances of players
/// Each instance have set values
/// </summary>
public class PlayerManager : MonoBehaviour
{
    void Awake()
    {
        Dictionary<string, Player> players = Player.players;
        // The dictionary is static and survives scene loads, so reloading a scene with this
        // manager keeps the existing hp values.
        if (players.Count == 0) // So the players are not duplicated
        {
            // Creation of the instances
            Player mushi = new Player();
            // Define the player with all his proprieties
            mushi.playerName = "Mushi";
            mushi.hp = 100;
            mushi.attack = 4;
            // With these stats, Mushi loses damage/6 hp per hit and Kabuto loses damage/4.
            mushi.defense = 6;
            players["Mushi"] = mushi;

            Player kabuto = new Player();
            // Define the player with all his proprieties
            kabuto.hp = 100;
            kabuto.attack = 6;
            kabuto.defense = 4;
            kabuto.playerName = "Kabuto";
            players["Kabuto"] = kabuto;

            Player.playerOrder = new List<string>() { "Mushi", "Kabuto" };
        }
    }
}
