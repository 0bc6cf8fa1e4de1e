/*
 * Draws the player's health as a row of heart objects and swaps each heart between full, half and
 * empty prefabs as damage and healing arrive. Start builds one full heart per point of the
 * player's starting health. HeartDmg and HeartHeal double their amount into half-heart steps and
 * move a cursor along the row. The state of each heart is read back from its tag (Hearts_Full,
 * Hearts_Half, Hearts_Empty), so the three prefabs must carry those tags.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartContainer : MonoBehaviour {
	[SerializeField]
	GameObject _empty;
	[SerializeField]
	GameObject _half;
	[SerializeField]
	GameObject _full;

	[SerializeField] private float heartGap;
	[SerializeField] private GameObject[] Hearts;
	[SerializeField] private Player _player;
	private int maxHealthContainer;
	private int heartContainerCount;

	void Start () {
		// There is one slot per whole point of starting health, so 3.0 gives three hearts, and
		// both the cursor and its upper limit start at the last index, 2.
		Hearts = new GameObject[(int) _player.currentHealth];
		heartContainerCount = Hearts.Length - 1;
		maxHealthContainer = Hearts.Length - 1;
		FirstLives();	
	}

	private void FirstLives(){
		for(int x = 0; x <= _player.currentHealth - 1; x++){
			GameObject heart = Instantiate(_full, new Vector3(heartGap * x, 0, 0), transform.rotation);
			heart.transform.SetParent (transform, false);
			Hearts[x] = heart;
		}
	}

	public void HeartDmg(float dmgValue){
		Debug.Log(heartContainerCount);
		// Each point of damage is two half-heart steps, so HeartDmg(1) turns the current heart
		// from full to half, then from half to empty.
		HeartDmgInternal(2 * dmgValue);
	}

	public void HeartHeal(float healValue){
		HeartHealInternal(2 * healValue);
	}

	void HeartDmgInternal(float dmgValueInternal){
		for(int x = 0; x < dmgValueInternal; x++)
		{
		//Flick dmg through Hearts
		//is full, turn half
		//is half, turn empty
		//empty, update Index
			if(Hearts[heartContainerCount].CompareTag("Hearts_Full")){
				Debug.Log("first dmg");
				UpdateUi(_half);
			}
			else if(Hearts[heartContainerCount].CompareTag("Hearts_Half")){
				Debug.Log("second dmg");
				UpdateUi(_empty);
			}
			else if(Hearts[heartContainerCount].CompareTag("Hearts_Empty") && heartContainerCount > 0){
				Debug.Log("third dmg");
				heartContainerCount--;
				if(Hearts[heartContainerCount].CompareTag("Hearts_Full")){
					Debug.Log("first after third dmg");
					UpdateUi(_half);
				}
			}
		}	
	}

	void HeartHealInternal(float healValueInternal){
		for(int x = 0; x < healValueInternal; x++){
			if(Hearts[heartContainerCount].CompareTag("Hearts_Empty")){
				Debug.Log("first heal");
				UpdateUi(_half);
			}
			else if(Hearts[heartContainerCount].CompareTag("Hearts_Half")){
				Debug.Log("second heal");
				UpdateUi(_full);
			}
			else if(Hearts[heartContainerCount].CompareTag("Hearts_Full")){
				if(heartContainerCount != maxHealthContainer){
					Debug.Log("third heal");
					heartContainerCount++;
					if(Hearts[heartContainerCount].CompareTag("Hearts_Empty")){
						UpdateUi(_half);
					}
				}
			}
		}
	}

	private void UpdateUi(GameObject heartTemplate){
		// The new heart is parented first and then moved to the old heart's world position, so it
		// takes exactly that heart's place in the row.
		Vector3 temp = Hearts[heartContainerCount].transform.position;

		Destroy(Hearts[heartContainerCount]);
		Debug.Log("second");
		Hearts[heartContainerCount] = null;
		GameObject heart = Instantiate(heartTemplate, new Vector3(0, 0, 0), transform.rotation);
		heart.transform.SetParent (transform, false);
		heart.transform.position = temp;
		Hearts[heartContainerCount] = heart;
	}
}
