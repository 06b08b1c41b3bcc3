// Stand-in for the Easy Touch library, only what the game's scripts use: the simple tap event and
// the gesture it hands on. Tap is the stand-in's own call, made in the touch screen's place.
using UnityEngine;

public static class EasyTouch
{
    public static event System.Action<Gesture> On_SimpleTap;

    public static void Tap(GameObject pickedObject)
    {
        if (On_SimpleTap != null)
            On_SimpleTap(new Gesture { pickedObject = pickedObject });
    }
}

public class Gesture
{
    public GameObject pickedObject;
}
