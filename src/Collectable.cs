/*
 * Spins a pickup each physics step about (15, 90, 15) degrees per second, scaled by speed.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

	public float speed;

	void FixedUpdate() {
		transform.Rotate(new Vector3(15, 90, 15) * Time.deltaTime * speed);
	}
}
