using UnityEngine;
using UnityEngine.SceneManagement;
using static Movements;
/// <summary>
/// This script allow the player to move from scene to scene by going on triggers without anything
/// Also change to the fight scenes
/// </summary>
public class SceneChanger : MonoBehaviour
{
    /*
     *Where specifier what scene will be loaded but generally are in Builder Settings, 
     * It also define is the spawns it player spawns when changing the scene. Each time I add a New Scene
     * I always specify the spawn that the player can teleport to, like spawn 1, spawn 2, spawn 3 etc, in
     * scene1 in card main scene so I can tp the player to scene1 if he has interact with the door in scene2 for eg 
     */
    public string sceneToGoTo;
    public int spawn; // Default is 0

    public Direction startingDirection = Direction.RIGHT;


    //Variables made to go back to the player's previous scene
    static string fightPreviousScene;
    private static Vector3 fightPreviousPos;
    private static Direction fightPreviousDirection;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The F key switches between the market and the fight
        if (Input.GetKeyDown(KeyCode.F))
        {
            // Both checks read the active scene, which LoadScene does not change until the next
            // frame, so one key press triggers only one switch.
            if (SceneManager.GetActiveScene().name == "Market")
            {
                Fight();
            }
            if (SceneManager.GetActiveScene().name == "Fight")
            {
                Market();
            }
        }
    }

    // Use this if you want a pop up when walking into a door, it factorises the effort
    public static void Market()
    {
        SceneManager.LoadScene("Market");
    }

    /// <summary>
    /// Method that will find the player in the current scene
    /// </summary>
    private static GameObject findPlayer()
    {
        Movements player = FindObjectOfType<Movements>();
        if (player != null)
        {
            return player.gameObject;
        }
        return null; 
    }
    

    // Use it when the player collides with a fighter NPC
    public static void Fight()
    {
        fightPreviousScene = SceneManager.GetActiveScene().name;
        // This throws if the current scene has no Movements object.
        fightPreviousPos = findPlayer().transform.position;
        fightPreviousDirection = GetCurrentDirection();
        SceneManager.LoadScene("Fight");
    }

    // After a passed fight, the player get back in the Main Scene
    public static void GetBackFromFight()
    {
        // LoadScene finishes on a later frame, so findPlayer here still sees the old scene. The
        // player placement only takes effect through the static values read in Movements.Start.
        SceneManager.LoadScene(fightPreviousScene);
        findPlayer();
        Movements.startingPos = fightPreviousPos;
        Movements.startingDirection = fightPreviousDirection;
    }

    public static void Cave() 
    {
        SceneManager.LoadScene("Cave");
    }

    // Teleportation base script when the player enter in a teleporter trigger 
    private void OnTriggerEnter2D(UnityEngine.Collider2D collision)
    {
        // Only the player's layer (6) goes through the door
        if (collision.gameObject.layer == 6)
        {
            SceneManager.LoadScene(sceneToGoTo);
            // This must match a GameObject name in the target scene, such as "Spawn 0" for the
            // default spawn.
            Movements.startingSpawn = "Spawn " + spawn.ToString();
            Movements.startingDirection = startingDirection;
        }

    }
}
