/*
 * Drives the game's behaviours through this engine's frames. Each test starts from the statics
 * reset in the constructor, loads a scene with Load, lays out its objects (by Program.LayOut or by
 * hand), then holds keys with Hold and runs frames before asserting on components and statics. A
 * scene load takes effect only in the next frame, which also clears every object. So a scene's
 * objects are made after Load's frame, and they need one more frame before their Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The game and the engine keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, laying out each scene as the game's start does and
/// running the stand-in's frames, then the faults that these rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so these statics are reset before each one; scene
    /// objects need no reset, as Load's frame clears them.
    /// </summary>
    public GameTests()
    {
        // the game's statics as a new start has them
        Movements.canMove = true;
        DialogueDisplayer.isDisplaying = false;
        DialogueManager.hasBeenDisplayed.Clear();
        Settings.language = "English";
    }

    /// <summary>
    /// LoadScene only records the name; the frame below loads it, clearing the objects and the
    /// trigger contacts, so objects made afterwards join the new scene.
    /// </summary>
    static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
    }

    /// <summary>
    /// Press marks the key down only if it was not already held, and each frame clears the down set
    /// at its end: Hold(key, 2) gives one frame where GetKeyDown is true and two where GetKey is.
    /// </summary>
    static void Hold(KeyCode key, int frames)
    {
        Input.Press(key);
        Engine.Frame(frames);
        Input.Release(key);
    }

    /// <summary>
    /// A box with no Rigidbody2D: OverlapCircle can find it by its layer bit, and as a trigger it
    /// also gets enter and exit messages from bodies overlapping it. Its size stays 1 by 1 unless
    /// the caller sets it.
    /// </summary>
    static Collider2D Box(string name, int layer, float x, float y, bool isTrigger)
    {
        GameObject box = new GameObject(name);
        box.layer = layer;
        box.transform.position = new Vector3(x, y, 0);
        Collider2D collider = box.AddComponent<Collider2D>();
        collider.isTrigger = isTrigger;
        return collider;
    }

    [Fact]
    public void StorybookShowsFivePagesInOrderThenLoadsTheCave()
    {
        string[] pages = {
            "Mushi! Mushi!",
            "I woke up.",
            "The dissonant water of the cascade sounded like tinnitus in my ears.\n\nI squinted, blinded by the lantern Kabuto was shining in my face.",
            "I pushed it away with a rather aggressive sweep of my arm.",
            "The glass shattered against the floor and the flame went out.\n\nI looked around."
        };
        Load("Introduction");
        // Nothing handles sceneLoaded in these tests, so the scene is laid out by hand after Load,
        // and the next frame runs the new behaviours' Start.
        Program.LayOut(SceneManager.GetActiveScene());
        Engine.Frame();
        Hold(Controls.validate, 2);
        Assert.Equal(pages[0], Object.FindObjectOfType<Text>().text);
        for (int page = 1; page < pages.Length; page++)
        {
            // These five frames plus the 45 below make 50, one second at 0.02 s a frame, the same
            // span each input line gets in Program.Main.
            Hold(Controls.validate, 5);
            // a press during the page turn is ignored
            Hold(Controls.validate, 45);
            Assert.Equal(pages[page], Object.FindObjectOfType<Text>().text);
        }
        // After the last page a press leaves no active Text; the next two-frame hold gives a load
        // called in its first frame the second frame to take effect.
        Hold(Controls.validate, 2);
        Assert.Null(Object.FindObjectOfType<Text>());
        Hold(Controls.validate, 2);
        Assert.Equal("Cave", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CaveDialogueShowsALineAPressBlockingMovementOncePerScene()
    {
        Load("Cave");
        Program.LayOut(SceneManager.GetActiveScene());
        Engine.Frame();
        Text text = GameObject.Find("Text").GetComponent<Text>();
        Assert.Equal("I'm right at home in my underground cave, which was also home to many insects along its watercourse", text.text);
        Assert.Equal("MushiTextBox", GameObject.Find("TextBox").GetComponent<Image>().sprite.name);
        Assert.Equal("Mushi", GameObject.Find("Face").GetComponent<Image>().sprite.name);
        Assert.Equal(FontStyle.Italic, text.fontStyle);
        // Four presses, one for each dialogue line from the second to the fifth, reach Kabuto's
        // line.
        for (int line = 2; line <= 5; line++)
        {
            Hold(Controls.validate, 2);
        }
        Assert.Equal("I'm sorry Mushi... I didn't mean to worry you.", text.text);
        Assert.Equal("KabutoTextBox", GameObject.Find("TextBox").GetComponent<Image>().sprite.name);
        Assert.Equal("Kabuto", GameObject.Find("Face").GetComponent<Image>().sprite.name);
        Assert.Equal((FontStyle.Normal, new Color(0, 0, 0)), (text.fontStyle, text.color));
        while (DialogueDisplayer.isDisplaying)
        {
            Assert.False(Movements.canMove);
            Hold(Controls.validate, 2);
        }
        Assert.True(Movements.canMove);
        Assert.Null(GameObject.Find("TextBox"));

        // DialogueManager.hasBeenDisplayed is not cleared between these two loads, and the
        // dialogue must stay closed the second time.
        Load("Cave");
        Program.LayOut(SceneManager.GetActiveScene());
        Engine.Frame();
        Assert.False(DialogueDisplayer.isDisplaying);
        Assert.Null(GameObject.Find("Text"));
    }

    [Fact]
    public void NextDialogueInTheSameSceneOpensOnItsFirstLine()
    {
        Load("Cave");
        Program.LayOut(SceneManager.GetActiveScene());
        Engine.Frame();
        while (DialogueDisplayer.isDisplaying)
        {
            Hold(Controls.validate, 2);
        }
        DialogueDisplayer.DisplayDialogue("First Cave");
        Engine.Frame();
        Assert.Equal("I'm right at home in my underground cave, which was also home to many insects along its watercourse", GameObject.Find("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void TranslateShowsFrenchOrTheEnglishOfAnExactKey()
    {
        Settings.language = "French";
        // With French the key comes back as it is; with English only the exact key maps, so a key
        // differing by one capital letter comes back unchanged.
        Assert.Equal("Je revins à moi.", Translate.translate("Je revins à moi."));
        Settings.language = "English";
        Assert.Equal("I woke up.", Translate.translate("Je revins à moi."));
        Assert.Equal("je revins à moi.", Translate.translate("je revins à moi."));
    }

    [Fact]
    public void FightDialogueGivesTheCharactersEndLine()
    {
        Assert.Equal(new[] { "You broke all the glasses..." }, Dialogues.GetFightDialogue("glass blower", "End Fight"));
        Assert.Equal(new[] { "My vegetables..." }, Dialogues.GetFightDialogue("vegetable seller", "End Fight"));
    }

    [Fact]
    public void WalksJumpsFromPlatformsOnlyAndStaysStillWhenBlocked()
    {
        Load("Market");
        Movements player = Program.LayOutPlayer(0, 0);
        // The ground on layer 7 spans y -0.5 to -0.3, and the player's 0.32 by 0.64 box at the
        // origin reaches down to -0.32, so the two overlap by 0.02.
        Box("Ground", 7, 0, -0.4f, false).size = new Vector2(10, 0.2f);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        Hold(Controls.left, 1);
        Assert.Equal((-2f, true, true), (body.velocity.x, player.GetComponent<SpriteRenderer>().flipX, animator.GetBool("isWalking")));
        Hold(Controls.right, 1);
        Assert.Equal((2f, false), (body.velocity.x, player.GetComponent<SpriteRenderer>().flipX));
        Engine.Frame();
        Assert.Equal((Vector2.zero, false), (body.velocity, animator.GetBool("isWalking")));
        Hold(Controls.jump, 1);
        Assert.Equal(4f, body.velocity.y);
        Engine.Frame();
        Assert.True(animator.GetBool("isJumping"));
        // No gravity acts in this engine, so zeroing the velocity leaves the body at whatever
        // height the frames since the jump took it; the press that follows must give no vertical
        // speed.
        body.velocity = Vector2.zero;
        Hold(Controls.jump, 1);
        Assert.Equal(0f, body.velocity.y);

        Movements.canMove = false;
        Hold(Controls.left, 1);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void ClimbsAScaleWithoutGravityAndGetsGravityBackOnLeaving()
    {
        Load("Market");
        Movements player = Program.LayOutPlayer(0, 0);
        Collider2D scale = Box("Scale", 0, 0, 0, true);
        scale.gameObject.AddComponent<Scale>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // At the origin, |0 − 0| − (1 + 0.32)/2 is below zero, so this frame's physics step counts
        // the overlap and sends OnTriggerEnter2D before up is pressed.
        Engine.Frame();
        Hold(Controls.up, 1);
        Assert.Equal((0f, true), (body.gravityScale, player.GetComponent<Animator>().GetBool("isClimbing")));
        Hold(Controls.up, 2);
        Assert.Equal(0.06f, player.transform.position.y, 0.0001f);
        // At x = 5 the player's centre lies 5 − 0.66 = 4.34 outside the box, so the next physics
        // step sends OnTriggerExit2D.
        scale.transform.position = new Vector3(5, 0, 0);
        Engine.Frame(2);
        Assert.Equal((1f, false), (body.gravityScale, player.GetComponent<Animator>().GetBool("isClimbing")));
    }

    [Fact]
    public void TopDownWalksUpAndDownWithoutGravity()
    {
        Load("Market");
        Movements player = Program.LayOutPlayer(0, 0);
        player.isTopDownView = true;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        Hold(Controls.up, 1);
        Assert.Equal((0f, 2f, true, false), (body.gravityScale, body.velocity.y, animator.GetBool("isBack"), animator.GetBool("isFront")));
        Hold(Controls.down, 1);
        Assert.Equal((-2f, false, true), (body.velocity.y, animator.GetBool("isBack"), animator.GetBool("isFront")));
    }

    [Fact]
    public void DoorTakesOnlyThePlayerToItsSpawnFacingItsDirection()
    {
        Load("Cave");
        // The crate is a body on the door's spot, so the two frames below send the door an enter
        // message from it, which must leave the scene unchanged.
        SceneChanger door = Box("Door", 0, 3, 0, true).gameObject.AddComponent<SceneChanger>();
        door.sceneToGoTo = "Market";
        door.spawn = 2;
        door.startingDirection = Movements.Direction.LEFT;
        Box("Crate", 0, 3, 0, false).gameObject.AddComponent<Rigidbody2D>();
        Engine.Frame(2);
        Assert.Equal("Cave", SceneManager.GetActiveScene().name);
        Program.LayOutPlayer(1.5f, 0);
        // At the walking speed of 2 the player's box meets the door's once x ≥ 3 − (1 + 0.32)/2 =
        // 2.34, 0.84 from the start, about 21 frames; 25 leave room for the load.
        Hold(Controls.right, 25);
        Assert.Equal("Market", SceneManager.GetActiveScene().name);
        new GameObject("Spawn 2").transform.position = new Vector3(5, 1, 0);
        Movements player = Program.LayOutPlayer(0, 0);
        Engine.Frame();
        Assert.Equal((new Vector3(5, 1, 0), true), (player.transform.position, player.GetComponent<SpriteRenderer>().flipX));
        Assert.Equal(Movements.Direction.LEFT, Movements.GetCurrentDirection());
    }

    [Fact]
    public void FightRoundTripComesBackWhereThePlayerWasFacingLeft()
    {
        Load("Market");
        Program.LayOutPlayer(2, 0);
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        Engine.Frame();
        Movements.setDirection(Movements.Direction.RIGHT);
        Hold(Controls.left, 1);
        Hold(KeyCode.F, 1);
        // Read before the next frame, which loads the Fight scene and clears every object, the
        // player with it.
        Vector3 position = Object.FindObjectOfType<Movements>().transform.position;
        Engine.Frame();
        Assert.Equal("Fight", SceneManager.GetActiveScene().name);
        new GameObject("SceneChanger").AddComponent<SceneChanger>();
        Hold(KeyCode.F, 2);
        Assert.Equal("Market", SceneManager.GetActiveScene().name);
        SceneChanger.GetBackFromFight();
        Engine.Frame();
        Movements player = Program.LayOutPlayer(0, 0);
        Engine.Frame();
        Assert.Equal((position, true), (player.transform.position, player.GetComponent<SpriteRenderer>().flipX));
    }

    [Fact]
    public void ShrubGoesBehindWhenThePlayerIsBelowItsBound()
    {
        Load("Market");
        GameObject player = new GameObject("Player");
        ForegroundManager shrub = new GameObject("Shrub").AddComponent<ForegroundManager>();
        shrub.playerTransform = player.transform;
        shrub.yForeGroundLowerBound = 1;
        Engine.Frame();
        // With the player at y 0, below the bound of 1, the shrub sits at z 1; at y 2 it goes to z
        // -1.
        Assert.Equal(1, shrub.transform.position.z);
        player.transform.position = new Vector3(0, 2, 0);
        Engine.Frame();
        Assert.Equal(-1, shrub.transform.position.z);
    }

    [Fact]
    public void LightningFlashesTwiceAtEachListedSecondOfTheMusic()
    {
        Load("Market");
        GameObject lightning = new GameObject("Lightning");
        lightning.SetActive(false);
        GameObject music = new GameObject("AudioManager");
        music.SetActive(false);
        // The music object is inactive, so Engine.Awaken skips this Awake until SetActive(true)
        // below, by which time the sounds are set and each gets its AudioSource.
        AudioManager audioManager = music.AddComponent<AudioManager>();
        audioManager.sounds = new[] { new Sound { name = "Simple Heights", clip = new AudioClip(), volume = 1, pitch = 1 } };
        music.SetActive(true);
        SImpleHeights heights = new GameObject("SImpleHeights").AddComponent<SImpleHeights>();
        heights.lightning = lightning;
        heights.audioManager = audioManager;
        foreach (float second in new[] { 7f, 9f })
        {
            while (!lightning.activeSelf)
            {
                Engine.Frame();
            }
            Assert.InRange(audioManager.GetTimer("Simple Heights"), second, second + 0.1f);
            // From the frame the lightning shows, checks 3, 8, 13 and 18 frames later (0.06, 0.16,
            // 0.26 and 0.36 s) find it on, off, on, off: two flashes.
            Engine.Frame(3);
            Assert.True(lightning.activeSelf);
            Engine.Frame(5);
            Assert.False(lightning.activeSelf);
            Engine.Frame(5);
            Assert.True(lightning.activeSelf);
            Engine.Frame(5);
            Assert.False(lightning.activeSelf);
        }
    }

    [Fact]
    public void FightersAreCreatedOnceAndDamageIsDividedByDefense()
    {
        // Player.players is a static the constructor leaves alone, so it is emptied here before
        // the first PlayerManager fills it.
        Player.players.Clear();
        new GameObject("PlayerManager").AddComponent<PlayerManager>();
        Player mushi = Player.players["Mushi"];
        new GameObject("PlayerManager").AddComponent<PlayerManager>();
        Assert.Same(mushi, Player.players["Mushi"]);
        Assert.Equal(new[] { "Mushi", "Kabuto" }, Player.playerOrder);
        mushi.takeDamages(13);
        Player.players["Kabuto"].takeDamages(13);
        Assert.Equal((98, 97), (mushi.hp, Player.players["Kabuto"].hp));
    }
}
