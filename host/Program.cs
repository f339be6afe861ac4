// The console program that plays the engine's part: it runs the start and the frame loop, and takes
// typed commands (click NAME, wait SECONDS, show, quit), one a line. Logs, opened addresses and
// shared texts are printed as they happen.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The scene is built and woken before any input is read, and one frame has already run when the
// first command arrives.
SceneStart.Load();
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    // A blank line continues before the frame at the end of the loop, so it runs no frame at all.
    if (parts.Length == 0) continue;
    string arg = parts.Length > 1 ? parts[1].Trim() : "";
    // Quit breaks out before that trailing frame and goes straight to saving preferences.
    if (parts[0] == "quit") break;
    switch (parts[0])
    {
        case "click":
            Button button = Engine.FindButton(arg);
            if (button == null) Console.WriteLine("> no active button called " + arg);
            else if (!Engine.Click(button)) Console.WriteLine("> " + arg + " can't be clicked");
            break;
        case "wait":
            // Invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
            if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Console.WriteLine("> wait takes a number of seconds");
                break;
            }
            // Time passes as 60 frames a second: "wait 0.5" runs 30 frames, "wait 0.001" rounds to
            // none, and a negative time runs none.
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame();
            break;
        case "show":
            Canvas canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
            if (canvas != null) Show(canvas.transform, 0);
            foreach (string label in Engine.GuiLabels) Console.WriteLine("GUI: " + label);
            break;
        default:
            Console.WriteLine("> commands: click NAME, wait SECONDS, show, quit");
            break;
    }
    // Each command other than quit is followed by exactly one frame, unknown and failed commands
    // included.
    Engine.Frame();
}
PlayerPrefs.Save();

// Prints depth-first with two spaces per level; returning before the child loop hides the whole
// subtree of an inactive or fully transparent object.
static void Show(Transform t, int depth)
{
    GameObject go = t.gameObject;
    CanvasGroup group = go.GetComponent<CanvasGroup>();
    if (!go.activeInHierarchy || (group != null && group.alpha == 0)) return;
    var line = new StringBuilder(new string(' ', depth * 2) + go.name);
    Text text = go.GetComponent<Text>();
    if (text != null) line.Append(" \"" + text.text + "\"");
    Image image = go.GetComponent<Image>();
    // A missing sprite prints as an empty name; "0.##" prints a fill of 0.5 as 0.5, 1 as 1 and
    // 0.333 as 0.33.
    if (image != null) line.Append(" [image " + image.sprite?.name + ", fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + "]");
    Button button = go.GetComponent<Button>();
    if (button != null) line.Append(Engine.CanClick(button) ? " [button]" : " [button, can't click]");
    Console.WriteLine(line);
    for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
}
