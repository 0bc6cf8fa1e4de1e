/*
 * Loads every scene listed in rooms additively, one after another, behind a loading screen. The
 * static isLoading flag stays raised until all of them finish, and Player and Story check it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel_01 : MonoBehaviour {
	public static bool isLoading;
	[SerializeField] private string[] rooms = new string[0];
	[SerializeField] private GameObject loadingScreen;
	private bool currentRoomFinish = true;

	private void Awake() {
		isLoading = true;
		loadingScreen.SetActive(true);
		LoadRooms();
	}

	private void LoadRooms() {
		StartCoroutine(LoadRoomsRoutine(rooms));
	}

	IEnumerator LoadRoomsRoutine(string[] name) {
		foreach(string room in rooms) {
			AsyncOperation loadLevel = SceneManager.LoadSceneAsync(room, LoadSceneMode.Additive);

			// Yielding each frame lets the current load progress, and the next scene only starts
			// once this one is done.
			while (!loadLevel.isDone) {
				
				Debug.Log("Loading " + room + " : " + Mathf.Round(loadLevel.progress * 100) + "%");
			yield return null;
			}
		}

		loadingScreen.SetActive(false);
		isLoading = false;
	}
}
