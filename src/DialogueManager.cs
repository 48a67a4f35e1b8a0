using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueManager : MonoBehaviour
{
    public string dialogueName;
    public string[] dialogueLines;
    /// <summary>
    /// Keyed by scene name, not dialogue name: one flag per scene, shared by every manager in it,
    /// and static so it survives scene loads.
    /// </summary>
    public static Dictionary<string,bool> hasBeenDisplayed = new Dictionary<string,bool>();
    public string[] dialogueNames;
    public bool[] isItalic;
    // the dialogue will only be displayed once
    public bool shouldBeDisplayedOnlyOnce;
    // the dialogue will be displayed when SpawnOnThisPoint() is called
    public bool shouldBeDisplayedOnSpawn;
    // Start is called before the first frame update
    void Start()
    {
        // init dictionary entry 
        if (!hasBeenDisplayed.ContainsKey(SceneManager.GetActiveScene().name))
        {
            hasBeenDisplayed[SceneManager.GetActiveScene().name] = false;
        }
        // Runs only from Start, once, when this object is first enabled.
        if (shouldBeDisplayedOnSpawn)
        {
            if(!shouldBeDisplayedOnlyOnce || !hasBeenDisplayed[SceneManager.GetActiveScene().name])
            {
                DialogueDisplayer.DisplayDialogue(dialogueName);
                hasBeenDisplayed[SceneManager.GetActiveScene().name] = true;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
