using UnityEngine;

public class CameraMovement : MonoBehaviour {
	private Room currentRoom;

	/// <summary>
	/// Called by the room that the player enters.
	/// </summary>
	public void NextRoom(GameObject room){
		currentRoom = room.GetComponent<Room>();
	}

	void Update(){
		// Follows the player, kept inside the borders of the room it is in; z stays the camera's.
		if(currentRoom != null){
			float x = Mathf.Clamp(Player.playerTransform.position.x, currentRoom.BorderLeft.x, currentRoom.BorderRight.x);
			float y = Mathf.Clamp(Player.playerTransform.position.y, currentRoom.BorderDown.y, currentRoom.BorderUp.y);
			transform.position = new Vector3(x, y, transform.position.z);
		}
	}
}
