/*
 * Plays the Level1 scene through Level1.Start, Command and Find, then checks lives, score, brick
 * count, paddle, ball, panels and story. Each test begins from a fresh build with its own
 * temporary PlayerPrefs file. Do plays command lines in turn and returns the screen after the last
 * one. The engine's scene, time and the PlayerPrefs path are static and shared, which is why the
 * assembly turns off parallel test runs.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the Level1 scene, driven by the stand-in's frames, input and
/// contacts as the start drives them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// A temp file per test keeps saved path dots from leaking between tests. Start rebuilds the
    /// scene, and one empty frame runs the new objects' OnEnable and Start.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Level1.Start();
        Do("");
    }

    /// <summary>
    /// Finds active objects only, so asking for a hidden one throws on null.
    /// </summary>
    static T Get<T>(string name) => Level1.Find(name).GetComponent<T>();
    static GameManager Gm => Get<GameManager>("gm");
    static Ball TheBall => Get<Ball>("ball");
    static float PaddleX => Level1.Find("paddle").transform.position.x;

    static string Do(params string[] lines)
    {
        // Stays null when no lines are given.
        string shown = null;
        foreach (string line in lines) shown = Level1.Command(line);
        return shown;
    }

    // Jump closes the description panel, which is hidden 0.3 s later.
    static void ClosePanel() => Do("jump", "wait 0.5");

    [Fact]
    public void LevelStartShowsLivesAndScoreAndCountsTaggedBricks()
    {
        // Zeroed first, so the assertion proves the reload set the resolution again.
        Screen.width = 0;
        SceneManager.LoadScene("Level1");
        Do("");
        Assert.Equal((506, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        // 4 is the count of the tagged bricks brick1 to brick4 in the opening layout.
        Assert.Equal(("3", "0", 4), (Gm.livesTest.text, Gm.scoreText.text, Gm.numberOfBricks));
    }

    [Fact]
    public void PaddleMovesAtItsSpeedOnlyWithThePanelClosedAndIsHeldAtItsEdges()
    {
        Do("right");
        // The description panel is still open, so input does not move the paddle.
        Assert.Equal(0f, PaddleX);
        ClosePanel();
        Do("right");
        // One frame at axis 1 moves 7/60, a speed of 7 per second; three left frames then give
        // 7/60 - 21/60 = -14/60.
        Assert.Equal(7f / 60, PaddleX, 4);
        Do("left", "left", "left");
        Assert.Equal(-14f / 60, PaddleX, 4);
        // Thirty more frames would reach 196/60, about 3.27, but the edge holds the paddle at 2;
        // forty left frames hold it at -2.
        for (int i = 0; i < 30; i++) Do("right");
        Assert.Equal(2f, PaddleX);
        for (int i = 0; i < 40; i++) Do("left");
        Assert.Equal(-2f, PaddleX);
    }

    [Fact]
    public void BallRidesThePaddleUntilJumpLaunchesIt()
    {
        Do("jump");
        // The first jump already hides the menu.
        Assert.Null(Level1.Find("menu"));
        Do("jump", "wait 0.5", "right", "right");
        Assert.False(TheBall.inPlay);
        // While on the paddle the ball follows its x, here 14/60 after two right frames.
        Assert.Equal(PaddleX, TheBall.transform.position.x);
        Do("jump");
        Assert.True(TheBall.inPlay && TheBall.audioLaunch.isPlaying);
        Assert.Equal(10f, TheBall.rb.velocity.y);
    }

    [Fact]
    public void BrickHitScoresOnceAndRemovesTheBrickThenItsEffects()
    {
        bool effects = false;
        TheBall.hitEffects.AddListener(() => effects = true);
        Do("hit brick2");
        Color c = TheBall.background.material.color;
        // ColorHSV makes the largest channel v and the smallest v(1 - s), so these asserts mean
        // value 1 and saturation 0.15.
        Assert.Equal(0.85f, Math.Min(c.r, Math.Min(c.g, c.b)), 3);
        Assert.Equal(1f, Math.Max(c.r, Math.Max(c.g, c.b)));
        Assert.True(effects && TheBall.audioHit.isPlaying);
        // Pitch rises 0.02 per brick: 1.02 after one, 1.04 after two.
        Assert.Equal(1.02f, TheBall.audioHit.pitch, 4);
        // brick2 is gone, so no target is found and the line errors without a frame.
        Assert.StartsWith("no such", Do("hit brick2"));
        // Score 20 is brick2's points; one of four bricks is gone.
        Assert.Equal(("20", 3), (Gm.scoreText.text, Gm.numberOfBricks));
        Do("hit brick1");
        Assert.Equal(1.04f, TheBall.audioHit.pitch, 4);
        Do("wait 2.4");
        // The clones from the hits outlive a 2.4 s wait but are gone 0.2 s later.
        Assert.NotNull(Level1.Find("brickSound(Clone)"));
        Assert.NotNull(Level1.Find("brickParticles(Clone)"));
        Do("wait 0.2");
        Assert.Null(Level1.Find("brickSound(Clone)"));
        Assert.Null(Level1.Find("brickParticles(Clone)"));
    }

    [Fact]
    public void ScorePast500WrapsAndGrantsALife()
    {
        bool granted = false;
        Gm.pointsToExtraLife.AddListener(() => granted = true);
        // 470 + 20 = 490 grants nothing; 490 + 20 = 510 wraps to 10 and lives go from 3 to 4.
        Gm.score = 470;
        Do("hit brick2");
        Assert.False(granted);
        Do("hit brick4");
        Assert.True(granted);
        Assert.Equal(("10", "4"), (Gm.scoreText.text, Gm.livesTest.text));
    }

    [Fact]
    public void ClearingTheLastBrickGrantsALifeThenShowsTheChoices()
    {
        Do("hit brick1", "hit brick2", "hit brick3");
        // Three of four bricks give no life and leave the choices hidden; the fourth clears the
        // level.
        Assert.Equal("3", Gm.livesTest.text);
        Assert.Null(Level1.Find("choiceA"));
        Do("hit brick4");
        Assert.Equal("4", Gm.livesTest.text);
        Assert.NotNull(Level1.Find("choiceA"));
    }

    [Fact]
    public void BallEnteringResetBoundsStopsReturnsToThePaddleAndCostsALife()
    {
        ClosePanel();
        Do("jump", "right", "right");
        // The ball was launched and the paddle moved, so they no longer share an x.
        Assert.NotEqual(PaddleX, TheBall.transform.position.x);
        Do("enter bottom");
        Assert.False(TheBall.inPlay);
        Assert.Equal(0f, TheBall.rb.velocity.y);
        Assert.Equal("2", Gm.livesTest.text);
        // One more frame puts the stopped ball back on the paddle.
        Do("");
        Assert.Equal(PaddleX, TheBall.transform.position.x);
    }

    [Fact]
    public void LivesAreHeldAtZeroAndGameOverFreezesBallAndPaddle()
    {
        ClosePanel();
        // Two losses leave 1 life, not yet game over; two more hold lives at 0, not -1.
        Do("enter bottom", "enter bottom");
        Assert.Null(Level1.Find("gameover"));
        Do("enter bottom", "enter bottom");
        Assert.Equal("0", Gm.livesTest.text);
        Assert.True(Gm.gameOver);
        Assert.NotNull(Level1.Find("gameover"));
        // Neither input acts after game over.
        Do("right", "jump");
        Assert.Equal(0f, PaddleX);
        Assert.False(TheBall.inPlay);
    }

    [Fact]
    public void RestartLoadsLevel1Again()
    {
        ClosePanel();
        // Three losses from 3 lives open the game-over panel, so restart can be found.
        Do("hit brick1", "enter bottom", "enter bottom", "enter bottom");
        GameManager old = Gm;
        Do("click restart");
        // A reload builds new objects, so the manager differs.
        Assert.NotSame(old, Gm);
        Assert.Equal(("3", "0", 4), (Gm.livesTest.text, Gm.scoreText.text, Gm.numberOfBricks));
        Assert.Null(Level1.Find("gameover"));
        Assert.NotNull(Level1.Find("brick1"));
    }

    [Fact]
    public void TakingAChoiceSwapsInANewLayout()
    {
        // Clearing all four bricks shows the choices; entering one swaps the opening layout for a
        // clone of a spawn layout.
        Do("hit brick1", "hit brick2", "hit brick3", "hit brick4", "enter choiceA");
        Assert.Null(Level1.Find("level"));
        Assert.StartsWith("layout", Gm.RandomlyChosenLevel.name);
        // The new brick count matches both the layout's children and the tagged bricks now in the
        // scene.
        Assert.Equal(Gm.RandomlyChosenLevel.children.Count, Gm.numberOfBricks);
        Assert.Equal(Gm.numberOfBricks, GameObject.FindGameObjectsWithTag("Brick").Length);
    }

    [Fact]
    public void DescriptionButtonClosesThePanelAndPlayResumes03sLater()
    {
        DescriptionControl panel = Get<DescriptionControl>("description");
        bool closed = false;
        panel.closeEvent.AddListener(() => closed = true);
        // 0.25 s is 15 frames; the panel is still up then and gone after 6 more, around the 0.3 s
        // delay.
        Do("click close", "wait 0.25");
        Assert.True(closed);
        Assert.True(panel.canPlay && panel.gameObject.activeSelf);
        Do("wait 0.1");
        Assert.False(panel.canPlay || panel.gameObject.activeSelf);
        Do("jump");
        Assert.True(TheBall.inPlay);
    }

    [Fact]
    public void CheatTradesALifeForTheChoicesAndFailsFromOneLife()
    {
        // From 3 lives the cheat costs one and shows the choices; from 2 it costs another and then
        // disables itself.
        Do("click cheat");
        Assert.Equal("2", Gm.livesTest.text);
        Assert.NotNull(Level1.Find("choiceB"));
        Assert.True(Get<Button>("cheat").interactable);
        Do("click cheat");
        Assert.Equal("1", Gm.livesTest.text);
        Assert.False(Get<Button>("cheat").interactable);
    }

    [Fact]
    public void CheatAtOneLifeOnlyFails()
    {
        // Two losses leave 1 life; the cheat then takes none and shows nothing.
        Do("enter bottom", "enter bottom", "click cheat");
        Assert.Equal("1", Gm.livesTest.text);
        Assert.Null(Level1.Find("choiceA"));
        Assert.False(Get<Button>("cheat").interactable);
    }

    [Fact]
    public void ChoicesMoveThroughTheStoryAndEachNodeRaisesItsEvents()
    {
        AdventureDisplay story = Get<AdventureDisplay>("story");
        ClosePanel();
        Do("right", "hit brick1");
        // The story already shows the start node after the first frames.
        Assert.Equal("Crossroads Forest Cave", $"{story.advName.text} {story.choiceA.text} {story.choiceB.text}");
        Do("click cheat", "enter choiceB");
        Assert.Equal("Cave Back Deeper", $"{story.advName.text} {story.choiceA.text} {story.choiceB.text}");
        Assert.Equal("A bear sleeps here: go no deeper.", story.deathMessage.text);
        Assert.True(Get<Button>("dot3").interactable);
        // Taking a choice raises the shared event: paddle back to 0 and pitch from 1.02 back to 1.
        Assert.Equal((0f, 1f), (PaddleX, TheBall.audioHit.pitch));
        Assert.True(Get<DescriptionControl>("description").menuOpen);
    }

    [Fact]
    public void AChoiceWhoseSlotIsEmptyStaysOnTheNode()
    {
        // Forest's second slot is unset, so choosing it keeps the Forest node.
        Do("click cheat", "enter choiceA", "click cheat", "enter choiceB");
        Assert.Equal("Forest", Get<AdventureDisplay>("story").advName.text);
    }

    [Fact]
    public void TheWinningNodeShowsTheWinnerAfterItsDelay()
    {
        Do("click cheat", "enter choiceA", "click cheat", "enter choiceA");
        Assert.Equal("Castle", Get<AdventureDisplay>("story").advName.text);
        // Castle is the winning node, but its panel appears only within the next three frames.
        Assert.Null(Level1.Find("winner"));
        Do("wait 0.05");
        Assert.NotNull(Level1.Find("winner"));
    }

    [Fact]
    public void StartNodePathDotReachesItsListener()
    {
        Assert.True(Get<Button>("dot1").interactable);
        Assert.False(Get<Button>("dot2").interactable);
        // The start node's dot is unlocked at build and saved under _pd01.
        Assert.Equal(1, PlayerPrefs.GetInt("_pd01"));
    }

    [Fact]
    public void GameEventReachesEachEnabledListener()
    {
        GameEvent gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int heard = 0;
        // Objects made outside Build join the live scene; the next frame enables both listeners,
        // then disabling b unregisters it, so the raise reaches one.
        GameEventListener[] listeners = { new GameObject("a").AddComponent<GameEventListener>(), new GameObject("b").AddComponent<GameEventListener>() };
        foreach (GameEventListener listener in listeners)
        {
            listener.Event = gameEvent;
            listener.Response.AddListener(() => heard++);
        }
        Do("");
        listeners[1].gameObject.SetActive(false);
        gameEvent.Raise(null);
        Assert.Equal(1, heard);
    }

    [Fact]
    public void PathDotsOutlastARestart()
    {
        // Reaching Forest unlocks dot2; the reload reads it back from the same PlayerPrefs file,
        // and dot3 was never reached.
        Do("click cheat", "enter choiceA");
        SceneManager.LoadScene("Level1");
        Do("");
        Assert.True(Get<Button>("dot2").interactable);
        Assert.False(Get<Button>("dot3").interactable);
    }

    [Fact]
    public void QuitButtonEndsTheGame()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Three losses open the game-over panel so quit can be clicked; the handler is removed
        // before the assert so it does not stay attached.
        Application.quitting += onQuit;
        Do("enter bottom", "enter bottom", "enter bottom", "click quit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
