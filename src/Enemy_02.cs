/*
 * From Start on, fires its projectile prefab at the player every fireRate seconds. Damage kills it
 * as it kills Enemy, lowering the PopBlock count.
 */
using UnityEngine;

public class Enemy_02 : MonoBehaviour {
	[SerializeField] private float health;
	[SerializeField] private float fireRate;
	[SerializeField] private GameObject projectile;

	void Start(){
		Invoke("Shoot", fireRate);
	}

	/// <summary>
	/// Shoots at the player every fireRate seconds.
	/// </summary>
	void Shoot(){
		// Rescheduled first, so the next shot stays due even if a line below throws.
		Invoke("Shoot", fireRate);
		GameObject shot = Instantiate(projectile, transform.position, transform.rotation);
		shot.GetComponent<Projectile>().direction = (Player.playerTransform.position - transform.position).normalized;
	}

	void Damage(float damage){
		health -= damage;
		if(health <= 0){
			GetComponentInParent<PopBlock>().decrease();
			Destroy(gameObject);
		}
	}
}
