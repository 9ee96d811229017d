/*
 * Drives the game from text commands, stepping the engine at a fixed frame time so each action has
 * frames in which to take effect. The constructor builds the scene, and Execute then handles one
 * line at a time. Each line is split on spaces and dispatched on its first word, and the reply is
 * written to the given writer and flushed. Find turns slash paths into objects for the click and
 * drag commands, while Look prints the showing windows. The quit flag is the only state a caller
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Runs frames at a fixed step and carries out typed commands: wait S, click PATH, drag PATH
/// TARGET, back, look, quit. A path names an object by its hierarchy path from a scene root,
/// or from the UI root (a window's name first).
/// </summary>
public class Host
{
    /// <summary>
    /// At 0.02 seconds per step, one simulated second is 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// A drag is spread over 10 steps, which is 0.2 simulated seconds.
    /// </summary>
    const int DragFrames = 10;
    readonly TextWriter output;
    public bool quit;

    public Host(TextWriter output)
    {
        this.output = output;
        // The scene is built here so that the roots exist before the first command is run.
        Scene.Build();
    }

    public void Wait(float seconds)
    {
        // The step count is rounded to the nearest whole number: wait 0.5 gives 25 steps, and a
        // wait under about half a step gives none.
        for (int i = 0, n = (int)Math.Round(seconds / Step); i < n; i++)
        {
            EngineLoop.Step(Step);
        }
    }

    public void Execute(string line)
    {
        // Repeated spaces are dropped, so a path cannot contain a space.
        string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return;
        }
        switch (parts[0])
        {
            case "wait":
                // The invariant culture makes "0.5" parse with a dot in any locale.
                Wait(float.Parse(parts[1], CultureInfo.InvariantCulture));
                break;
            case "click":
            {
                GameObject go = Find(parts[1]);
                // There are three outcomes: no such object, a click the camera took, or one it
                // refused. Either way, one step follows so the click's effects can run.
                output.WriteLine(go == null ? "no object at " + parts[1] : UICamera.Click(go) ? "clicked " + parts[1] : "refused " + parts[1]);
                EngineLoop.Step(Step);
                break;
            }
            case "drag":
            {
                // Both ends are resolved before anything moves, and only the first missing one is
                // reported.
                GameObject go = Find(parts[1]), target = Find(parts[2]);
                if (go == null || target == null)
                {
                    output.WriteLine("no object at " + (go == null ? parts[1] : parts[2]));
                    break;
                }
                // A refused drag returns without stepping any frames.
                if (!UICamera.StartDrag(go))
                {
                    output.WriteLine("refused " + parts[1]);
                    break;
                }
                Camera cam = UICamera.currentCamera;
                // Both screen points are taken once, before the move. The lerp then reaches the
                // target exactly at i = 10, and i = 5 is halfway.
                Vector3 from = cam.WorldToScreenPoint(go.transform.position), to = cam.WorldToScreenPoint(target.transform.position);
                for (int i = 1; i <= DragFrames; i++)
                {
                    EngineLoop.Step(Step);
                    UICamera.MoveDrag(Vector3.Lerp(from, to, i / (float)DragFrames));
                }
                // The drop comes after the last move, and one further step lets its handlers run.
                UICamera.EndDrag();
                EngineLoop.Step(Step);
                output.WriteLine("dragged " + parts[1] + " to " + parts[2]);
                break;
            }
            case "back":
                // The back command is the Escape key, held for one step.
                Input.PressKey(KeyCode.Escape);
                EngineLoop.Step(Step);
                break;
            case "look":
                Look();
                break;
            case "quit":
                // A phone game goes to the background before it is closed.
                EngineLoop.Pause(true);
                EngineLoop.Quit();
                quit = true;
                break;
            default:
                output.WriteLine("unknown command " + parts[0]);
                break;
        }
        // Each reply is flushed so a process reading the output sees it before sending the next
        // line.
        output.Flush();
    }

    /// <summary>The object at a path, without making any.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in EngineLoop.Roots)
        {
            // A root whose name is the first segment is walked from the second segment on, so "UI
            // Root/X" also works.
            Transform t = root.name == names[0] ? Walk(root.transform, names, 1) : null;
            // As a fallback, a path may start below the UI root, for example
            // "Page_Task/GameObject/Close". Roots are tried in order and the first hit wins.
            if (t == null && root.name == "UI Root")
            {
                t = Walk(root.transform, names, 0);
            }
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Each segment picks the first child with that name. The walk gives null as soon as a segment
    /// has no match, and returns t itself when no segments are left.
    /// </summary>
    static Transform Walk(Transform t, string[] names, int from)
    {
        for (int i = from; i < names.Length && t != null; i++)
        {
            Transform next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
            {
                if (t.GetChild(c).gameObject.name == names[i])
                {
                    next = t.GetChild(c);
                }
            }
            t = next;
        }
        return t;
    }

    /// <summary>
    /// Each showing window (on the window stack, or shown on its own like the message layer's),
    /// top last, with its active labels' texts, sprites' names and bars' values by path.
    /// </summary>
    void Look()
    {
        Window top = SingerObject<WindowManager>.inst.topWindow;
        var shown = new List<Window>();
        foreach (GameObject root in EngineLoop.Roots)
        {
            foreach (Window w in root.GetComponentsInChildren<Window>())
            {
                // Either test is enough, so a window shown outside the stack but active is still
                // listed.
                if (w.isShowing || w.gameObject.activeInHierarchy)
                {
                    shown.Add(w);
                }
            }
        }
        foreach (Window w in shown)
        {
            output.WriteLine("== " + w.GetType().Name + (w == top ? " (top)" : string.Empty));
            // Widget paths are printed relative to their window by removing the window's own path.
            string prefix = w.transform.GetPath() + "/";
            foreach (UIWidget widget in w.GetComponentsInChildren<UIWidget>())
            {
                string path = widget.transform.GetPath().Replace(prefix, string.Empty);
                // Only one line is printed per widget, checked in order: a label with text, then a
                // sprite with a name, then a bar. Blank labels and unnamed sprites print nothing.
                if (widget is UILabel lab && !string.IsNullOrEmpty(lab.text))
                {
                    output.WriteLine("  " + path + ": \"" + lab.text + "\"");
                }
                else if (widget is UISprite sp && !string.IsNullOrEmpty(sp.spriteName))
                {
                    output.WriteLine("  " + path + " [" + sp.spriteName + "]");
                }
                else if (widget is UIProgressBar bar)
                {
                    // The value has two decimals in the invariant culture, so 0.5 prints as 0.50.
                    output.WriteLine("  " + path + " = " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
