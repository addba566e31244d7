// The game's scenes, built in code from the real classes of src/ as Unity builds them from scene files:
// objects, components and their serialized fields set by name, and each button's On Click list.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Build order puts Main Menu at index 0, which Host.Start loads, then Chat at 1, Story at 2
    /// and Story Part 2 at 3. LoadScene by name looks the index up in this list, so the names given
    /// here must match the scene names that the scripts and buttons pass. Both story scenes share
    /// one builder and differ only in chapter number and their three page texts.
    /// </summary>
    public static void Register() => SceneManager.Register(("Main Menu", MainMenu), ("Chat", Chat),
        ("Story", () => Story(1, "Lucy wakes to a message on her phone.", "She walks to the gate in the rain.", "Nobody is there.")),
        ("Story Part 2", () => Story(2, "Sara waits under the lamp.", "The two of them talk until dawn.", "Lucy decides to stay.")));

    /// <summary>
    /// This runs inside the scene load while loading is set, so AddComponent and SetActive call no
    /// Awake or OnEnable. Every field set below is therefore in place before any script wakes, once
    /// the load activates the roots.
    /// </summary>
    static void MainMenu()
    {
        var game = Obj("Game");
        Add<TimescaleFix>(game);
        Add<QuitGameOnKeypress>(game);
        var loader = Loader();
        var canvas = Obj("Menu Canvas", null, 1080, 1920);
        // The canvas's own CanvasGroup and GraphicRaycaster go to PageTransition. Host.Click
        // refuses any button under a disabled GraphicRaycaster, so this raycaster is what keeps
        // the menu unclickable until the fade ends.
        Add<PageTransition>(canvas, ("canvasGroupObject", Add<CanvasGroup>(canvas)), ("canvasRaycaster", Add<GraphicRaycaster>(canvas)));
        var title = Text(canvas, "Title", "Main Menu").gameObject;
        Add<CanvasGroupFade>(title, ("canvasGroupObject", Add<CanvasGroup>(title)));

        var auth = Obj("Patreon Authentication");
        Add<Patreon>(auth);
        var authentication = Add<PatreonAuthentication>(auth);
        var panel = Obj("Patreon Panel", canvas, 900, 1200);
        // The label is left empty here and filled in at run time; the tests expect "Connect With
        // Patreon" on it.
        var connect = Button(panel, "Connect", "", authentication, "StartConnecting");
        var cancel = Button(panel, "Cancel", "Cancel", authentication, "CancelConnection");
        // The On Click entry passes false, and EngineLoop.Call picks the method by its argument
        // types, so this resolves to GameObject.SetActive(bool) and hides the panel.
        var back = Button(panel, "Back", "Back", panel, "SetActive", false);
        // Starting inactive keeps Connect, Cancel and Back out of the host's clicks, and their
        // scripts unawakened, until something activates the panel.
        panel.SetActive(false);

        // The order matters: index 2 (Part 2, which has no On Click entry of its own) and index 3
        // (Login) are wired by position below.
        var buttons = new[] { Button(canvas, "Chat", "Chat", loader, "LoadScene", "Chat"), Button(canvas, "Story", "Story", loader, "LoadScene", "Story"),
            Button(canvas, "Part 2", "Part 2"), Button(canvas, "Login", "", authentication, "ActivatePatreonCanvas") };
        // Each menu button gets its own CanvasGroup for ButtonFadeIn; the tests expect alpha 1 on
        // it after the fade.
        foreach (var button in buttons) Add<ButtonFadeIn>(button, ("canvasGroup", Add<CanvasGroup>(button)));
        // LockedContentButton gets the Part 2 button, the loader and the scene name "Story Part
        // 2", which must match the name registered above.
        var locked = Add<LockedContentButton>(buttons[2], ("patreonAuthentication", authentication), ("button", buttons[2].GetComponent<Button>()),
            ("sceneLoader", loader), ("sceneNameToUnlock", "Story Part 2"));
        var holder = Add<LockedContentHolder>(Obj("Locked Content"), ("lockedContentButtons", new[] { locked }));
        var login = Add<LoginButton>(Obj("Login Buttons"), ("loginButtons", new[] { buttons[3] }));
        var status = Add<PatreonStatus>(Obj("Patreon Status"), ("loginButtons", login), ("lockedContentHolder", holder));
        Set(authentication, ("patreonCanvas", panel), ("patreonStatusChecker", status), ("connectButton", connect.GetComponent<Button>()),
            ("connectButtonText", connect.GetComponentInChildren<TextMeshProUGUI>()), ("statusText", Text(panel, "Status", "")),
            ("backButtonObj", back), ("cancelButtonObj", cancel), ("loginButtons", login));

        var links = Add<webURLlinks>(Obj("Links", canvas, 900, 80));
        // The method name is built from the site name, so the three entries call gotoURLPatreon,
        // gotoURLTwitter and gotoURLItch.
        foreach (var site in new[] { "Patreon", "Twitter", "Itch" }) Button(links.gameObject, site, site, links, "gotoURL" + site);
    }

    static void Chat()
    {
        var loader = Loader();
        Add<KeyboardControl>(Obj("Keyboard"));
        var visuals = Add<SpeechBubbleVisualsController>(Obj("SpeechBubbleController"));
        var canvas = Obj("Chat Canvas", null, 1080, 1920);
        // Height 0 at the start; ContentSizeController grows it as passages arrive, for example to
        // 1000x430 after the first passage and its choices.
        var content = Obj("Content", canvas, 1000, 0);
        Add<VerticalLayoutGroup>(content, ("spacing", 30f));
        var scrollbar = Obj("Chat Scrollbar", canvas, 20, 1600);
        Add<Scrollbar>(scrollbar);

        // Prefab takes the object out of the scene's roots. It is not shown, Find cannot reach it
        // and its scripts never wake; only its Instantiate copies join the scene.
        var dialogue = Prefab(Obj("Dialogue", null, 1000, 120));
        // Button gives 300x80, and the next line widens it to 1000x80.
        var choice = Prefab(Button(null, "Choice", ""));
        ((RectTransform)choice.transform).sizeDelta = new Vector2(1000, 80);
        // The entry targets the prefab's own ChoiceButtonFunctions. Instantiate retargets
        // persistent calls to the copied components, so each clone disables itself; the tests
        // expect "Choice(Clone): button (disabled)".
        choice.GetComponent<Button>().onClick.AddPersistentListener(Add<ChoiceButtonFunctions>(choice), "DisableButton");
        var manager = Obj("Dialogue Manager");
        manager.tag = "DialogueManager";
        // chat.json is read from the program's own folder when the scene is built. A missing file
        // throws out of the scene load.
        Add<DialogueManager>(manager, ("inkJSON", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "chat.json")))),
            ("dialogueContainerPrefab", Add<DialogueContainer>(dialogue, ("dialogueText", Text(dialogue, "Text", "")))),
            ("chatButton", choice.GetComponent<Button>()), ("contentPanel", content), ("contentSizeController", Add<ContentSizeController>(content)),
            ("scrollbarAuto", Add<ScrollbarAutoMoveToBottom>(scrollbar)));

        var colours = Obj("Colour Panel", canvas, 900, 600);
        // Opening the panel with SetActive(true) is what first runs Awake and OnEnable on its
        // scripts, the two SpeechBubbleAssignObjects included, because the panel is inactive at
        // load.
        Button(canvas, "Colours", "Colours", colours, "SetActive", true);
        Add<SpeechBubbleAssignObjects>(Button(colours, "Bubble", "Sample reply"), ("objectType", "bubbleButton"));
        var answered = Obj("Answered", colours, 800, 100);
        Add<Image>(answered);
        Text(answered, "Text", "Sample answer");
        Add<SpeechBubbleAssignObjects>(answered, ("objectType", "answeredPanel"));
        // The colour is passed as one comma-separated string; the tests expect a string with too
        // few parts, such as "1,0", to throw IndexOutOfRangeException.
        Button(colours, "Blue Bubbles", "Blue Bubbles", visuals, "SetBubbleColor", "0.36,0.51,0.9,1");
        Button(colours, "White Text", "White Text", visuals, "SetTextColor", "1,1,1,1");
        Button(colours, "Close", "Close", colours, "SetActive", false);
        colours.SetActive(false);

        var bubble = Obj("Lucy Bubble", canvas, 800, 100);
        var bubbleColour = Add<SpeechBubbleColorChange>(bubble, ("speechBubbleImage", Add<Image>(bubble)), ("text", Text(bubble, "Text", "Lucy's bubble")));
        var nameTag = Obj("Name Tag", canvas, 300, 60);
        Add<Image>(nameTag);
        var nameColour = Add<ImageColorChange>(nameTag);
        // The colour names go as string arguments to ChangeColor; the tests expect "Lucy-ch2" to
        // give rgba(0.36,0.51,0.91,0.96) and "White" to give white with black text.
        foreach (var name in new[] { "White", "Lucy-ch2" }) Button(canvas, name, name, bubbleColour, "ChangeColor", name);
        foreach (var name in new[] { "LG-Sara", "LG-Lucy" }) Button(canvas, name, name, nameColour, "ChangeColor", name);

        var faces = new[] { "normal", "smile", "worried", "mad", "surprised" };
        var portrait = Obj("Portrait", canvas, 400, 400);
        // Each face name doubles as the FacialExpressions field name, set to that face's object.
        // The cast to object fits the (string, object) pairs that Add takes.
        var expressions = Add<FacialExpressions>(portrait, faces.Select(face => (face, (object)Face(portrait, face))).ToArray());
        foreach (var face in faces) Button(canvas, "Face " + face, face, expressions, "ChangeFacialExpression", face);

        Button(canvas, "Restart", "Restart", loader, "RestartScene");
        Button(canvas, "Main Menu", "Main Menu", loader, "GoToMainMenu");
    }

    /// <summary>
    /// Every face stacks at 400x400 in the portrait; only "normal" starts active. Each sprite is
    /// named "face NAME", which the host prints.
    /// </summary>
    static GameObject Face(GameObject portrait, string face)
    {
        var go = Obj(face, portrait, 400, 400);
        Add<Image>(go).sprite = new Sprite { name = "face " + face };
        go.SetActive(face == "normal");
        return go;
    }

    static void Story(int chapter, params string[] texts)
    {
        var loader = Loader();
        Add<KeyboardControl>(Obj("Keyboard"));
        var manager = Add<StoryManager>(Obj("Story Manager"));
        var canvas = Obj("Story Canvas", null, 1080, 1920);
        var gallery = Obj("Gallery Panel", canvas, 1080, 600);
        var art = Obj("Page Art", gallery);
        Add<ImageScaler>(art, ("parentRectTransform", gallery.transform));
        var slider = Obj("Gallery Slider", canvas, 40, 0);
        // The slider starts at height 0, and CanvasController sizes it at run time; the tests
        // expect 40x960 at 490,-576.
        Add<CanvasController>(canvas, ("gallerySliderRect", slider.transform), ("mainCanvasRect", canvas.transform), ("gallerySlider", Add<Slider>(slider)));
        var storyPanel = Obj("Story Panel", canvas, 1080, 1280);
        var resizer = Obj("Resizer", canvas, 1080, 400);
        // A persistent listener on the resizer's onValueChanged calls resizeWindows whenever "set
        // Resizer" changes the value. For example, 0.5 gives a 1080x800 gallery and a 1080x1080
        // story panel.
        Add<Scrollbar>(resizer).onValueChanged.AddPersistentListener(Add<GalleryAndStoryWindowResizer>(resizer,
            ("galleryPanel", gallery.transform), ("storyPanel", storyPanel.transform), ("canvasRect", canvas.transform)), "resizeWindows");

        var content = Obj("Story Content", storyPanel, 1000, 0);
        Add<VerticalLayoutGroup>(content, ("spacing", 20f));
        var heights = Add<ContentPanelHeightController>(content);
        var text = Text(content, "Story Text", "");
        ((RectTransform)text.transform).sizeDelta = new Vector2(1000, 600);
        var turner = Obj("Page Turner", content, 1000, 100);
        Add<ContentPanelElement>(text.gameObject, ("contentPanelHeighController", heights));
        // Only the page turner has removeElementHeight set.
        Add<ContentPanelElement>(turner, ("contentPanelHeighController", heights), ("removeElementHeight", true));

        // Pages are numbered from 1 in text order, with art named "art CHAPTER-PAGE", so page 3 of
        // chapter 1 shows "art 1-3". The End button's label is empty here and filled at run time,
        // for example "END OF PART 1".
        Set(manager, ("storyName", "The Story"), ("chapterName", "Part " + chapter), ("chapterNumber", chapter), ("currentPageNumber", 1),
            ("storyTextTMP", text), ("pageArt", Add<Image>(art)), ("buttonPrevious", Button(turner, "Previous", "Previous", manager, "PreviousPage").GetComponent<Button>()),
            ("buttonNext", Button(turner, "Next", "Next", manager, "NextPage").GetComponent<Button>()), ("pageIndicator", Text(turner, "Page Indicator", "")),
            ("pageTurnerGroup", turner), ("endStoryButton", Button(content, "End", "", loader, "GoToMainMenu")),
            ("pageScrollbar", Add<Scrollbar>(Obj("Page Scrollbar", storyPanel, 20, 1200))),
            ("allStoryPages", texts.Select((pageText, i) => new StoryPage { storyName = "The Story", storyChapterNumber = chapter, pageNumber = i + 1,
                pageArt = new Sprite { name = $"art {chapter}-{i + 1}" }, pageStoryText = pageText }).ToList()));
    }

    /// <summary>SceneLoader with its transition canvas and Animator.</summary>
    static SceneLoader Loader()
    {
        // The transition canvas starts inactive. Its Animator shows the last trigger set, such as
        // "Start" when a scene load begins.
        var transition = Obj("Transition", null, 1080, 1920);
        var animator = Add<Animator>(transition);
        transition.SetActive(false);
        return Add<SceneLoader>(Obj("Scene Loader"), ("transtionAnimator", animator), ("turnOnCanvasOnStart", transition));
    }

    /// <summary>
    /// The GameObject constructor always adds a RectTransform first, so the cast holds. A new
    /// object joins the roots, and SetParent moves it from there into the parent's children. A zero
    /// size is left out of the host's screen.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float width = 0, float height = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>Kept outside the scene, for Instantiate.</summary>
    static GameObject Prefab(GameObject go)
    {
        // Removing the root takes its whole tree out of the scene, since children are reached only
        // through it.
        EngineLoop.roots.Remove(go);
        return go;
    }

    static TextMeshProUGUI Text(GameObject parent, string name, string text)
    {
        var label = Add<TextMeshProUGUI>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A button with its image and label; its On Click list calls the target's method with the arguments.</summary>
    static GameObject Button(GameObject parent, string name, string label, UnityEngine.Object target = null, string method = null, params object[] arguments)
    {
        // The label child is named "Label". Host.Click matches either the button's name or the
        // text of its first TextMeshProUGUI. With no target, the button has no On Click entry.
        var go = Obj(name, parent, 300, 80);
        var button = Add<Button>(go);
        Add<Image>(go);
        Text(go, "Label", label);
        if (target != null) button.onClick.AddPersistentListener(target, method, arguments);
        return go;
    }

    static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component => Set(go.AddComponent<T>(), fields);

    /// <summary>Sets serialized fields by name, as a scene file would.</summary>
    static T Set<T>(T component, params (string field, object value)[] fields)
    {
        // The search starts at the runtime type and walks BaseType with DeclaredOnly, so private
        // fields declared by a base class are found too. A name that no type in the chain declares
        // runs the walk to a null type, and GetField then throws NullReferenceException.
        foreach (var (field, value) in fields)
            for (var type = component.GetType(); ; type = type.BaseType)
                if (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is { } found)
                {
                    found.SetValue(component, value);
                    break;
                }
        return component;
    }
}
