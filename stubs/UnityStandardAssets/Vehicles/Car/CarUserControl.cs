// Stand-in for the car of Unity's Standard Assets: the driver's controls, which the game's
// scripts only switch on and off.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarUserControl : MonoBehaviour
    {
    }
}
