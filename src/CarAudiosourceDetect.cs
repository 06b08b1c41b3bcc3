using UnityEngine;

/// <summary>
/// Marks the car until the player first reaches it; SitInCar then removes it.
/// </summary>
public class CarAudiosourceDetect : MonoBehaviour {
}
