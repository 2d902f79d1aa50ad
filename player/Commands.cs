using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// One player command a line: what a finger, the keys and the tilt sensor of the device would do, and `show` for the screen.
public static class Commands
{
    public static void Run(string line)
    {
        int hash = line.IndexOf('#');
        string[] a = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        float[] n = Nums(a);
        switch (a[0])
        {
            case "scene" when a.Length == 2 || a.Length == 4 && (a[2] == "passenger" || a[2] == "battle") && uint.TryParse(a[3], out _):
                // The task, as the task preview scene (not part of this program) would set it.
                if (a.Length == 4)
                {
                    TaskData.isPassengerTask = a[2] == "passenger";
                    if (TaskData.isPassengerTask)
                        TaskData.currentPassengerTask = int.Parse(a[3]);
                    else
                        TaskData.currentBattleTask = int.Parse(a[3]);
                }
                Application.LoadLevel(a[1]);
                PlayerLoop.Frame();
                PlayerLoop.Frame(); // the new scene's first Start and Update
                return;
            case "click" when a.Length == 2:
            case "press" when a.Length == 2:
                GameObject go = GameObject.Find(a[1]);
                if (go == null || go.guiTexture == null)
                {
                    Console.WriteLine("no active button " + a[1]);
                    return;
                }
                GUITexture g = go.guiTexture;
                Rect r = g.pixelInset;
                Vector3 p = g.transform.position;
                Down(p.x * Screen.width + r.x + r.width / 2, p.y * Screen.height + r.y + r.height / 2);
                if (a[0] == "click")
                    Up();
                return;
            case "release" when a.Length == 1:
                Up();
                return;
            case "tap" when a.Length == 3 && n != null:
                Down(n[1], n[2]);
                Up();
                return;
            case "drag" when a.Length == 5 && n != null:
                Down(n[1], n[2]);
                for (int i = 1; i <= 10; i++)
                {
                    Input.mousePosition = Vector3.Lerp(new Vector3(n[1], n[2]), new Vector3(n[3], n[4]), i / 10f);
                    PlayerLoop.Frame();
                }
                Up();
                return;
            case "key" when a.Length == 2 && Enum.TryParse(a[1], out KeyCode k):
                Input.PressKey(k);
                PlayerLoop.Frame();
                PlayerLoop.Frame(); // the screen the key opened or closed is in place
                return;
            case "tilt" when a.Length == 3 && n != null:
                Input.acceleration = new Vector3(n[1], n[2], 0);
                return;
            case "wait" when a.Length == 2 && n != null:
                for (int i = (int)Math.Round(n[1] * 30); i > 0; i--)
                    PlayerLoop.Frame();
                return;
            case "show" when a.Length == 1:
                foreach (GameObject root in Object.FindObjectsOfType<GameObject>().Where(o => o.transform.parent == null))
                    Show(root.transform, 0).ForEach(Console.WriteLine);
                return;
        }
        Console.WriteLine("unknown command: " + line.Trim());
    }

    // The arguments as numbers (n[i] for a[i]); null if one is not a number.
    static float[] Nums(string[] a)
    {
        float[] n = new float[a.Length];
        for (int i = 1; i < a.Length; i++)
            if (!float.TryParse(a[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
                return null;
        return n;
    }

    static void Down(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.SetMouseButton(true);
        PlayerLoop.Frame();
    }

    // Lift the finger; a button sees it that frame, the panel that reads the button the next.
    static void Up()
    {
        Input.SetMouseButton(false);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    static string One(float f) => f.ToString("0.0", CultureInfo.InvariantCulture);

    // The lines for t and its subtree; an object that shows nothing itself is listed by name above what it holds that shows.
    static List<string> Show(Transform t, int depth)
    {
        List<string> lines = new List<string>();
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy)
            return lines;
        string s = "";
        if (go.guiText != null && go.guiText.enabled)
            s += " \"" + go.guiText.text.Replace("\n", "\\n") + "\"";
        if (go.guiTexture != null && go.guiTexture.enabled)
            s += " [" + (go.guiTexture.texture == null ? "" : go.guiTexture.texture.name) + "] width " + One(go.guiTexture.pixelInset.width);
        if (go.renderer != null && go.renderer.enabled)
            s += " at " + t.position;
        if (s != "" && Mathf.Abs(Mathf.DeltaAngle(0, t.eulerAngles.z)) >= 0.05f)
            s += " angle " + One(t.eulerAngles.z);
        for (int i = 0; i < t.childCount; i++)
            lines.AddRange(Show(t.GetChild(i), depth + 1));
        if (s != "" || lines.Count > 0)
            lines.Insert(0, new string(' ', depth * 2) + go.name + s);
        return lines;
    }
}
