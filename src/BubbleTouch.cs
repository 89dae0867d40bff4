using UnityEngine;

/// <summary>
/// Floating title bubble: keeps a constant speed, drifts in random directions and shrinks while
/// pressed.
/// </summary>
public class BubbleTouch : MonoBehaviour {
	Vector3 Scale, move = new Vector3(0,0,0);
	float maxSpeed = 1;
	bool flagTouched;
	GameObject BubbleExit;

	void Start () {
		BubbleExit = GameObject.Find("BubbleExit");
		flagTouched = false;
		/* Start movement */
		Mover();
		//Save scale
		Scale = transform.localScale;
	}
	
	void FixedUpdate () {
		//Control speed
		rigidbody.velocity = rigidbody.velocity.normalized * maxSpeed;

		//Screen touch
		if(Input.touchCount > 0){
			//To get exact touch
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch (0).position);
			RaycastHit hit;
			if(Input.GetTouch(0).phase == TouchPhase.Began &&  collider.Raycast (ray, out hit, 1000.0F) && !BubbleExit.GetComponent<BubbleExit>().flagExit){
				BubbleOnTouch();
				audio.Play();
			}
			// Restores size only if this bubble took the touch.
			if(Input.GetTouch(0).phase == TouchPhase.Ended && flagTouched){
				BubbleNotTouch();
			}
		}
	}

	//When Bubble collide with OtherBubbles, walls lose force
	void OnCollisionStay(Collision collision) {
		// Each frame of contact pushes in a new direction, so touching bubbles separate.
		Mover();
	}
	//When Bubbles are out of contact of other Bubbles
	void OnCollisionExit(Collision collision) {

	}
	//Create a random movement to the Bubble
	void NewDirection(){
		// Range upper bound is exclusive, giving 1 to 12, one per case.
		int number = Random.Range(1,13);
		switch (number) {
		case 1:
			move.Set(3.0f,10f,0f);
			break;
		case 2:
			move.Set(6f,10f,0f);
			break;
		case 3:
			move.Set(10f,0f,0f);
			break;
		case 4:
			move.Set(10f,-3,0f);
			break;
		case 5:
			move.Set(10f,-6,0f);
			break;
		case 6:
			move.Set(0f,-10,0f);
			break;
		case 7:
			move.Set(-6f,-10,0f);
			break;
		case 8:
			move.Set(-3f,-10,0f);
			break;
		case 9:
			move.Set(-10f,0f,0f);
			break;
		case 10:
			move.Set(-10f,3f,0f);
			break;
		case 11:
			move.Set(-10f,6,0f);
			break;
		case 12:
			move.Set(0f,10f,0f);
			break;
		default:
			number = Random.Range(1,13);
			break;
		}
	}
	//Change movement with few sliding
	void Mover(){
		NewDirection();
		//Random direction with constraints
		RaycastHit hit;
		float dist = 15f;
		// Retries while something lies ahead; the range shrinks by one per try, so the loop ends
		// by 15 tries.
		while(Physics.Raycast(transform.position, move, out hit, dist)){
			NewDirection();
			dist--;
		}
		//Move to front
		rigidbody.AddForce(move.normalized);
	}


	//Bubble on touch(Make smaller the bubble)
	void BubbleOnTouch(){
		flagTouched = true;
		Vector3 temp = Scale;
		// Shrinks each axis by 1/25, e.g. scale 1 becomes 0.96, always from the saved size.
		temp = new Vector3(temp.x-temp.x/25,temp.y-temp.y/25,temp.z-temp.z/25);
		transform.localScale = temp;
	}
	//Bubble with no touch(Return bubble to normal size)
	void BubbleNotTouch(){
		flagTouched = false;
		transform.localScale = Scale;
	}
}
