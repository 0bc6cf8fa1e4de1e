/*
 * Describes a rectangular room; when the player enters its trigger, it tells the main camera's
 * CameraMovement to move to it.
 */
using UnityEngine;

public class Room : MonoBehaviour {
	
	public Vector2 Size;
	private Vector3 _innerBorder;
	public Vector3 BorderRight;
	public Vector3 BorderLeft;
	public Vector3 BorderUp;
	public Vector3 BorderDown;

	void Awake(){
		// Each border is the room edge pulled in by half the camera's view: orthographicSize is
		// the half height, and times the aspect it gives the half width. For example, Size.x 40
		// and size 5 at 1920x1080 give a half width of 8.89, so BorderLeft is 11.11 left of
		// centre.
		BorderLeft 	= transform.TransformPoint(new Vector3(-Size.x/2 + Camera.main.orthographicSize * Screen.width/Screen.height , 0, 0));
		BorderRight = transform.TransformPoint(new Vector3(Size.x/2 - Camera.main.orthographicSize * Screen.width/Screen.height , 0, 0));
		BorderUp    = transform.TransformPoint(new Vector3(0 , Size.y/2 - Camera.main.orthographicSize , 0));
		BorderDown  = transform.TransformPoint(new Vector3(0 , -Size.y/2 + Camera.main.orthographicSize , 0));
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(transform.position, new Vector3(Size.x, Size.y, 0));
	}

	void OnTriggerEnter2D(Collider2D coli) {
		if (coli.gameObject.tag == "Player") {
			Camera.main.GetComponent<CameraMovement>().NextRoom(this.gameObject);
		}
	}
}
