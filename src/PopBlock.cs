/*
 * Awake counts the Enemy and Enemy_02 components under this object and passes the total to the
 * Animator's EnemyCount. decrease lowers that count by one, and the player entering sets
 * PlayerInRoom.
 */
using UnityEngine;

public class PopBlock : MonoBehaviour {
	[SerializeField] int enemyCount;
	
	Animator anim;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player") {
			anim.SetBool("PlayerInRoom", true);
		}
	}

	void Awake() {
		Enemy[] _enemie = GetComponentsInChildren<Enemy>();
		Enemy_02[] _enemie2 = GetComponentsInChildren<Enemy_02>();
		anim = this.gameObject.GetComponent<Animator>();
		enemyCount = _enemie.Length + _enemie2.Length;
		anim.SetInteger("EnemyCount", enemyCount);
	}
	public void decrease() {
		enemyCount--;
		anim.SetInteger("EnemyCount", enemyCount);
	}
}
