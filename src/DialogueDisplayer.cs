/*
 * Shows a dialogue one line at a time on a canvas it loads itself. DisplayDialogue is static so
 * any script can call it; it fills the shared queue through Dialogues.GetDialogue, sets
 * isDisplaying and freezes Movements. While displaying, Update does one of three things each
 * frame: it waits for the validate key, dequeues and shows the next line, or ends the dialogue
 * once the queue is empty. Start finds the text box, text and face objects and keeps them in
 * static fields, so Start must have run before a displaying Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class DialogueDisplayer : MonoBehaviour
{
    public static bool isDisplaying = false;
    /// <summary>
    /// GetDialogue replaces this through ref, so any lines left from an earlier dialogue are
    /// dropped when a new one starts.
    /// </summary>
    private static Queue<Dialogues.DialogueLine> displayQueue = new Queue<Dialogues.DialogueLine>();
    // sprites
    static Sprite MushiTextBox;
    static Sprite KabutoTextBox;
    static Sprite NeutralTextBox;


    static GameObject TextBox;
    static GameObject Text;
    static GameObject Face;

    /// <summary>
    /// Trace for a two-line dialogue: it starts true, so the first Update shows line one and sets
    /// it false. A validate press sets it true, and the next frame shows line two. After another
    /// press the queue is empty, so the next frame ends the dialogue.
    /// </summary>
    private bool canChangeDialogue = true;

    // Start is called before the first frame update
    void Start()
    {
        MushiTextBox = Resources.Load<Sprite>("Sprites/Dialogues/MushiTextBox");
        KabutoTextBox = Resources.Load<Sprite>("Sprites/Dialogues/KabutoTextBox");
        NeutralTextBox = Resources.Load<Sprite>("Sprites/Dialogues/NeutralTextBox");
        // Instantiated once per DialogueDisplayer; with several of them, the last Start to run
        // overwrites the shared static objects.
        GameObject UIPrefab = Instantiate(Resources.Load<GameObject>("Prefabs/UI/DialogueCanvas"),new Vector3(0,0,0), Quaternion.identity);
        TextBox = UIPrefab.transform.Find("TextBox").gameObject;
        Text =  UIPrefab.transform.Find("Text").gameObject;
        Face = UIPrefab.transform.Find("Face").gameObject;
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // stop if no dialogue is displayed
        if(!isDisplaying)
        {
            return;
        }
        // enable sprites
        TextBox.SetActive(true);
        Text.SetActive(true);
        Face.SetActive(true);
        // check if it is time for next dialogue
        if (!canChangeDialogue) 
        {
            CheckIfNextDialogueShouldBeDisplayed();
        }
        // end of all dialogues
        else if (displayQueue.Count == 0)
        {
            EndOfDialogue();
        } 
        // display next line
        else
        {
            DisplayNextDialogueLine();
        }
       
    }

    public static void DisplayDialogue(string dialogueName)
    {
        Dialogues.GetDialogue(dialogueName,ref displayQueue);
        isDisplaying = true;
        // block player controls since he is talking
        Movements.canMove = false;
    }

    void EndOfDialogue()
    {
        // Back to true, so the next dialogue opens on its first line.
        canChangeDialogue = true;
        isDisplaying = false;
        TextBox.SetActive(false);
        Text.SetActive(false);
        Face.SetActive(false);
        Movements.canMove = true;
    }

    void DisplayNextDialogueLine()
    {
        Dialogues.DialogueLine dialogueLine = displayQueue.Dequeue();
        TextBox.GetComponent<Image>().sprite = GetTextBoxSprite(dialogueLine.name);
        Text.GetComponent<Text>().text = Translate.translate(dialogueLine.text);
        Face.GetComponent<Image>().sprite = GetFace(dialogueLine.name);
        setFontStyle(Text.GetComponent<Text>(),dialogueLine.isItalic);
        // wait player input to reader
        canChangeDialogue = false;
    }

    private void setFontStyle(Text text, bool isItalic)
    {
        if (isItalic ==  true)
        {
            text.fontStyle = FontStyle.Italic;
            // Italic lines use a dark gray of 0.12 per channel; normal lines use pure black.
            text.color = new Color(0.12f,0.12f,0.12f);
        }

        else
        {
            text.fontStyle = FontStyle.Normal;
            text.color = new Color(0,0,0);
        }
    }

    Sprite GetTextBoxSprite(string name)
    {
        if(name == "Mushi")
        {
            return MushiTextBox;
        }
        else if(name == "Kabuto")
        {
            return KabutoTextBox;
        }
        return NeutralTextBox;
    }

    Sprite GetFace(string name)
    {
        return Resources.Load<Sprite>("Sprites/Dialogues/Faces/" + name);
    }

    void CheckIfNextDialogueShouldBeDisplayed()
    {
        if (Input.GetKeyDown(Controls.validate))
        {
            canChangeDialogue = true;
        }
    }
}
