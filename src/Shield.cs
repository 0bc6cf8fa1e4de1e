/*
 * Tells any Projectile-tagged object touching the shield to run its Reflected handler.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Projectile") {
			other.gameObject.SendMessage("Reflected", SendMessageOptions.DontRequireReceiver);
		}
	}
}
