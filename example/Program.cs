using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game and does Unity's part: lays out the objects that each scene holds, makes each
/// line read from standard input a validate press followed by about a second of frames, and prints
/// what the screen shows whenever it changes. The argument French or English sets the language.
/// It ends when the cave's dialogue closes, or at the end of input.
/// </summary>
public class Program
{
    static string screen = "";
    static bool hasDialogueOpened = false;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            Settings.language = args[0];
        }
        SceneManager.sceneLoaded += LayOut;
        SceneManager.LoadScene("Introduction");
        Engine.Frame();
        while (System.Console.ReadLine() != null)
        {
            Input.Press(Controls.validate);
            for (int i = 0; i < 50; i++)
            {
                Engine.Frame();
                Input.Release(Controls.validate);
                ShowScreen();
                hasDialogueOpened |= DialogueDisplayer.isDisplaying;
                if (hasDialogueOpened && !DialogueDisplayer.isDisplaying)
                {
                    return;
                }
            }
        }
    }

    // The open page's text, or the dialogue's line with its speaker
    static void ShowScreen()
    {
        Text text = Object.FindObjectOfType<Text>();
        GameObject face = GameObject.Find("Face");
        string shown = text == null ? "" : text.text;
        if (face != null)
        {
            shown = face.GetComponent<Image>().sprite?.name + ": " + shown;
        }
        if (shown != screen && shown != "")
        {
            System.Console.WriteLine(shown + "\n");
        }
        screen = shown;
    }

    // The objects that each scene holds
    public static void LayOut(Scene scene)
    {
        System.Console.WriteLine("[" + scene.name + "]\n");
        if (scene.name == "Introduction")
        {
            GameObject bookTurningPage = new GameObject("bookTurningPage");
            bookTurningPage.AddComponent<SpriteRenderer>();
            bookTurningPage.AddComponent<Animator>().states["book turn page"] =
                Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("Sprites/Introduction/pageTurn_" + i)).ToArray();
            Introduction introduction = new GameObject("bookCover").AddComponent<Introduction>();
            introduction.bookTurningPage = bookTurningPage;
            introduction.bookOpen = new GameObject("bookOpen");
            introduction.bookBackCover = new GameObject("bookBackCover");
            introduction.bookPages = Enumerable.Range(1, 5).Select(i =>
            {
                GameObject page = new GameObject("page " + i);
                GameObject text = new GameObject("Text");
                text.transform.parent = page.transform;
                text.AddComponent<Text>();
                return page;
            }).ToArray();
        }
        else if (scene.name == "Cave")
        {
            new GameObject("DialogueDisplayer").AddComponent<DialogueDisplayer>();
            DialogueManager dialogueManager = new GameObject("DialogueManager").AddComponent<DialogueManager>();
            dialogueManager.dialogueName = "First Cave";
            dialogueManager.shouldBeDisplayedOnSpawn = true;
            dialogueManager.shouldBeDisplayedOnlyOnce = true;
            LayOutPlayer(0, 0);
        }
    }

    // The player as a scene holds him, on the player's layer
    public static Movements LayOutPlayer(float x, float y)
    {
        GameObject player = new GameObject("Player");
        player.layer = 6;
        player.transform.position = new Vector3(x, y, 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>().size = new Vector2(0.32f, 0.64f);
        return player.AddComponent<Movements>();
    }
}
