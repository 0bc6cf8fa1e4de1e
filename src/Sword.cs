/*
 * Sword hitbox that deals Player.AD to Enemies-tagged colliders that aren't triggers, and cuts
 * down bushes, which may drop a health pack.
 */
using UnityEngine;

public class Sword : MonoBehaviour {
    [SerializeField] private GameObject healthPack;
    
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Enemies" && !other.isTrigger) { 
            other.gameObject.SendMessage("Damage", Player.AD, SendMessageOptions.DontRequireReceiver);
        }
        else if(other.gameObject.tag == "Bush"){
            other.GetComponent<Animator>().SetBool("death",true);
            Destroy(other.gameObject, 1);
            Drop(healthPack, other);
        }
    }

    private void Drop(GameObject item, Collider2D _other) {
      // Random.value lies in [0, 1], so a dropChance of 0.25 drops a pack on about a quarter of
      // bush hits. The pack keeps its world position under the bush's parent.
      if ( Random.value <= Player.dropChance) {
            GameObject drop = Instantiate(healthPack, _other.gameObject.transform.position, _other.gameObject.transform.rotation);
		    drop.transform.SetParent (_other.gameObject.transform.parent, true);
       }
    }
}
