/*
 * In-game UI button handlers that reload the current level, go to scene 0, resume, and toggle a
 * Help window found by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIButton : MonoBehaviour {
    private GameObject help;
    private bool _helpActive;

    void Awake(){
        help = GameObject.Find("Help Window");
        help.SetActive(false);
        _helpActive = false;
    }

	public void Restart(){
		SceneManager.LoadScene(Application.loadedLevel);
	}

	public void toMainMenu(){
		SceneManager.LoadScene(0);
	}

	public void Resume(){
		// Player.PauseToggle picks this up on the next frame, restoring time and hiding the pause
		// canvas.
		Player.pauseActive = false;
	}

    public void HelpMenu(){
		_helpActive = !_helpActive;
        help.SetActive(_helpActive);
	}
}
