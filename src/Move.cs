/*
 * Moves the player and awards points. Each mouse click switches the push direction between forward
 * and right and adds one to the shared static Score.score. FixedUpdate pushes the Rigidbody along
 * that direction. Touching a PickUp trigger hides it, adds two points and spawns a CollectableText
 * copy at the player.
 */
using UnityEngine;

public class Move : MonoBehaviour {
    public float rotdegree;
    public float speed;
    private float degree;
    public Vector3 currentPos;
    public bool changeDirection;
    public int count;

    public GameObject CollectableText;

	// Use this for initialization
	void Start () {
        currentPos = Vector3.zero;
    }
	
	// Update is called once per frame
	void Update () {
       if(Input.GetMouseButtonDown(0)){
            // currentPos starts at zero, which is not forward, so the first click sets forward and
            // later clicks alternate.
            if(currentPos == Vector3.forward)
            {
                currentPos = Vector3.right;
            }
            else
            {
                currentPos = Vector3.forward;
            }
            Score.score++;
        }
    }

    void FixedUpdate()
    {
        Rigidbody oBody = GetComponent<Rigidbody>();
        oBody.AddForce(currentPos*speed*Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "PickUp")
        {
            other.gameObject.SetActive(false);
            count++;
            Score.score +=2;

            GameObject newtext = Instantiate(CollectableText);
            newtext.transform.position = this.transform.position;
        }
    }
}
