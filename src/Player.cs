using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The game's player (Mushi) properties
/// </summary>
public class Player
{
    // Player's properties
    public static Dictionary<string, Player> players = new Dictionary<string, Player>();

    // Order of the players in the game
    public static List<string> playerOrder;

    public string playerName;
    public int attack;
    public int defense;
    public int hp;
    public int precision = 100; // Precision always at 100% in the end

    /// <summary>
    /// There is a value that will be divided the value of the damages, the more the higher the reduction of damages
    /// </summary>
    public void takeDamages(int damages)
    {
        // Integer division drops the remainder. For example, 10 damage against defense 6 removes 1
        // hp. A defense of 0 throws.
        this.hp -= damages / defense;
    }
}
