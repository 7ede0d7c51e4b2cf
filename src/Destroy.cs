/*
 * Sinks an object once the player has passed it by destroyDistance on x or z, and removes it below
 * y = -5. Generation writes destroyDistance and fallSpeed onto the prefab before each Instantiate.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {

	Vector3 objPos = new Vector3(0,0,0);
	Vector3 playerPos = new Vector3(0,0,0);
	Vector3 posDiff;
	GameObject Player;
	public int destroyDistance = 3;
	public int fallSpeed = 1;


	// Use this for initialization
	void Start () {
		Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(Player.activeInHierarchy == true) {
		playerPos = Player.transform.position;
		objPos = gameObject.transform.position;

		posDiff = objPos-playerPos;
		
		if(posDiff.x <= -destroyDistance || posDiff.z <= -destroyDistance) {
	
			// Lerping toward a point fallSpeed lower with t = deltaTime moves the object
			// fallSpeed*deltaTime per step, for example 1 × 0.02 = 0.02 units.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y-fallSpeed, gameObject.transform.position.z), Time.deltaTime);
		}
		
		
		if(gameObject.transform.position.y <= -5) {
			
			Destroy(gameObject);
		}
		
		
		}


	}

}
