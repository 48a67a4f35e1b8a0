using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// This script is made to manage the settings of the game, like the language
/// </summary>
public class Settings : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice persists across scene loads but is lost when the game restarts.
    /// </summary>
    public static string language = "English";

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
