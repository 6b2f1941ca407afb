// Stand-in for the gamepad library, written for this project from what its scripts and host call.
// It reads no device: the host sets each pad's sticks and buttons before a frame.
using System.Collections.Generic;
using UnityEngine;

namespace GamepadInput
{
    public static class GamePad
    {
        public enum Index { Any, One, Two, Three, Four }

        public enum Axis { LeftStick, RightStick, Dpad }

        public enum Button { A, B, LeftShoulder, RightShoulder }

        static readonly Vector2[,] s_axes = new Vector2[5, 3];
        static readonly bool[,] s_held = new bool[5, 4];
        static readonly Dictionary<(int, Button), int> s_changed = new Dictionary<(int, Button), int>();

        /// <summary>
        /// Stand-in only: the host sets a stick or the D-pad of a pad.
        /// </summary>
        public static void SetAxis(Axis axis, Index controlIndex, Vector2 value)
        {
            s_axes[(int)controlIndex, (int)axis] = value;
        }

        /// <summary>
        /// Stand-in only: the host presses or releases a button of a pad.
        /// </summary>
        public static void SetButton(Button button, Index controlIndex, bool pressed)
        {
            int pad = (int)controlIndex;
            if (s_held[pad, (int)button] != pressed)
                s_changed[(pad, button)] = Time.frameCount;
            s_held[pad, (int)button] = pressed;
        }

        // Index.Any answers with the first pad whose stick is off centre.
        public static Vector2 GetAxis(Axis axis, Index controlIndex)
        {
            for (int pad = 1; pad <= 4; pad++)
                if (Answers(controlIndex, pad) && (s_axes[pad, (int)axis].x != 0 || s_axes[pad, (int)axis].y != 0))
                    return s_axes[pad, (int)axis];
            return new Vector2(0, 0);
        }

        public static bool GetButton(Button button, Index controlIndex)
        {
            for (int pad = 1; pad <= 4; pad++)
                if (Answers(controlIndex, pad) && s_held[pad, (int)button])
                    return true;
            return false;
        }

        // Down and Up are true only in the frame in which the button changed.
        public static bool GetButtonDown(Button button, Index controlIndex)
        {
            return Changed(button, controlIndex, true);
        }

        public static bool GetButtonUp(Button button, Index controlIndex)
        {
            return Changed(button, controlIndex, false);
        }

        static bool Changed(Button button, Index controlIndex, bool held)
        {
            int frame;
            for (int pad = 1; pad <= 4; pad++)
                if (Answers(controlIndex, pad) && s_held[pad, (int)button] == held
                    && s_changed.TryGetValue((pad, button), out frame) && frame == Time.frameCount)
                    return true;
            return false;
        }

        static bool Answers(Index controlIndex, int pad)
        {
            return controlIndex == Index.Any || (int)controlIndex == pad;
        }
    }
}
