using UnityEngine;

/// <summary>
/// Spins this object about its Z axis every frame, at speed degrees a second.
/// </summary>
public class ClockHome : MonoBehaviour {

	public float speed = 120f;
	void Update () {
		gameObject.transform.Rotate (new Vector3 (0, 0, speed * Time.deltaTime));
	}
}
