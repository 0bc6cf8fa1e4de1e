/*
 * Loses health to each Damage message and, at zero or less, lowers the count of the PopBlock above
 * it and destroys itself. Touching a Player-tagged collider sends that object Damage.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	[SerializeField] private float health;
	[SerializeField] private float attackDamage;

	/// <summary>
	/// Reached by name through SendMessage from the sword.
	/// </summary>
	void Damage(float damage){
		health -= damage;
		if(health <= 0){
			GetComponentInParent<PopBlock>().decrease();
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			other.gameObject.SendMessage("Damage", attackDamage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
