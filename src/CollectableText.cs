/*
 * Floats a text upward 0.05 units per physics step and destroys it once y reaches 8.
 */
using UnityEngine;

public class CollectableText : MonoBehaviour {
	

	void FixedUpdate() {
		transform.position = new Vector3(transform.position.x , transform.position.y+0.05f, transform.position.z);

		if(transform.position.y >= 8) {
			Destroy(gameObject);
		}
	}

}
