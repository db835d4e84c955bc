/*
 * Drives a patrolling enemy that runs at constant speed, turns around when it hits something from
 * the side, hops when it turns, and explodes in lava. Collision callbacks only set flags;
 * FixedUpdate applies the jump and velocity on the next physics step.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	private bool jump = false;
	private bool directionLeft = true;
	private bool canJump = true;	
	private float seconds;

	private Animator animator;

	// Use this for initialization
	void Start () {
		seconds = 0;
		animator = gameObject.GetComponent<Animator> ();
	}
	
	void FixedUpdate () {
		if ( canJump && jump ) {
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, 1500));	
			canJump = false;		
		} 
		jump = false;
		Vector2 vel = GetComponent<Rigidbody2D> ().velocity;
		vel.x = directionLeft ? -10 : 10;
		// For the enemy, a positive localScale.x means facing left, and the sign is flipped
		// whenever it disagrees with directionLeft.
		if(( transform.localScale.x > 0 && !directionLeft ) || ( transform.localScale.x < 0 && directionLeft ) ){
			Vector3 ls = transform.localScale;
			ls.x *= -1;
			
			transform.localScale = ls;
		}
		GetComponent<Rigidbody2D> ().velocity = vel;

		// State 1 is rising, 3 is falling and 0 is level, with a dead zone of 0.1.
		if (GetComponent<Rigidbody2D> ().velocity.y > 0.1) {
			animator.SetInteger ("state", 1);		
		} else if (GetComponent<Rigidbody2D> ().velocity.y < -0.1) {
			animator.SetInteger ("state", 3);		
		}  else {
			animator.SetInteger ("state", 0);		
		}
	}
	
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D coll) {
		bool lastDirection = directionLeft;
		try {

			if (coll.gameObject == null)
				return;
			if (coll.gameObject.tag == "Block" || coll.gameObject.tag == "Enemy" 
				|| coll.gameObject.tag == "Finish") {
				// The other object's top is above this one's bottom, allowing 0.01 of tolerance,
				// so this is a side hit. A top inside that band counts as a ledge, and the enemy
				// is lifted onto it.
				if (coll.gameObject.GetComponent<Renderer>().bounds.max.y > GetComponent<Renderer>().bounds.min.y - 0.01) {
					if(coll.gameObject.GetComponent<Renderer>().bounds.max.y <= GetComponent<Renderer> ().bounds.min.y ){
						Vector3 pos = transform.position;
						pos.y += (coll.gameObject.GetComponent<Renderer>().bounds.max.y  
						          - gameObject.GetComponent<Renderer>().bounds.min.y);					
						transform.position = pos;
					}
					// Turns away from the obstacle: directionLeft becomes true when the obstacle
					// lies to the right.
					directionLeft = coll.transform.position.x > transform.position.x;					
				} else if(coll.relativeVelocity.y < -0.1){
					animator.SetInteger("state",2);
				}
			}
			if (coll.gameObject.tag == "Lava") {
				GameObject explode = Instantiate(Resources.Load<GameObject>("enemy_explode"),gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				Destroy (gameObject);
				Destroy(explode,6);		
			} 
			if (!coll.collider.isTrigger){
				canJump = true;
			}	
			if (coll.gameObject.tag == "Lose") {					
				Destroy(gameObject);
			}	
		}catch(System.Exception ex){
			Debug.Log(ex);
		}
		// A non-trigger hit has already set canJump, so any change of direction also queues a hop.
		if (lastDirection != directionLeft && canJump) {
			jump = true;
		}
	}

}
