// A test for each part of the game, each through the scenes as the host builds them and its input commands,
// then the error paths that the scripts have. One class, so the tests share the engine one at a time.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so the constructor runs before each one. The engine's
/// state is static and lasts across tests; keeping all tests in one class runs them one after
/// another.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // PlayerPrefs outlives each test. Without this reset, a subscriber left by an earlier test
        // would unlock Part 2.
        PlayerPrefs.SetInt("subscriber", 0);
        Host.Start();
    }

    /// <summary>
    /// Only the screen after the last command comes back; earlier ones are dropped.
    /// </summary>
    static string Do(params string[] commands)
    {
        string screen = "";
        foreach (var command in commands) screen = Host.Command(command);
        return screen;
    }

    [Fact]
    public void ChatShowsPassagesAndChoicesGrowsThePanelAndScrollsDown()
    {
        // "wait 2" lets the menu fade end, since clicks are blocked until then; "wait 1.5" covers
        // the scene load and the first passage.
        var screen = Do("wait 2", "click Chat", "wait 1.5");
        Assert.Contains("Text: \"<b>Lucy</b> - Hey, are you awake?\"", screen);
        Assert.Contains("Label: \"Who is this?\"", screen);
        Assert.Contains("Content: size 1000x430", screen);

        // Moving the scrollbar to 1 first makes the automatic scroll down visible: about halfway
        // after 2 s, then exactly 0 a second later.
        screen = Do("set Chat Scrollbar 1", "click Who is this?");
        Assert.Contains("Choice(Clone): button (disabled) rgba(1,1,1,1), image rgba(1,1,1,0)", screen);
        var halfway = Regex.Match(Do("wait 2"), @"Chat Scrollbar: value ([\d.]+)").Groups[1].Value;
        Assert.InRange(float.Parse(halfway, CultureInfo.InvariantCulture), 0.4f, 0.6f);

        screen = Do("wait 1");
        Assert.Contains("Text: \"The screen stays dark for a long moment.\"", screen);
        Assert.DoesNotContain("Yes, I'm here.", screen);
        Assert.Contains("Label: \"Ask about Sara.\"", screen);
        Assert.Contains("Content: size 1000x690", screen);
        // The comma after 0 rules out values such as 0.3, because the next item follows straight
        // after.
        Assert.Contains("Chat Scrollbar: value 0,", screen);
    }

    [Fact]
    public void StoryTurnsPagesToTheEndAndGoesBackToTheMainMenu()
    {
        Assert.Contains("Transition: trigger Start", Do("wait 2", "click Story"));
        var screen = Do("wait 1");
        Assert.Contains("Page Indicator: \"PAGE  1 / 3\"", screen);
        Assert.Contains("Previous: button (disabled)", screen);
        Assert.Contains("Page Indicator: \"PAGE  1 / 3\"", Do("click Next", "click Previous"));

        screen = Do("click Next", "click Next");
        Assert.Contains("Story Text: \"Nobody is there.\"", screen);
        Assert.Contains("Page Art: image rgba(1,1,1,1) art 1-3", screen);
        Assert.Contains("Label: \"END OF PART 1\"", screen);
        // On the last page the turner is inactive, and the host's Show skips inactive objects with
        // their children.
        Assert.DoesNotContain("Page Turner", screen);
        Assert.StartsWith("== Main Menu ==", Do("click END OF PART 1", "wait 1"));
    }

    [Fact]
    public void LockedChapterOpensThePatreonPanelForFreeUsersAndLoadsForSubscribers()
    {
        var screen = Do("wait 2", "click Part 2");
        Assert.Contains("<b>Free User</b>", screen);
        Assert.Contains("Label: \"Connect With Patreon\"", screen);

        // Setting pledge directly makes the connect answer come back as a paying subscriber. "wait
        // 1.1" runs 55 frames of 0.02 s, past the 1 s answer delay.
        GameObject.Find("Patreon Authentication").GetComponent<Patreon>().pledge = 5;
        screen = Do("click Connect", "wait 1.1");
        Assert.Contains("Label: \"Connected!\"", screen);
        Assert.Contains("Label: \"Patreon<br>Subscriber\"", screen);

        // Host.Start reloads the menu without resetting PlayerPrefs, so the subscriber stored by
        // the connect carries into the new menu.
        Host.Start();
        Assert.Contains("Label: \"Patreon<br>Subscriber\"", Do("wait 2"));
        screen = Do("click Part 2", "wait 1");
        Assert.StartsWith("== Story Part 2 ==", screen);
        Assert.Contains("Story Text: \"Sara waits under the lamp.\"", screen);
    }

    [Fact]
    public void PatreonConnectAnswersAnErrorThenUnpaidAndCancelStopsTheAnswer()
    {
        var patreon = GameObject.Find("Patreon Authentication").GetComponent<Patreon>();
        patreon.error = "No connection";
        var screen = Do("wait 2", "click Part 2", "click Connect", "wait 1.1");
        Assert.Contains("Label: \"<size=30>Error. Press to try again.\"", screen);
        Assert.Contains("Status: \"No connection\"", screen);

        patreon.error = null;
        Assert.Contains("Label: \"Connecting...\"", Do("click Connect"));
        screen = Do("wait 1.1");
        Assert.Contains("Subscriber status not found.", screen);
        Assert.Contains("<b>Free User</b>", screen);

        // Cancel comes before the 1 s answer, so nothing arrives within the 1.5 s wait, subscriber
        // stays 0, and a new Connect still starts.
        screen = Do("click Connect", "click Cancel", "wait 1.5");
        Assert.Contains("Label: \"Connect With Patreon\"", screen);
        Assert.DoesNotContain("Cancel", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("subscriber", 0));
        Assert.Contains("Label: \"Connecting...\"", Do("click Connect"));
    }

    [Fact]
    public void RestartBuildsTheChatAnew()
    {
        Do("wait 2", "click Chat", "wait 1.5", "click Yes, I'm here.", "wait 2");
        var screen = Do("click Restart", "wait 1");
        Assert.StartsWith("== Chat ==", screen);
        Assert.Contains("<b>Lucy</b> - Hey, are you awake?", screen);
        Assert.DoesNotContain("Good. I need your help tonight.", screen);
    }

    [Fact]
    public void ColourButtonsRecolourBubblesTextAndNameTag()
    {
        var culture = CultureInfo.CurrentCulture;
        // Under a culture with a decimal comma, the colour strings must still parse the same. The
        // culture is put back before asserting; the host prints colours invariantly either way.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var screen = Do("wait 2", "click Chat", "wait 1", "click Colours", "click Blue Bubbles", "click White Text", "click Close", "click Colours");
        CultureInfo.CurrentCulture = culture;
        Assert.Contains("Bubble: button rgba(0.36,0.51,0.9,0.8)", screen);
        Assert.Contains("Label: \"Sample reply\" rgba(1,1,1,1)", screen);
        Assert.Contains("Answered: image rgba(0.36,0.51,0.9,1)", screen);

        Assert.Contains("Lucy Bubble: image rgba(0.36,0.51,0.91,0.96)", Do("click Lucy-ch2"));
        screen = Do("click White");
        Assert.Contains("Lucy Bubble: image rgba(1,1,1,0.96)", screen);
        Assert.Contains("Text: \"Lucy's bubble\" rgba(0,0,0,1)", screen);
        Assert.Contains("Name Tag: image rgba(0.91,0.39,0.53,0.96)", Do("click LG-Sara"));
        Assert.Contains("Name Tag: image rgba(0.39,0.51,0.91,0.96)", Do("click LG-Lucy"));
    }

    [Fact]
    public void FaceButtonShowsExactlyThatFace()
    {
        var screen = Do("wait 2", "click Chat", "wait 1", "click worried");
        Assert.Contains("worried: image rgba(1,1,1,1) face worried", screen);
        Assert.DoesNotContain("face normal", screen);
    }

    [Fact]
    public void MainMenuFadesInAndTakesClicksOnlyAfterTheFade()
    {
        // Host.Start has run only 0.1 s, 5 frames, so the fade has barely begun.
        var screen = Host.Show();
        Assert.Contains("Menu Canvas: alpha 0.04, clicks blocked", screen);
        Assert.Contains("Title: \"Main Menu\" rgba(1,1,1,1), alpha 0.04", screen);
        Assert.StartsWith("Nothing to click: Chat", Do("click Chat"));
        screen = Do("wait 1.5");
        Assert.Contains("Menu Canvas: alpha 1, size", screen);
        Assert.Contains("Chat: button rgba(1,1,1,1), image rgba(1,1,1,1), alpha 1", screen);
    }

    [Fact]
    public void StoryPanelsTakeTheirSizes()
    {
        var screen = Do("wait 2", "click Story", "wait 1");
        Assert.Contains("Gallery Slider: value 1056 of 576 to 1536, size 40x960, at 490,-576", screen);
        Assert.Contains("Gallery Panel: size 1080x600", screen);
        Assert.Contains("Story Content: size 1000x780", screen);
        screen = Do("set Resizer 0.5", "wait 1.5");
        Assert.Contains("Gallery Panel: size 1080x800", screen);
        Assert.Contains("Page Art: image rgba(1,1,1,1) art 1-1, size 1080x800", screen);
        Assert.Contains("Story Panel: size 1080x1080", screen);
        Assert.Contains("Story Content: size 1000x780", Do("click Next", "click Next"));
    }

    [Fact]
    public void KeysAndLinks()
    {
        // The menu's scripts are expected to reset the time scale during the frames that
        // Host.Start runs.
        Time.timeScale = 0.5f;
        Host.Start();
        Assert.Equal(1f, Time.timeScale);
        var log = new StringWriter();
        // Debug.Log writes to standard error, so this captures the OpenURL line. The writer is not
        // put back afterwards.
        Console.SetError(log);
        Do("wait 2", "click Itch");
        Assert.Contains("Application.OpenURL: https://examplestudio.itch.io/lucys-game", log.ToString());
        Do("key Escape");
        // Quit only sets the flag. Host.Main would stop reading, but Command goes on working here.
        Assert.True(Application.quitRequested);
        Assert.StartsWith("== Chat == screen 650x1080 windowed", Do("click Chat", "wait 1", "key Escape"));
    }

    [Fact]
    public void ErrorPaths()
    {
        var screen = Do("wait 2");
        // A failed click steps no frame, so the screen after it matches the one before exactly.
        Assert.Equal("Nothing to click: Nowhere\n" + screen, Do("click Nowhere"));

        Do("click Chat", "wait 1");
        // Called directly, outside EngineLoop.Try, so the exception reaches the test and the
        // bubble keeps its default colour.
        Assert.Throws<IndexOutOfRangeException>(() => GameObject.Find("SpeechBubbleController").GetComponent<SpeechBubbleVisualsController>().SetBubbleColor("1,0"));
        Assert.Contains("Bubble: button rgba(1,1,1,0.8)", Do("click Colours"));

        screen = Do("click Main Menu", "wait 2.5", "click Story", "wait 1", "click Previous");
        // On page 1 the Previous button is not interactable, so the click finds nothing and no
        // page turns.
        Assert.StartsWith("Nothing to click: Previous", screen);
        Assert.Contains("PAGE  1 / 3", screen);
    }
}
