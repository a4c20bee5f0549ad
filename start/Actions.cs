/*
 * Plays the user's actions on the scene, one a line, each followed by a frame of 1/30 s:
 *   frames N              runs N frames
 *   click PATH            clicks the Button at PATH (or calls its pointer-click handlers)
 *   type PATH TEXT        sets the InputField at PATH to the rest of the line
 *   toggle PATH on|off    sets the Toggle
 *   pick PATH N           chooses option N of the Dropdown
 *   press PATH X Y        presses the mouse at screen point X Y over PATH
 *   drag X Y              moves the held mouse (a held scroll view scrolls with it)
 *   release PATH X Y      lets the mouse go over PATH
 *   scroll D              turns the wheel for the next frame
 *   show [PATH]           prints the active objects under PATH, or every root
 * PATH is object names from a root down, joined by '/'; a number picks the child at that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Actions
{
    public const float frameSeconds = 1 / 30f;

    static GameObject pressed;

    /// <summary>
    /// Carries out one action line and returns what it prints.
    /// </summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }

        string output = "";
        int frames = 1;
        try
        {
            output = Act(words, line, ref frames);
        }
        catch (Exception e)
        {
            output = "Exception: " + e;
        }
        if (output.Length > 0 && !output.EndsWith("\n"))
        {
            output += "\n";
        }

        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Step(frameSeconds);
            Input.mouseScrollDelta = new Vector2(0, 0);
        }
        return output;
    }

    static string Act(string[] words, string line, ref int frames)
    {
        string verb = words[0];
        if (verb == "frames")
        {
            frames = int.Parse(words[1]);
            return "";
        }
        if (verb == "drag")
        {
            Vector3 from = Input.mousePosition;
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            if (pressed != null)
            {
                PointerEventData drag = new PointerEventData { position = Input.mousePosition, delta = Input.mousePosition - from };
                Handle<IDragHandler>(pressed, h => h.OnDrag(drag));
                EngineLoop.SendToAll(pressed, "OnMouseDrag");
            }
            return "";
        }
        if (verb == "scroll")
        {
            Input.mouseScrollDelta = new Vector2(0, float.Parse(words[1]));
            return "";
        }
        if (verb == "show" && words.Length == 1)
        {
            StringBuilder all = new StringBuilder();
            foreach (GameObject root in EngineLoop.Roots())
            {
                Show(root, 0, all);
            }
            return all.ToString();
        }
        if (words.Length < 2)
        {
            return "Unknown action: " + line.Trim();
        }

        GameObject target = Find(words[1]);
        if (target == null || !target.activeInHierarchy)
        {
            return (target == null ? "No object at " : "Inactive: ") + words[1];
        }

        switch (verb)
        {
            case "show":
                StringBuilder shown = new StringBuilder();
                Show(target, 0, shown);
                return shown.ToString();
            case "click":
                Button button = target.GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.Invoke();
                }
                Handle<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
                return "";
            case "type":
                int start = line.IndexOf(words[1], line.IndexOf(' ')) + words[1].Length + 1;
                target.GetComponent<InputField>().text = start < line.Length ? line.Substring(start) : "";
                return "";
            case "toggle":
                target.GetComponent<Toggle>().isOn = words[2] == "on";
                return "";
            case "pick":
                target.GetComponent<Dropdown>().value = int.Parse(words[2]);
                return "";
            case "press":
                Input.mousePosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]));
                pressed = target;
                PointerEventData down = new PointerEventData { position = Input.mousePosition };
                Handle<IPointerDownHandler>(target, h => h.OnPointerDown(down));
                EngineLoop.SendToAll(target, "OnMouseDown");
                return "";
            case "release":
                Input.mousePosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]));
                pressed = null;
                PointerEventData up = new PointerEventData { position = Input.mousePosition };
                Handle<IPointerUpHandler>(target, h => h.OnPointerUp(up));
                EngineLoop.SendToAll(target, "OnMouseUp");
                return "";
        }
        return "Unknown action: " + line.Trim();
    }

    /// <summary>
    /// The object at the path, active or not; null when there is none.
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            List<GameObject> candidates = found == null
                ? EngineLoop.Roots()
                : Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject).ToList();
            int index;
            found = int.TryParse(part, out index)
                ? (index >= 0 && index < candidates.Count ? candidates[index] : null)
                : candidates.FirstOrDefault(c => c.name == part);
            if (found == null)
            {
                return null;
            }
        }
        return found;
    }

    static void Handle<T>(GameObject target, Action<T> call)
    {
        foreach (T handler in target.GetComponents<T>())
        {
            try
            {
                call(handler);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    static void Show(GameObject gameObject, int depth, StringBuilder output)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        output.Append(new string(' ', depth * 2)).Append(gameObject.name);
        Text text = gameObject.GetComponent<Text>();
        InputField inputField = gameObject.GetComponent<InputField>();
        Toggle toggle = gameObject.GetComponent<Toggle>();
        Dropdown dropdown = gameObject.GetComponent<Dropdown>();
        if (text != null)
        {
            output.Append(" text=\"" + text.text.TrimEnd('\n').Replace("\n", " | ") + "\"");
        }
        if (inputField != null)
        {
            output.Append(" input=\"" + inputField.text + "\"");
        }
        if (toggle != null)
        {
            output.Append(toggle.isOn ? " toggle=on" : " toggle=off");
        }
        if (dropdown != null)
        {
            output.Append(" dropdown=" + dropdown.value + (dropdown.value < dropdown.options.Count ? ":" + dropdown.options[dropdown.value].text : ""));
        }
        output.Append('\n');
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Show(gameObject.transform.GetChild(i).gameObject, depth + 1, output);
        }
    }
}
