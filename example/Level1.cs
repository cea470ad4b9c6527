/*
 * Runs the Level1 scene as a console game. Main hooks Application.quitting, Start registers Build
 * under the scene name and loads it, and each input line goes through Command. Command turns a
 * line into held input, a button press, a contact message or a click, then steps the engine by
 * whole 1/60 s frames. It returns the text that Show builds from objects found active by name.
 * Build creates and wires every object of the scene, so Show and the commands depend on the names
 * it gives them.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the Level1 scene: builds and wires its objects, turns typed commands
/// into frames and prints what the screen would show.
/// </summary>
public class Level1
{
    /// <summary>
    /// One frame's length in seconds; a wait is rounded to whole frames of this size, so "wait 0.5"
    /// gives Math.Round(0.5 / (1/60)) = 30 frames.
    /// </summary>
    const float Frame = 1f / 60;
    /// <summary>
    /// Set by the Application.quitting handler and checked before each read, so the loop ends after
    /// the command whose frames raised the quit.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Start();
        // The empty command steps one frame, which runs OnEnable and Start on the freshly built
        // objects, and prints the opening screen.
        Console.WriteLine(Command(""));
        // Ends on quit or when input runs out, since ReadLine gives null at end of stream.
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Command(line));
        }
    }

    public static void Start()
    {
        // The builder must be registered first: LoadScene looks it up by name in a dictionary, and
        // a missing key throws KeyNotFoundException.
        Engine.AddScene("Level1", Build);
        SceneManager.LoadScene("Level1");
    }

    /// <summary>
    /// Only objects active in the hierarchy count, so hidden panels, prefabs and removed objects
    /// all give null; Show and the tests use null to mean closed or gone. With duplicate names the
    /// first in scene order wins.
    /// </summary>
    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>Plays one command, as frames of 1/60 s, and returns what the screen shows after it.</summary>
    public static string Command(string line)
    {
        // At most two parts: the verb and the rest of the line kept whole, so an object name or
        // number follows the verb.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // An empty or blank line has no words and becomes the empty verb, which just steps a
        // frame.
        string verb = words.FirstOrDefault() ?? "";
        // The target is null when there is no second word or no active object of that name, and
        // the guarded cases below then fall to the error line.
        GameObject ball = Find("ball"), target = words.Length > 1 ? Find(words[1].Trim()) : null;
        int frames = 1;
        switch (verb)
        {
            case "": break;
            // Held input lasts one frame only, because Engine.Step clears the axes after each
            // frame.
            case "left": Engine.Hold("Horizontal", -1); break;
            case "right": Engine.Hold("Horizontal", 1); break;
            case "jump": Engine.Press("Jump"); break;
            // Invariant culture makes "0.5" parse on any machine; a wait with no number or an
            // unparsable one falls to the default error.
            case "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Rounding: "wait 0.05" gives 3 frames, "wait 0" gives 0, so the screen is shown
                // without any step, and a negative wait steps nothing.
                frames = (int)Math.Round(seconds / Frame);
                break;
            // The collision is delivered to both sides, each getting a Collision2D that names the
            // other, as a real contact would.
            case "hit" when target != null:
                ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target });
                target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
                break;
            case "enter" when target != null:
                // A target without a Collider2D is sent null.
                ball.SendMessage("OnTriggerEnter2D", target.GetComponent<Collider2D>());
                target.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
                break;
            // Only objects with a Button can be clicked; a button that is not interactable still
            // takes the command and its frame but runs no listener.
            case "click" when target?.GetComponent<Button>() is Button button:
                if (button.interactable) button.onClick.Invoke();
                break;
            default:
                // Returns before stepping, so an unknown line costs no time.
                return "no such command or object: " + line;
        }
        // The messages and clicks above run before the frames, so their effects show after at
        // least one step.
        for (int i = 0; i < frames; i++)
        {
            Engine.Step(Frame);
        }
        return Show();
    }

    static string Show()
    {
        // Requires gm, story and dot1 to dot32 to be active; Find gives null otherwise and the
        // GetComponent calls throw.
        GameManager gm = Find("gm").GetComponent<GameManager>();
        AdventureDisplay story = Find("story").GetComponent<AdventureDisplay>();
        // Lists only those of these panels that are active now.
        string open = string.Join(" ", new[] { "menu", "description", "gameover", "winner", "choiceA", "choiceB" }.Where(n => Find(n) != null));
        // Numbers, 1 to 32, of the path dots whose buttons are interactable.
        string dots = string.Join(" ", Enumerable.Range(1, 32).Where(i => Find("dot" + i).GetComponent<Button>().interactable));
        return $"lives {gm.livesTest.text}  score {gm.scoreText.text}  bricks {gm.numberOfBricks}  ball {(Find("ball").GetComponent<Ball>().inPlay ? "in play" : "on paddle")}"
            + $"  paddle x {Find("paddle").transform.position.x.ToString("0.00", CultureInfo.InvariantCulture)}  open: {open}"
            + $"  | {story.advName.text} (A: {story.choiceA.text}, B: {story.choiceB.text}) {story.deathMessage.text}  | dots: {dots}";
    }

    /// <summary>
    /// Each call makes a new GameObject holding the component, optionally under a parent.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Brick names continue from first: Layout("level", 1, 10, 20, 10, 20) makes brick1 to brick4
    /// worth 10, 20, 10, 20, all tagged "Brick".
    /// </summary>
    static Transform Layout(string name, int first, params int[] points)
    {
        Transform layout = new GameObject(name).transform;
        for (int i = 0; i < points.Length; i++)
        {
            Add<Brick>("brick" + (first + i), layout, "Brick").points = points[i];
        }
        return layout;
    }

    static void Listen(GameEvent gameEvent, GameObject holder, params Action[] response)
    {
        // The listener registers with the event only in OnEnable, at the next frame, so a raise
        // before that frame is missed.
        GameEventListener listener = holder.AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        foreach (Action call in response) listener.Response.AddListener(call);
    }

    static AdventureArray Node(string name, string description, string choiceA, string choiceB, Button dot, PlayerProgress pp)
    {
        AdventureArray node = ScriptableObject.CreateInstance<AdventureArray>();
        node.adventureName = name;
        node.adventureDescription = description;
        node.ChoiceA = choiceA;
        node.ChoiceB = choiceB;
        node.pathDot = ScriptableObject.CreateInstance<GameEvent>();
        // When this node's pathDot is raised, the dot becomes interactable and then SaveData runs,
        // in that order.
        Listen(node.pathDot, dot.gameObject, () => dot.interactable = true, pp.SaveData);
        return node;
    }

    static void Build()
    {
        GameManager gm = Add<GameManager>("gm");
        gm.lives = 3;
        gm.livesTest = Add<TextMesh>("lives");
        gm.scoreText = Add<TextMesh>("score");
        // The opening layout stays in the scene: brick1 to brick4.
        gm.RandomlyChosenLevel = Layout("level", 1, 10, 20, 10, 20);
        // layoutA holds brick5 and brick6, layoutB brick7 to brick9.
        gm.SpawnNewLevel = new[] { Layout("layoutA", 5, 30, 30), Layout("layoutB", 7, 10, 20, 30) };
        // These layouts become prefabs, out of the scene, so Find and tag lookups see only their
        // clones.
        foreach (Transform layout in gm.SpawnNewLevel) Engine.Prefab(layout.gameObject);

        GameObject menu = new GameObject("menu");
        DescriptionControl description = Add<DescriptionControl>("description");
        // The close button lives under the description panel and is hidden with it.
        Add<Button>("close", description.transform).onClick.AddListener(description.ActivateMenuButton);

        Paddle paddle = Add<Paddle>("paddle");
        paddle.startingPosition = new GameObject("start").transform;
        // Paddle and its start point both sit at (0, -4), the Vector2 turned into a Vector3 with z
        // 0.
        paddle.transform.position = paddle.startingPosition.position = new Vector2(0, -4);
        // The tests expect the paddle to stop at these x values, -2 and 2.
        paddle.leftScreenEdge = -2;
        paddle.rightScreenEdge = 2;
        paddle.gm = gm;
        paddle.DM = description;

        Ball ball = Add<Ball>("ball", null, "Ball");
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.gameObject.AddComponent<Collider2D>();
        // Two AudioSources on one object: GetComponent would return only the first, so each is
        // held in its own field.
        ball.audioHit = ball.gameObject.AddComponent<AudioSource>();
        ball.audioLaunch = ball.gameObject.AddComponent<AudioSource>();
        ball.background = Add<SpriteRenderer>("background");
        ball.destroyBrickAudio = new GameObject("brickSound").transform;
        ball.destroyBrickParticle = new GameObject("brickParticles").transform;
        // The sound and particle objects are removed from the scene as prefabs; only their
        // "(Clone)" copies appear.
        Engine.Prefab(ball.destroyBrickAudio.gameObject);
        Engine.Prefab(ball.destroyBrickParticle.gameObject);
        ball.paddle = paddle.transform;
        ball.gm = gm;
        ball.DM = description;
        ball.mainMenu = menu;
        description.ballScript = ball;
        // The ResetBounds tag and a Collider2D let "enter bottom" hand the ball a collider.
        Add<Bounds>("bottom", null, "ResetBounds").gameObject.AddComponent<Collider2D>();

        // Restart and quit are children of this panel, so they can be found and clicked only while
        // it is active.
        GameObject gameover = gm.gameOverPanel = new GameObject("gameover");
        Add<Button>("restart", gameover.transform).onClick.AddListener(gm.Restart);
        Button quitButton = Add<Button>("quit", gameover.transform);
        // The click calls quit on a CloseApplication component added to the button's own object.
        quitButton.onClick.AddListener(quitButton.gameObject.AddComponent<CloseApplication>().quit);
        gameover.SetActive(false);

        // The map comes before the story, so saved dots are loaded before the first node unlocks its own.
        PlayerProgress pp = Add<PlayerProgress>("map");
        Button[] dots = new Button[32];
        for (int i = 0; i < dots.Length; i++)
        {
            dots[i] = Add<Button>("dot" + (i + 1), pp.transform);
            // Fills the public fields _PD01 to _PD32 by name, "00" giving 1 as "01"; a missing
            // field makes GetField return null and SetValue throw.
            typeof(PlayerProgress).GetField("_PD" + (i + 1).ToString("00")).SetValue(pp, dots[i]);
        }

        // Nodes get dot1 to dot4 in this order.
        AdventureArray start = Node("Crossroads", "Two roads part in the wood.", "Forest", "Cave", dots[0], pp);
        AdventureArray forest = Node("Forest", "Birds sing above a narrow path.", "Castle", "Rest", dots[1], pp);
        AdventureArray cave = Node("Cave", "Something breathes in the dark.", "Back", "Deeper", dots[2], pp);
        AdventureArray castle = Node("Castle", "The gate opens for you.", "", "", dots[3], pp);
        // start leads to forest and cave, forest to castle, cave back to start; unset slots stay
        // null.
        start.SOA = forest;
        start.SOB = cave;
        forest.SOA = castle;
        cave.SOA = start;
        cave.deathNote = "A bear sleeps here: go no deeper.";
        castle.isWinner = true;
        GameEvent newPath = ScriptableObject.CreateInstance<GameEvent>();
        // All four nodes share one event; its listener on the paddle resets the paddle and the
        // ball's audio pitch, in that order.
        foreach (AdventureArray node in new[] { start, forest, cave, castle }) node.attachEvent = newPath;
        Listen(newPath, paddle.gameObject, paddle.resetPaddleToCenter, ball.ResetAudioPitch);

        GameObject winner = new GameObject("winner");
        AdventureDisplay story = Add<AdventureDisplay>("story");
        story.advArray = start;
        story.pp = pp;
        story.advName = Add<Text>("name", story.transform);
        story.advDescription = Add<Text>("text", story.transform);
        story.deathMessage = Add<Text>("death", story.transform);
        story.winnerDescription = Add<Text>("winnerText", winner.transform);
        story.winnerWinner.AddListener(() => winner.SetActive(true));
        // The winner panel starts hidden, with winnerText under it.
        winner.SetActive(false);

        // Named choiceA and choiceB so "enter" and Show can find them.
        EventTrigger2D[] choices = { Add<EventTrigger2D>("choiceA"), Add<EventTrigger2D>("choiceB") };
        Action<bool> showChoices = show => Array.ForEach(choices, c => c.gameObject.SetActive(show));
        story.choiceA = choices[0].gameObject.AddComponent<TextMesh>();
        story.choiceB = choices[1].gameObject.AddComponent<TextMesh>();
        // Listeners run in the order added, so the story's choice runs first, then the choices
        // hide, the ball stops, the old level goes, a new one comes and the description panel
        // opens.
        choices[0].hitTrigger.AddListener(story.ChoiceA);
        choices[1].hitTrigger.AddListener(story.ChoiceB);
        foreach (EventTrigger2D choice in choices)
        {
            choice.gameObject.AddComponent<Collider2D>();
            choice.hitTrigger.AddListener(() => showChoices(false));
            choice.hitTrigger.AddListener(ball.StopBallVelocity);
            choice.hitTrigger.AddListener(gm.DestroyOldLevel);
            choice.hitTrigger.AddListener(gm.CreateNewLevel);
            choice.hitTrigger.AddListener(() => description.gameObject.SetActive(true));
        }
        // Choices start hidden and reappear when all bricks are cleared.
        showChoices(false);
        gm.ClearedAllBricks.AddListener(() => showChoices(true));

        CheatButton cheat = Add<CheatButton>("cheat");
        Button cheatButton = cheat.gameObject.AddComponent<Button>();
        cheat.gm = gm;
        cheatButton.onClick.AddListener(cheat.pressButton);
        // A cheat that succeeds shows the choices; one that fails disables the cheat button.
        cheat.buttonSuccess.AddListener(() => showChoices(true));
        cheat.buttonfail.AddListener(() => cheatButton.interactable = false);
    }
}
