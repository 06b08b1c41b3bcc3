// Stand-in for the car of Unity's Standard Assets, only what the game's scripts use: the car's
// speed, read from its rigid body. Driving is the physics engine's part, not modelled here.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        /// <summary>
        /// The speed of the Rigidbody on this object or a parent.
        /// </summary>
        public float carSpeed
        {
            get { return GetComponentInParent<Rigidbody>().velocity.magnitude; }
        }
    }
}
