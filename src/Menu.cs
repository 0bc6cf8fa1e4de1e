/*
 * Main-menu button handlers for quitting, starting scene 1 and global mute, plus toggling an
 * options window and a credits window that Awake finds by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour{
	

	private GameObject options;
	private bool _optionActive;

	private GameObject credits;
	private bool _creditsActive;

	void Awake(){
		// Player sets timeScale to 0 when pausing, dying or finishing, so the menu restores it.
		Time.timeScale = 1f;
		options = GameObject.Find("Options Window");
		options.SetActive(false);
		_optionActive = false;

		credits = GameObject.Find("Credits Window");
		credits.SetActive(false);
		_creditsActive = false;
	}
	public void Exit(){
		Application.Quit();
	}
	public void StartTestLevel(){
		SceneManager.LoadScene(1);
	}
	public void Mute(){
		AudioListener.volume = 0f;
	}

	public void UnMute(){
		AudioListener.volume = 1f;
	}
	
	public void OptionsMenu(){
		// Each toggle first closes the other window, so at most one is open at a time.
		if(_creditsActive){
			CreditsWindow();
		}
		_optionActive = !_optionActive;	
		options.SetActive(_optionActive);
	}

	public void CreditsWindow(){
		if(_optionActive){
			OptionsMenu();
		}
		_creditsActive = !_creditsActive;
		credits.SetActive(_creditsActive);
	}
}
