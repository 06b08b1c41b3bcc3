// Stand-in for the Easy Touch Controls library, only what the game's scripts use: the on-screen
// buttons and sticks read by name. Press, Release and SetAxis are the stand-in's own calls, made
// in the player's place; a press or a release holds until the next frame ends.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static HashSet<string> held = new HashSet<string>();
    static Dictionary<string, int> pressed = new Dictionary<string, int>();
    static Dictionary<string, int> released = new Dictionary<string, int>();
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool GetButtonDown(string buttonName)
    {
        return pressed.TryGetValue(buttonName, out int frame) && frame == Engine.frames;
    }

    public static bool GetButton(string buttonName)
    {
        return held.Contains(buttonName);
    }

    public static bool GetButtonUp(string buttonName)
    {
        return released.TryGetValue(buttonName, out int frame) && frame == Engine.frames;
    }

    public static float GetAxis(string axisName)
    {
        return axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static void Press(string buttonName)
    {
        held.Add(buttonName);
        pressed[buttonName] = Engine.frames;
    }

    public static void Release(string buttonName)
    {
        held.Remove(buttonName);
        released[buttonName] = Engine.frames;
    }

    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }
}
