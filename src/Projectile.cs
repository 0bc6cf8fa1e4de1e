using UnityEngine;

public class Projectile : MonoBehaviour {
	[SerializeField] private float speed;
	[SerializeField] private float damage;
	[SerializeField] private float lifeTime;
	public Vector3 direction;

	void Start(){
		Destroy(gameObject, lifeTime);
	}

	void Update(){
		transform.Translate(direction * speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			other.gameObject.SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Sent by a raised shield: the projectile flies back the way it came.
	/// </summary>
	void Reflected(){
		direction = direction * -1;
	}
}
