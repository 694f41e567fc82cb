/*
 * Drives the game from typed commands. The constructor shares the writer with Engine, resets it,
 * builds the prefabs before registering the scene builders that read them, loads the intro scene
 * and steps one frame. Run then passes each input line to Execute until input ends, a quit command
 * is read or the game asks to quit. Every action command echoes itself, injects input or sends
 * OnClick, and steps the engine. Show prints the active object tree with the text, sprite, colour,
 * animation state and position it finds on each object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part: builds the prefabs, registers the scene builders, loads IntroScene and runs
/// frames on typed commands (wait, tap, key, click, show, quit).
/// </summary>
public class Host
{
    private readonly TextWriter _out;

    public Host(TextWriter output)
    {
        _out = output;
        // Engine writes to the same writer, so engine prints and command echoes come out in one
        // stream in frame order.
        Engine.Out = output;
        Engine.Reset();
        // Must come before the scene builders run, because Scenes reads the static fields that
        // Build fills, such as Prefabs.ExitPopup.
        Prefabs.Build();
        Scenes.Register();
        SceneManager.LoadScene(SCENE_TYPE.IntroScene.ToString());
        // One step after the load, so the intro scene has run a frame before the first command is
        // read.
        Engine.Step();
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    public void Run(TextReader input)
    {
        string line;
        // Quit is tested before reading, so a quit requested during a frame ends the loop without
        // consuming another line.
        while (!Quit && (line = input.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    public bool Execute(string line)
    {
        // Splits at the first space only: "click Btn Start" gives the command "click" and the
        // argument "Btn Start". "wait  0.5" gives " 0.5", which is trimmed to "0.5" on the next
        // line.
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string argument = parts.Length > 1 ? parts[1].Trim() : "";
        // Blank lines and lines starting with # are skipped without an echo, and return true so a
        // script's comments never stop Run.
        if (parts[0].Length == 0 || parts[0].StartsWith("#"))
        {
            return true;
        }
        _out.WriteLine("> " + line.Trim());
        switch (parts[0])
        {
            case "wait":
                float seconds;
                // The invariant culture makes "0.5" parse the same whatever the system locale is.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    _out.WriteLine("usage: wait SECONDS");
                    break;
                }
                // The frame count is seconds divided by the frame time, rounded, so a wait shorter
                // than half a frame steps nothing. The loop also stops as soon as a frame requests
                // quit.
                for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Quit; i++)
                {
                    Engine.Step();
                }
                break;
            case "tap":
                Input.PressMouseButton();
                Engine.Step();
                break;
            case "key":
                KeyCode key;
                // Case-insensitive, so "key escape" matches KeyCode.Escape. Enum.TryParse also
                // accepts a number and takes it as the enum value.
                if (!Enum.TryParse(argument, true, out key))
                {
                    _out.WriteLine("unknown key: " + argument);
                    break;
                }
                Input.PressKey(key);
                Engine.Step();
                break;
            case "click":
                // Only active objects are found, so a button under an inactive parent reports as
                // missing until the parent is shown.
                GameObject target = GameObject.Find(argument);
                if (target == null)
                {
                    _out.WriteLine("no active object named " + argument);
                    break;
                }
                // UIButton answers OnClick by calling its configured method on its target, as
                // wired by Make.Button.
                target.SendMessage("OnClick");
                Engine.Step();
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                _out.WriteLine("commands: wait SECONDS, tap, key NAME, click NAME, show, quit");
                break;
        }
        // A command that made the game request quit ends Run, even though it was not the quit
        // command.
        return !Quit;
    }

    private void Show()
    {
        _out.WriteLine("scenes: " + string.Join(", ", Engine.LoadedSceneNames()));
        foreach (GameObject root in Engine.LoadedRoots().Where(go => go.activeSelf))
        {
            Show(root.transform, 1);
        }
    }

    /// <summary>
    /// Indents two spaces per level, and roots start at depth 1. Each known component adds a suffix
    /// to the line. Children are visited only when activeSelf is true, so an inactive object hides
    /// its whole subtree.
    /// </summary>
    private void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        string line = new string(' ', depth * 2) + go.name;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            line += " \"" + label.text + "\"";
        }
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null)
        {
            line += " \"" + mesh.text + "\"";
        }
        UI2DSprite sprite = go.GetComponent<UI2DSprite>();
        if (sprite != null && sprite.sprite2D != null)
        {
            line += " sprite=" + sprite.sprite2D.name;
        }
        UISprite uiSprite = go.GetComponent<UISprite>();
        if (uiSprite != null)
        {
            line += " color=" + Hex(uiSprite.color);
        }
        Camera camera = go.GetComponent<Camera>();
        if (camera != null)
        {
            line += " background=" + Hex(camera.backgroundColor);
        }
        Animator animator = go.GetComponent<Animator>();
        // The animation state is skipped while the animator is disabled, as the intro logo's
        // animator is when built.
        if (animator != null && animator.enabled && animator.CurrentState != null)
        {
            line += " anim=" + animator.CurrentState;
        }
        // Position is printed only for objects with 2D physics, such as the player, platforms and
        // gold.
        if (go.GetComponent<BoxCollider2D>() != null || go.GetComponent<Rigidbody2D>() != null)
        {
            line += " at " + t.position;
        }
        _out.WriteLine(line);
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
            {
                Show(child, depth + 1);
            }
        }
    }

    private static string Hex(Color c)
    {
        // Each channel is scaled to 0–255 and rounded. For example, r=1, g=0.5, b=0 gives 255, 128
        // and 0, which prints as "#ff8000".
        return string.Format("#{0:x2}{1:x2}{2:x2}", (int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255));
    }

    public static void Main()
    {
        var host = new Host(Console.Out);
        host.Run(Console.In);
    }
}
