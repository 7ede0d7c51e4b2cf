/*
 * Moves the camera through three stages: a fixed start pose until the first click, an eased glide
 * toward the game pose, then tracking the player at a fixed offset. The camrotated flag marks the
 * last stage, and MoveAnimation reads it before allowing movement input.
 */
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class CameraFollow : MonoBehaviour {



	public GameObject Player;
	public Vector3 camStartPosition = new Vector3(1.0f,7.5f,1.0f);
	public int camStartRotationX = 40;
	public int camStartRotationY = 210;

	public Vector3 camGamePosition = new Vector3(-8.0f,14.0f,-10.0f);
	public int camGameRotationX = 48;
	public int camGameRotationY = 38;
	bool firstrun = true;

	Vector3 shouldPos;
	public Vector3 offset;
	public bool camrotated;

	public Text TTPText;


	/// <summary>
	/// firstrun is always true when Awake runs, so the camera always begins at the start pose.
	/// </summary>
	void Awake() {
		if(firstrun) {
			gameObject.transform.position = camStartPosition;
			gameObject.transform.rotation = Quaternion.Euler(camStartRotationX,camStartRotationY,0);
		}
	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && firstrun == true) {
			firstrun = false;
			TTPText.text = "Loading...";
		}


		if(firstrun == false && camrotated == false) {



			// A t of deltaTime/10 closes a small fraction of the remaining gap each frame, so the
			// glide slows as it nears the target.
			shouldPos = Vector3.Lerp(gameObject.transform.position, camGamePosition + offset, Time.deltaTime / 10);	
			gameObject.transform.position = shouldPos;


			gameObject.transform.rotation = Quaternion.Euler(camGameRotationX,camGameRotationY,0);


			// The glide stops once x reaches -3 and the camera snaps to camGamePosition; Destroy
			// on the Text removes only that component.
			if(gameObject.transform.position.x <= -3) {
				gameObject.transform.position = camGamePosition;
				camrotated = true;
				Destroy(TTPText);
			}


		}









		if(camrotated == true) {
			// Time.time as the blend weight is clamped to 1 after the first second, so from then
			// on the camera sits exactly at Player plus offset every frame.
			shouldPos = Vector3.Lerp(gameObject.transform.position, Player.transform.position + offset, Time.time);
			gameObject.transform.position = shouldPos;
		}

	}
}
