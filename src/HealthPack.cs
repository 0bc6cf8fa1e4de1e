/*
 * Heals a touching Player-tagged collider by healValue, then destroys itself.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour {
	[SerializeField] private float healValue;

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			other.GetComponent<Player>().Heal(healValue);
			Destroy(gameObject);
		}
	}
}
