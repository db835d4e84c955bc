using UnityEngine;

/// <summary>
/// Moves two cloud layers against camera motion for parallax.
/// </summary>
public class cameraMove : MonoBehaviour {

	
	internal Vector3 lastpos ;
	
    private Transform bg1 ;
		
    private Transform bg2 ;

	// Use this for initialization
	void Start () {
		bg1 = transform.FindChild("CloudsLayer0");
		bg2 = transform.FindChild("CloudsLayer1");
	}
	
	
	// Update is called once per frame
	void Update () {
		
		
		// Movement since last frame, taken in the plane only.
		Vector3 diff = transform.position - lastpos;
		
		diff.z = 0;

		// The nearer layer shifts more; 8 units of camera motion moves it by 1.
		bg1.localPosition -= diff / 8f;
		bg2.localPosition -= diff / 25f;
		
		lastpos = transform.position;
	}
}
