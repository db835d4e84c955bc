/*
 * Controls the player, who runs on their own at constant speed, turns at walls and jumps on a tap
 * or key press. Collisions set flags; Update reads input and those flags to count time or change
 * scene; FixedUpdate applies jumps and velocity. Elapsed seconds go to DataBean every frame for
 * the HUD and the completion scene, and LateUpdate keeps the camera on the player.
 */
using UnityEngine;
using System.Collections;
using GA.API;
using System;

public class PlayerController : MonoBehaviour {
	
	private bool jump = false;
	private bool lost = false;
	private bool victory = false;
	private bool directionLeft = true;
	private bool canJump = true;
	private float seconds;
	
	private GameObject dustFx;

	private Animator animator;

	private AudioSource sndPuff;
	private AudioSource sndWippy;
	private bool isSound;

	// Use this for initialization
	void Start () {
		isSound = PlayerPrefs.GetInt("soundOn") == 1;
		gameObject.AddComponent<AudioListener>();
		seconds = 0;

		// Sets cameraMove's parallax reference point to the player's start position.
		Camera.main.GetComponent<cameraMove>().lastpos = transform.position;

		dustFx = Resources.Load("gameentity/DustFX") as GameObject;
		Vector3 tmp = dustFx.transform.eulerAngles;
		tmp.x = 90;
		dustFx.transform.eulerAngles = tmp;
		animator = gameObject.GetComponent<Animator>();

		if(isSound){
			sndPuff = gameObject.AddComponent<AudioSource>();
			sndWippy = gameObject.AddComponent<AudioSource>();
			sndPuff.clip = Resources.Load("sounds/puff") as AudioClip;			
			sndWippy.clip = Resources.Load("sounds/wippy")as AudioClip;	
		}		

	}

	void FixedUpdate () {
		if ( canJump && jump ) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1700));	
			canJump = false;				
			if (isSound){
				sndWippy.Play();
			}
		} 

		// For the player, a negative localScale.x means facing left, which is the opposite of
		// Enemy.
		if( transform.localScale.x < 0 && !directionLeft || transform.localScale.x > 0 && directionLeft ) {
			Vector3 ls = transform.localScale;
			ls.x *= -1;
			transform.localScale = ls;
		}
		jump = false;
		Vector2  vel = GetComponent<Rigidbody2D> ().velocity;
		vel.x = directionLeft ? -10 : 10;
		GetComponent<Rigidbody2D> ().velocity = vel;
		
		// State 1 is set while rising faster than 0.9 and state 3 while falling faster than 4.1.
		// Otherwise only states 1 to 3 are reset to 0, so the stomp state (4) and the lose state
		// (5) stay set.
		if (GetComponent<Rigidbody2D> ().velocity.y > 0.9) {
			animator.SetInteger ("state", 1);		
		} else {
			Debug.Log ("vel Y " + GetComponent<Rigidbody2D> ().velocity.y);
			if(GetComponent<Rigidbody2D> ().velocity.y < -4.1){
				animator.SetInteger ("state", 3);		
			}  else {
				int curState = animator.GetInteger("state");
				if (curState == 1 || curState == 3 || curState == 2) {
					animator.SetInteger ("state", 0);			
				}	
			}
		}		
	}
	
	void Update () {
		// RoundToInt feeds the live counter. On victory it is overwritten with Ceil, so 12.3 s
		// shows as 12 but is recorded as 13.
		DataBean.Instance.levelSeconds = Mathf.RoundToInt(seconds);

		if (Input.GetKey(KeyCode.Escape)) {				
			Application.LoadLevel("mapselect");
		}

		// OnCollisionEnter2D sets lost and victory; after either one, seconds stops advancing.
		if (lost) {
			
			Application.LoadLevel("levellost");		
			
		} else if (victory) {
			StartCoroutine(TakeScreenshot());
			DataBean.Instance.levelSeconds = (int)Mathf.Ceil(seconds);		
		} else {
			seconds += Time.deltaTime;
			if (canJump){ 
				// This only requests the jump; FixedUpdate applies the force.
				if(Input.GetMouseButtonDown(0) || Input.anyKeyDown){
				jump = true;
				}
			}
		}	
	}


	public System.Collections.IEnumerator TakeScreenshot() {
		// Waits one frame and then loads the completion scene, which reads levelSeconds.
		yield return null;
		Application.LoadLevel ("levelcompleted");
	}

	void OnCollisionEnter2D(Collision2D coll) {
		try {
			if (coll.gameObject == null)
				return;
						
			
			if (coll.gameObject.tag == "Block") {				
				// The block's top is above the player's feet, allowing 0.01 of tolerance, so this
				// is a side hit. A top inside that band lifts the player onto the block, and the
				// player then turns away from it.
				if (coll.gameObject.GetComponent<Renderer>().bounds.max.y > GetComponent<Renderer>().bounds.min.y - 0.01f) {
					if(coll.gameObject.GetComponent<Renderer>().bounds.max.y <= GetComponent<Renderer> ().bounds.min.y){
						Vector3 pos = transform.position;
						pos.y += (coll.gameObject.GetComponent<Renderer>().bounds.max.y  
						          - gameObject.GetComponent<Renderer>().bounds.min.y);					
						transform.position = pos;						
					}					
					directionLeft = coll.transform.position.x > transform.position.x;					
				} else if(coll.relativeVelocity.y < -3.4f){
					animator.SetInteger("state",2);
					Debug.Log("velocity Y " + coll.relativeVelocity.y);
					
					GameObject dust = Instantiate(dustFx, transform.position + new Vector3(0,-1.3f,0) ,dustFx.transform.rotation) as GameObject;
					dust.layer = 25;
					Destroy(dust, 2f);
					if (isSound){
						sndPuff.Play();
					}
				}
				
			}
			if (coll.gameObject.tag == "Lava") {
				animator.SetInteger("state",5);				
				lost = true;
			}

			if (coll.gameObject.tag == "Enemy") {
				// If the enemy's top is above the player's feet, it is a side hit and the player
				// loses; otherwise the player landed on top of it.
				if (coll.gameObject.GetComponent<Renderer>().bounds.max.y > GetComponent<Renderer>().bounds.min.y) {
					animator.SetInteger("state",5);				
					lost = true;
				} else{
					animator.SetInteger("state",4);
				}
			}

			if (coll.gameObject.tag == "Finish") {
				// Touching the finish from the side only turns the player around; landing on top
				// wins.
				if (coll.gameObject.GetComponent<Renderer>().bounds.max.y > GetComponent<Renderer>().bounds.min.y) {
					directionLeft = coll.transform.position.x > transform.position.x;		
				} else {
					victory = true;					
				}
			}

			// Any solid contact, including a wall, lets the player jump again.
			if (!coll.collider.isTrigger){
				canJump = true;
			}
			
			if (coll.gameObject.tag == "Lose") {					
				lost = true;
			}

		}catch(System.Exception ex){
			Debug.Log(ex);
		}
	}

	void LateUpdate() {
		
		// Only x and y follow the player; the camera keeps its own z.
		Vector3 newPosition = Camera.main.transform.position;
		newPosition.x = transform.position.x;
		newPosition.y = transform.position.y;
		Camera.main.transform.position = newPosition;
	}
}
