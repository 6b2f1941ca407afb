/*
 * Drives the project's scripts from text commands. Main builds the menu, runs one frame so every
 * script wakes and starts, prints the screen, and then reads standard input until it ends. Run
 * turns each line into new gamepad or input state and calls Engine.Frame for the frames asked.
 * Each press or tilt is then undone and followed by one more frame. After every line that Run
 * understands, Screen empties Engine.log and sums up whichever menu, selection panel or match
 * objects exist, and Print writes that out indented.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GamepadInput;
using UnityEngine;

/// <summary>
/// The console host: it plays the engine's part. It builds the scenes, feeds the pads from the
/// lines typed on standard input, runs the frames and prints what the screen would show.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed in place of the screen whenever Run returns false.
    /// </summary>
    public const string Usage = "usage: A|B|up|down|left|right|dup|ddown PAD; hold PAD BUTTON FRAMES; tilt PAD left|right X Y FRAMES; key FRAMES; wait FRAMES";

    public static void Main()
    {
        // Scenes.Start must come first: it clears the engine and installs the scene builder before
        // any frame runs.
        Scenes.Start();
        // One frame before the first print, so each script's Awake and Start have run and the menu
        // shows its first state.
        Engine.Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped here because Run reads w[0], and splitting a blank line with
            // RemoveEmptyEntries gives no words at all.
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line);
            if (!Run(line))
                Console.WriteLine(Usage);
            else
                Print();
        }
    }

    /// <summary>
    /// Runs one line of input; false when the line is not understood.
    /// </summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int pad, frames;
        float x, y;
        GamePad.Button button;
        // Only the command word is lowercased, so "WAIT 3" and "Up 1" are accepted. The A and B
        // branch compares w[0] as typed, so "a 1" falls through to the usage line.
        string command = w[0].ToLowerInvariant();
        if (w.Length == 2 && command == "wait" && int.TryParse(w[1], out frames) && frames > 0)
            Frames(frames);
        else if (w.Length == 2 && command == "key" && int.TryParse(w[1], out frames) && frames > 0)
        {
            // The keyboard jump is held for the given frames and then released for one frame, so a
            // script can see both the press and the release.
            UnityEngine.Input.SetButton("Jump", true);
            Frames(frames);
            UnityEngine.Input.SetButton("Jump", false);
            Frames(1);
        }
        else if (w.Length == 2 && Pad(w[1], out pad) && (w[0] == "A" || w[0] == "B"))
            Hold(pad, w[0] == "A" ? GamePad.Button.A : GamePad.Button.B, 1);
        else if (w.Length == 2 && Pad(w[1], out pad) && new[] { "up", "down", "left", "right" }.Contains(command))
            Tilt(pad, GamePad.Axis.LeftStick, new Vector2(command == "left" ? -1 : command == "right" ? 1 : 0, command == "up" ? 1 : command == "down" ? -1 : 0), 1);
        else if (w.Length == 2 && Pad(w[1], out pad) && (command == "dup" || command == "ddown"))
            Tilt(pad, GamePad.Axis.Dpad, new Vector2(0, command == "dup" ? 1 : -1), 1);
        else if (w.Length == 4 && command == "hold" && Pad(w[1], out pad) && Enum.TryParse(w[2], true, out button) && Enum.IsDefined(button) && int.TryParse(w[3], out frames) && frames > 0)
            Hold(pad, button, frames);
        else if (w.Length == 6 && command == "tilt" && Pad(w[1], out pad) && (w[2] == "left" || w[2] == "right")
            && float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[4], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
            && int.TryParse(w[5], out frames) && frames > 0)
            Tilt(pad, w[2] == "left" ? GamePad.Axis.LeftStick : GamePad.Axis.RightStick, new Vector2(x, y), frames);
        else
            return false;
        return true;
    }

    static bool Pad(string word, out int pad)
    {
        // Only 1 to 4 are accepted because Hold and Tilt cast the number straight to
        // GamePad.Index, where 0 is Any and One to Four are 1 to 4.
        return int.TryParse(word, out pad) && pad >= 1 && pad <= 4;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    /// <summary>
    /// Holds a button of a pad for some frames, then releases it for one.
    /// </summary>
    public static void Hold(int pad, GamePad.Button button, int frames)
    {
        // In the stub, SetButton stamps the change with the current frame number, so the first
        // frame of Frames sees the press.
        GamePad.SetButton(button, (GamePad.Index)pad, true);
        Frames(frames);
        // The extra frame after the release is the one in which GetButtonUp is true. MenuEvents
        // acts on that, so without it the release would only be seen during the next command's
        // frames.
        GamePad.SetButton(button, (GamePad.Index)pad, false);
        Frames(1);
    }

    /// <summary>
    /// Holds a stick or the D-pad of a pad at a tilt for some frames, then centres it for one.
    /// </summary>
    public static void Tilt(int pad, GamePad.Axis axis, Vector2 value, int frames)
    {
        GamePad.SetAxis(axis, (GamePad.Index)pad, value);
        Frames(frames);
        // Centring and running one frame lets scripts see the stick return to rest before the next
        // command.
        GamePad.SetAxis(axis, (GamePad.Index)pad, new Vector2(0, 0));
        Frames(1);
    }

    /// <summary>
    /// What the screen would show, and what was heard and printed since the last call.
    /// </summary>
    public static List<string> Screen()
    {
        List<string> lines = new List<string>();
        // Repeated lines are told once, with their count.
        for (int i = 0, n; i < Engine.log.Count; i += n)
        {
            // Only consecutive equal entries merge. For example, "sound: SFX_Jump", "sound:
            // SFX_Jump", "scene: Game" prints as "sound: SFX_Jump x2" and "scene: Game".
            for (n = 1; i + n < Engine.log.Count && Engine.log[i + n] == Engine.log[i]; n++) { }
            lines.Add(n == 1 ? Engine.log[i] : Engine.log[i] + " x" + n);
        }
        // Clearing here makes each print show only what happened since the previous one.
        Engine.log.Clear();
        // A lookup gives null when that object does not exist in the current scene, and the checks
        // below use that to pick which parts to print.
        NavigationController navigation = UnityEngine.Object.FindObjectOfType<NavigationController>();
        PlayerSelectionScript selection = UnityEngine.Object.FindObjectOfType<PlayerSelectionScript>();
        GameManager manager = UnityEngine.Object.FindObjectOfType<GameManager>();
        if (navigation != null)
        {
            UnityEngine.UI.Image highlighted = MenuEvents.Highlighted(navigation);
            // "-" stands for a menu with no red button. Only the entries tagged "Slider" are
            // listed, which in the built menu is Volume alone, giving something like "menu: [1x1]
            // Volume 5".
            lines.Add(string.Format("menu: [{0}]  {1}", highlighted == null ? "-" : highlighted.gameObject.name,
                string.Join("  ", navigation.sliders.Where(s => s.tag == "Slider").Select(s => s.name + " " + s.GetComponent<UnityEngine.UI.Slider>().value))));
        }
        if (selection != null)
        {
            foreach (PlayerSelectionAction field in selection.PlayerAction)
                lines.Add(!field.GetActivation() ? field.name + ": press A" : string.Format("{0}: pad {1}  {2}  {3}", field.name, field.GetControlledBy(),
                    field.CharactersToSelect[field.IndexToSelect].name, field.PlayerImage.activeSelf ? "confirmed" : "choosing"));
            lines.Add("Let's Go: " + (selection.LetsGoButton.activeSelf ? "shown" : "hidden") + "  fade: " + selection.IMG_Fade.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        }
        if (manager != null)
        {
            foreach (PlayerController player in manager.players)
            {
                // The trail is a private field, read by reflection. No trail prints "none", a
                // trail with no parent was left in the world, and any other trail is still
                // attached.
                GameObject trail = Scenes.Inspect<GameObject>(player, "trail");
                lines.Add(string.Format("{0}: pad {1}  pos {2}  vel {3}  charge {4:0}  {5}  trail {6}", player.name, (int)player.gamePadIndex,
                    player.transform.position, player.sacoRigidBody.velocity, player.jumpForce, player.groundChecker.isGrounded() ? "grounded" : "in the air",
                    trail == null ? "none" : trail.transform.parent == null ? "left at " + trail.transform.position : "on"));
            }
            // A CameraFollow is assumed to exist whenever a GameManager does, as Scenes.Game
            // builds both.
            lines.Add("camera: " + UnityEngine.Object.FindObjectOfType<CameraFollow>().transform.position);
        }
        return lines;
    }

    static void Print()
    {
        foreach (string line in Screen())
            Console.WriteLine("  " + line);
    }
}
