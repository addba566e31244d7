// The console host: does Unity's part for the scripts of src/ and no more. It builds the scenes (Scenes.cs),
// runs frames, takes the user's commands from standard input, one a line, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

public static class Host
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Show());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(Command(line));
    }

    /// <summary>Registers the scenes in build order, loads scene 0 and runs a few frames.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Wait(0.1f);
    }

    /// <summary>click LABEL, key NAME, set NAME VALUE, wait SECONDS; anything else runs one frame. Returns the screen after it.</summary>
    public static string Command(string line)
    {
        var words = line.Trim().Split(' ');
        string rest = string.Join(" ", words.Skip(1)), said = "";
        switch (words[0])
        {
            case "click": said = Click(rest); break;
            case "key": said = Enum.TryParse(rest, out KeyCode key) ? Frame(() => EngineLoop.Press(key)) : "No key " + rest + "\n"; break;
            case "set": said = Set(string.Join(" ", words.Skip(1).SkipLast(1)), float.Parse(words.Last(), CultureInfo.InvariantCulture)); break;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            default: EngineLoop.Step(); break;
        }
        return said + Show();
    }

    static string Frame(Action input)
    {
        input();
        EngineLoop.Step();
        return "";
    }

    /// <summary>Clicks the active, interactable button labelled or named so, unless a disabled GraphicRaycaster above it stops the click.</summary>
    static string Click(string label)
    {
        var button = EngineLoop.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.interactable && (b.gameObject.name == label || b.GetComponentInChildren<TextMeshProUGUI>()?.text == label)
                && !Above(b.gameObject).Any(g => g.GetComponent<GraphicRaycaster>() is { enabled: false }));
        return button == null ? "Nothing to click: " + label + "\n" : Frame(button.onClick.Invoke);
    }

    static IEnumerable<GameObject> Above(GameObject go) => go.transform.parent == null ? new[] { go } : Above(go.transform.parent.gameObject).Append(go);

    /// <summary>Sets the value of the Scrollbar or Slider named so, as a drag would.</summary>
    static string Set(string name, float value)
    {
        var go = GameObject.Find(name);
        if (go?.GetComponent<Scrollbar>() is { } scrollbar) return Frame(() => scrollbar.value = value);
        if (go?.GetComponent<Slider>() is { } slider) return Frame(() => slider.value = value);
        return "Nothing to set: " + name + "\n";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / EngineLoop.step); i++) EngineLoop.Step();
    }

    /// <summary>The open scene, the screen, and every active object that shows something, indented by depth.</summary>
    public static string Show()
    {
        var screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} == screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}\n");
        foreach (var root in EngineLoop.roots) Show(root, 0, screen);
        return screen.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder screen)
    {
        if (!go.activeSelf) return;
        var shown = new List<string>();
        if (go.GetComponent<TextMeshProUGUI>() is { } text) shown.Add($"\"{text.text.Trim().Replace("\n", " / ")}\" {Rgba(text.color)}");
        if (go.GetComponent<Button>() is { } button) shown.Add($"button{(button.interactable ? "" : " (disabled)")} {Rgba(button.colors.normalColor)}");
        if (go.GetComponent<Image>() is { } image) shown.Add($"image {Rgba(image.color)}{(image.sprite == null ? "" : " " + image.sprite.name)}");
        if (go.GetComponent<CanvasGroup>() is { } group) shown.Add(Invariant($"alpha {group.alpha:0.##}"));
        if (go.GetComponent<Scrollbar>() is { } scrollbar) shown.Add(Invariant($"value {scrollbar.value:0.##}"));
        if (go.GetComponent<Slider>() is { } slider) shown.Add(Invariant($"value {slider.value:0.##} of {slider.minValue:0.##} to {slider.maxValue:0.##}"));
        if (go.GetComponent<Animator>()?.trigger is { } trigger) shown.Add("trigger " + trigger);
        if (go.GetComponent<GraphicRaycaster>() is { enabled: false }) shown.Add("clicks blocked");
        var rect = go.GetComponent<RectTransform>();
        if (rect.sizeDelta.x != 0 || rect.sizeDelta.y != 0) shown.Add(Invariant($"size {rect.sizeDelta.x:0.##}x{rect.sizeDelta.y:0.##}"));
        if (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0) shown.Add(Invariant($"at {rect.anchoredPosition.x:0.##},{rect.anchoredPosition.y:0.##}"));
        if (shown.Count > 0) screen.AppendLine(new string(' ', 2 * depth) + go.name + ": " + string.Join(", ", shown));
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1, screen);
    }

    static string Rgba(Color c) => Invariant($"rgba({c.r:0.##},{c.g:0.##},{c.b:0.##},{c.a:0.##})");
}
