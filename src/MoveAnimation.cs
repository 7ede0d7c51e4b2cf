/*
 * Drives the player. Once the camera has settled, each click turns the heading between +z and +x
 * and adds a point, and from the first click on FixedUpdate keeps moving the player along that
 * heading. It also raises speed at score thresholds, checks for ground below with a ray, counts
 * physics steps spent off it, and handles pickups.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class MoveAnimation : MonoBehaviour {

	public Vector3 currentPos;
	public Quaternion currentRot;

	public bool firstinput;

	Animator anim;
	Rigidbody rb;
	Animator gameOverAnim;


	public int count;
	public GameObject CollectableText;
	public GameObject GameOverText;
	public GameObject SpeedUpText;
	public float timeoutofarea; 

	public bool isinplayarea = true;

	bool walking;
	public float speed = 5;

	CameraFollow camfollowscript;
	bool camready;
	GameObject cam;

	// Use this for initialization
	void Start () {
		// currentPos starts as the world position, so unless that equals Vector3.forward, the
		// first click takes the else branch and heads along +z.
		currentPos = gameObject.transform.position;
		currentRot = gameObject.transform.rotation;
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody>();
		gameOverAnim = GameOverText.GetComponent<Animator>();
		cam = GameObject.FindWithTag("MainCamera");
		camfollowscript = cam.GetComponent<CameraFollow>();
	}
	
	// Update is called once per frame
	void Update () {


	camready = camfollowscript.camrotated;
	
		// Clicks steer only while the body is kinematic, the GameOver flag is unset and
		// CameraFollow has reached its follow stage.
		if(Input.GetMouseButtonDown(0) && rb.isKinematic == true && gameOverAnim.GetBool("GameOver") == false && camready == true) {
			

			if(currentPos == Vector3.forward) {
				currentRot = Quaternion.LookRotation(Vector3.right);
				currentPos = Vector3.right;
			}

			else {
				currentPos = Vector3.forward;
				currentRot = Quaternion.LookRotation(Vector3.forward);

			}
			Score.score++;
			firstinput = true;
			walking = true;
		}

		if(gameOverAnim.GetBool("GameOver") == true) {
			walking = false;
		}


		if (gameObject.transform.position.y > 0) {
			
		


			// All thresholds are checked in the same frame, so a click at score 60 with speed 5
			// passes each check in turn, ends at speed 10 and spawns five SpeedUpText copies.
			if(Score.score >= 15 && Input.GetMouseButtonDown(0) && speed < 6) {
				speed = 6;
				GameObject newSpeedUp = Instantiate (SpeedUpText);
				newSpeedUp.transform.position = gameObject.transform.position;
			}

			if(Score.score >= 30 && Input.GetMouseButtonDown(0) && speed < 7) {
				speed = 7;
				GameObject newSpeedUp = Instantiate (SpeedUpText);
				newSpeedUp.transform.position = gameObject.transform.position;
			}


			if(Score.score >= 40 && Input.GetMouseButtonDown(0) && speed < 8) {
				speed = 8;
				GameObject newSpeedUp = Instantiate (SpeedUpText);
				newSpeedUp.transform.position = gameObject.transform.position;
			}

			if(Score.score >= 50 && Input.GetMouseButtonDown(0) && speed < 9) {
				speed = 9;
				GameObject newSpeedUp = Instantiate (SpeedUpText);
				newSpeedUp.transform.position = gameObject.transform.position;
			}

			if(Score.score >= 60 && Input.GetMouseButtonDown(0) && speed < 10) {
				speed = 10;
				GameObject newSpeedUp = Instantiate (SpeedUpText);
				newSpeedUp.transform.position = gameObject.transform.position;
			}

		}

	}

	void FixedUpdate () {


		if(firstinput == true) {
			// Lerping toward one heading unit ahead with t = deltaTime*speed moves speed*deltaTime
			// per step, for example 5 × 0.02 = 0.1 units.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, gameObject.transform.position + currentPos ,Time.deltaTime * speed);
			gameObject.transform.rotation = currentRot;
		}

		
		Animating();

		Raycasting();

		if(isinplayarea == false) {
			// timeoutofarea counts physics steps spent off the ground and goes back to 0 as soon
			// as ground is found again.
			timeoutofarea++;
		}

		else {
			timeoutofarea = 0;
		}

		



	}
	void Raycasting() {
		Vector3 down = gameObject.transform.TransformDirection(Vector3.down);
	    	RaycastHit hit = new RaycastHit();
		Vector3 offset = new Vector3(0,1,0);

        	Debug.DrawRay(gameObject.transform.localPosition + offset, down);
        	// The ray starts one unit above the player and reaches 10 units. A hit on anything not
        	// tagged Terrain leaves isinplayarea as it was, and no hit sets it to false.
        	if (Physics.Raycast(gameObject.transform.localPosition + offset, down, out hit, 10)) {
            		if (hit.transform.tag == "Terrain") {
                	isinplayarea = true;
            	}
            }
        	else {
            		isinplayarea = false;
        	}
    }




	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag == "PickUp") {
			ParticleSystem pickupPart = other.GetComponentInChildren<ParticleSystem>();
			pickupPart.Play();
			// The meshes are hidden instead of the pickup being destroyed, so its child particles
			// can still play.
			MeshRenderer[] meshRenderers = other.GetComponentsInChildren<MeshRenderer>();
 			 foreach (MeshRenderer renderer in meshRenderers)
  			 {
    				 renderer.enabled = false;
  			 }

			count = count + 1;
			// A pickup is worth two points and spawns a floating CollectableText at the player.
			Score.score += 2;
			GameObject pickupText = Instantiate (CollectableText);
			pickupText.transform.position = gameObject.transform.position;
		}

	}


	void Animating() {
		anim.SetBool("IsWalking", walking);
	}


}
