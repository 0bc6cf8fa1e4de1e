/*
 * Steps the Animator's Story value by one on each Jump release while not loading. Reaching 4 ends
 * the opening story, reaching 8 loads scene 0, and PlayEndStory resumes stepping for the ending.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Story : MonoBehaviour{
	public static bool IsPlayingStory;

	Animator anim;

	void Start(){
		anim = this.gameObject.GetComponent<Animator>();
		IsPlayingStory = true;
		anim.SetBool("End", false);
	}

	void Update(){
		if(Input.GetButtonUp("Jump") && !LoadLevel_01.isLoading && IsPlayingStory){
			anim.SetFloat("Story", anim.GetFloat("Story") + 1);
			Debug.Log("watt");
		}

		if(anim.GetFloat("Story") == 4){
			IsPlayingStory = false;
		}

		if(anim.GetFloat("Story") == 8){
			SceneManager.LoadScene(0);
		}
	}

	public void PlayEndStory(){
		anim.SetFloat("Story", anim.GetFloat("Story") + 1);
		IsPlayingStory = true;
		anim.SetBool("End", true);
	}
}
