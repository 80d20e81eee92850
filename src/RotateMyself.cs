using UnityEngine;

/// <summary>
/// Turns its object about z by speed degrees a second.
/// </summary>
public class RotateMyself : MonoBehaviour {

	public float speed;

	void Update () {
		transform.Rotate(Vector3.forward, speed * Time.deltaTime);
	}
}
