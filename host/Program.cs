// The start: does Unity's part. Builds the scenes (World), loads MainScene, then reads typed commands, one a line,
// until `quit` or end of input: click PATH, press PATH, release PATH, drag PATH TARGETPATH, key NAME down|up,
// wait SECONDS, show [PATH], quit.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

public static class Program
{
    public static int Main(string[] args)
    {
        // World fills some UI texts with Chinese strings, such as 免费 and 霸体, so the console is
        // switched to UTF-8 before anything is printed.
        Console.OutputEncoding = Encoding.UTF8;
        World.Start();
        Console.WriteLine("Main city loaded. Commands: click PATH, press PATH, release PATH, drag PATH TARGETPATH, key NAME down|up, wait SECONDS, show [PATH], quit");
        string line;
        // Reading stops at end of input, when ReadLine gives null, or at a line that trims to
        // quit; each reply from Run already ends in a newline, so Write is enough.
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Console.Write(Run(line));
        }
        return 0;
    }

    /// <summary>Carries out one typed command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps the argument whole, spaces included, so a path
        // such as body upper reaches the command intact; the argument is trimmed again below.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        // Any exception a command throws, such as float.Parse rejecting wait abc, is turned into
        // an error: line so the read loop keeps going.
        try
        {
            switch (words[0])
            {
                case "click": return Pointer(arg, Engine.Click);
                case "press": return Pointer(arg, Engine.Press);
                case "release": return Pointer(arg, Engine.Release);
                case "drag":
                    {
                        // A negative cut means no space divides the argument into two paths that
                        // both resolve.
                        int cut = SplitPaths(arg);
                        if (cut < 0) return "drag needs two paths\n";
                        GameObject a = Engine.FindPath(arg.Substring(0, cut)), b = Engine.FindPath(arg.Substring(cut + 1));
                        if (a == null || b == null) return "no such object\n";
                        // The engine is stepped once whether or not the drag took hold, as Pointer
                        // does for single-object commands.
                        string r = Engine.Drag(a, b) ? "" : "nothing there to drag\n";
                        Engine.Step();
                        return r;
                    }
                case "key":
                    {
                        string[] k = arg.Split(' ');
                        // Exactly two words are needed; the name is matched to a KeyCode ignoring
                        // case, and any second word other than down is handled as up.
                        if (k.Length != 2 || !Enum.TryParse(k[0], true, out KeyCode key)) return "key NAME down|up\n";
                        if (k[1] == "down") Engine.KeyDown(key); else Engine.KeyUp(key);
                        Engine.Step();
                        return "";
                    }
                case "wait":
                    // Parsing with the invariant culture makes wait 0.5 mean half a second
                    // whatever the machine's locale.
                    Engine.Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "show": return Show(arg);
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) { return "error: " + e.Message + "\n"; }
    }

    /// <summary>Paths may hold spaces ("body upper"); the split is at the space after which a root's name starts.</summary>
    static int SplitPaths(string arg)
    {
        // Spaces are tried left to right and the first one where both halves resolve wins: for
        // drag X Y Z where only X Y and Z name objects, the space after X fails and the one after
        // Y gives the cut.
        for (int i = arg.IndexOf(' '); i >= 0; i = arg.IndexOf(' ', i + 1))
            if (Engine.FindPath(arg.Substring(0, i)) != null && Engine.FindPath(arg.Substring(i + 1)) != null) return i;
        return -1;
    }

    static string Pointer(string path, Func<GameObject, bool> act)
    {
        GameObject go = Engine.FindPath(path);
        if (go == null) return "no such object: " + path + "\n";
        // act reports whether the pointer hit anything; the engine is stepped either way.
        string r = act(go) ? "" : "the pointer reaches nothing there\n";
        Engine.Step();
        return r;
    }

    /// <summary>The screen as text: each active object with what it shows, the music, and the fighters.</summary>
    public static string Show(string path = "")
    {
        var sb = new StringBuilder();
        if (string.IsNullOrEmpty(path))
        {
            foreach (GameObject root in Engine.Roots()) Describe(root, 0, sb);
            if (AudioSrc.Instance != null && AudioSrc.Instance.BGMAudio != null && AudioSrc.Instance.BGMAudio.isPlaying)
                sb.AppendLine("music: " + AudioSrc.Instance.BGMAudio.clip?.name);
            // GameObject.Find only returns active objects, so an inactive knight or panel adds no
            // line.
            GameObject knight = GameObject.Find("Knight");
            if (knight != null)
            {
                var pc = knight.GetComponent<PlayerControl>();
                // The knight faces right when PlayerDir is positive and left otherwise, zero
                // included.
                sb.AppendLine($"knight at {knight.transform.position} facing {(pc.PlayerDir() > 0 ? "right" : "left")} anim {KniAniMng.Instance?.CurrentAni} HP {pc.currentHP} MP {pc.currentMP}");
            }
            GameObject panel = GameObject.Find("Camera/KnightPanel");
            if (panel != null)
            {
                var a = panel.GetComponent<Animator>();
                sb.AppendLine($"KnightPanel at {panel.transform.position} facing {(panel.transform.right.x > 0 ? "right" : "left")} isWalk {a.GetBool("isWalk")} isAttack {a.GetBool("isAttack")} isJump {a.GetBool("isJump")}");
            }
            foreach (string tag in new[] { "Monster", "Boss" })
                foreach (GameObject m in GameObject.FindGameObjectsWithTag(tag))
                {
                    var mc = m.GetComponent<MonsterConRoot>();
                    // The null-conditional reads let a tagged object without MonsterConRoot or
                    // AniMngRoot print blanks instead of failing.
                    sb.AppendLine($"{tag.ToLower()} {m.name} at {m.transform.position} anim {m.GetComponent<AniMngRoot>()?.CurrentAni} HP {mc?.currentHP}/{mc?.HP}");
                }
        }
        else
        {
            GameObject go = Engine.FindPath(path);
            if (go == null) return "no such object: " + path + "\n";
            Describe(go, 0, sb);
        }
        return sb.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder sb)
    {
        // An inactive object is left out together with all its children, since the recursion below
        // is never reached.
        if (!go.activeSelf) return;
        var parts = new System.Collections.Generic.List<string>();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text t && t.enabled && !string.IsNullOrEmpty(t.text)) parts.Add("\"" + t.text + "\"" + Tint(t.color));
            else if (c is Image i && i.enabled)
            {
                string s = i.sprite != null ? "[" + i.sprite.name + "]" : "";
                // Only partial fills are shown: an Image at fillAmount 0.25 prints fill 0.25, one
                // at 1 prints nothing for fill.
                if (i.fillAmount < 1) s += $" fill {i.fillAmount:0.00}";
                s += Tint(i.color);
                // An Image with no sprite, full fill and white colour yields an empty string and
                // is left out; Trim drops the leading space when there is no sprite.
                if (s.Length > 0) parts.Add(s.Trim());
            }
            else if (c is SpriteRenderer r && r.enabled && r.sprite != null) parts.Add("[" + r.sprite.name + "]" + Tint(r.color));
            else if (c is Toggle tg) parts.Add(tg.isOn ? "(on)" : "(off)");
            else if (c is Button b && !b.enabled) parts.Add("(disabled)");
        }
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        Transform parent = go.transform.parent;
        if (parent != null)
        {
            int same = 0, index = 0;
            // index counts same-named siblings before this one: under a parent with children A, B,
            // A the first A prints A[0] and the second A[1], while the unique B gets no suffix.
            foreach (Transform sib in parent) { if (sib == go.transform) index = same; if (sib.name == go.name) same++; }
            if (same > 1) sb.Append("[" + index + "]");
        }
        if (go.tag != "Untagged") sb.Append(" #" + go.tag);
        if (parts.Count > 0) sb.Append(": ").Append(string.Join(" ", parts));
        sb.AppendLine();
        foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, sb);
    }

    static string Tint(Color c)
    {
        // White prints nothing, so only tinted components show a colour.
        return c == Color.white ? "" : $" (colour {c.r:0.00},{c.g:0.00},{c.b:0.00},{c.a:0.00})";
    }
}
