// Does the engine's part for the game: builds the scenes' objects in code, then reads standard
// input, one line a frame of 0.1 s, and prints what the game shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registration order is the build index: Menu is 0 and Level_01 is 1, which Status prints as
/// "scene 0" or "scene 1". The rooms are only ever loaded by name.
/// </summary>
public static class Game {
	static AudioMixer mixer;
	/// <summary>
	/// Status lists these names after "shown:", keeping this order, for each one with an active
	/// object. So a paused level prints "Options Window PauseCanvas".
	/// </summary>
	static string[] screens = { "Options Window", "Credits Window", "Help Window", "PauseCanvas", "DeathCanvas", "LoadingScreen" };

	static Game() {
		SceneManager.Add("Menu", MenuScene);
		SceneManager.Add("Level_01", LevelScene);
		SceneManager.Add("Room_01", Room01);
		SceneManager.Add("Room_02", Room02);
	}

	public static void Main() {
		Console.WriteLine(Start());
		string line;
		// Start's status prints first. The loop ends when input runs out or a script has called
		// Application.Quit, as the menu's Exit does.
		while(!Application.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine(Step(line));
		}
	}

	/// <summary>
	/// Loads the main menu and runs its first frame. The mixer is an asset: its levels stay
	/// across scenes.
	/// </summary>
	public static string Start() {
		// With the invariant culture, float.Parse and ToString use a dot on any machine, so "0.5"
		// and "-5" read the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Each Start makes a new mixer at music -10 and effects 0, so every test begins from the
		// same levels. Both Volume windows built in one run share it.
		mixer = new AudioMixer { exposed = { ["MusicVol"] = -10f, ["SfxVol"] = 0f } };
		// Cleared here because the tests call Start again after a run that ended through Exit.
		Application.quit = false;
		// LoadScene only records the index. The Step below is the frame that destroys every object
		// and builds the menu before any script runs.
		SceneManager.LoadScene(0);
		return Step("");
	}

	/// <summary>
	/// One line of input: what is held (Fire1, Horizontal=1), `click NAME METHOD [NUMBER]` or
	/// `touch A B`; then one frame.
	/// </summary>
	public static string Step(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// An empty line holds nothing, and a new set each line makes input last one frame: "Fire1"
		// followed by "" reads as pressed, then released.
		Dictionary<string, float> held = new Dictionary<string, float>();
		// A click or touch line with fewer than three words falls through to the held branch,
		// where its words count as held names.
		if(words.Length > 2 && words[0] == "click") {
			GameObject target = Found(words[1]);
			if(target && words.Length > 3) {
				// The fourth word reaches the method as a float, so "click Volume SetMusicLvl -5"
				// calls SetMusicLvl(-5). A method that is not there is reported, not thrown.
				target.SendMessage(words[2], float.Parse(words[3]), SendMessageOptions.RequireReceiver);
			}
			else if(target) {
				target.SendMessage(words[2], SendMessageOptions.RequireReceiver);
			}
		}
		else if(words.Length > 2 && words[0] == "touch") {
			GameObject a = Found(words[1]), b = Found(words[2]);
			if(a && b) {
				// Each side gets the other's collider, as a physics contact tells both.
				a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
			}
		}
		else {
			foreach(string word in words) {
				string[] axis = word.Split('=');
				// "Horizontal=1" holds that axis at 1, and a bare "Jump" holds Jump at 1. A name
				// given twice keeps its last value.
				held[axis[0]] = axis.Length > 1 ? float.Parse(axis[1]) : 1;
			}
		}
		// Held before the frame, so this frame's Update reads this line's input.
		Input.Hold(held);
		Engine.Frame(0.1f);
		return Status();
	}

	static GameObject Found(string name) {
		GameObject found = GameObject.Find(name);
		if(!found) {
			Console.WriteLine(name + " is not there");
		}
		return found;
	}

	static string Status() {
		string status = "scene " + Application.loadedLevel;
		GameObject player = GameObject.Find("Player");
		if(player) {
			// Hearts are read left to right by x. Each gives the character after "Hearts_" in its
			// tag, so Full, Half and Empty print as F, H and E, for example "FFE".
			string hearts = string.Concat(GameObject.Find("Health").transform.children.OrderBy(h => h.position.x).Select(h => h.gameObject.tag[7]));
			status += " | player " + Show(player.transform.position) + " health " + player.GetComponent<Player>().currentHealth + " hearts " + hearts
				+ " | camera " + Show(Camera.main.transform.position) + " | story " + GameObject.Find("Story").GetComponent<Animator>().GetFloat("Story");
		}
		// Room_02's own Animator holds the door state, so doors show only after that room has
		// loaded.
		GameObject doors = GameObject.Find("Room_02");
		if(doors) {
			Animator anim = doors.GetComponent<Animator>();
			status += " | doors " + anim.GetInteger("EnemyCount") + (anim.GetBool("PlayerInRoom") ? " player in" : "");
		}
		return status + " | time " + Time.timeScale + (ScreenShake.isShaking ? " | shaking" : "") + " | shown:" + string.Concat(screens.Where(s => GameObject.Find(s)).Select(s => " " + s));
	}

	static string Show(Vector3 v) {
		// "0.##" gives at most two decimals and drops trailing zeros: 0.75 prints as "0.75", 0.5
		// as "0.5" and 0 as "0". The z value is left out.
		return "(" + v.x.ToString("0.##") + ", " + v.y.ToString("0.##") + ")";
	}

	/// <summary>
	/// The object is parented without keeping its world position, then placed, so x and y are
	/// local. Make("Bush", room, "Bush", 3, 2) sits at (3, 2) from its room.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0) {
		GameObject made = new GameObject(name);
		made.tag = tag;
		if(parent != null) {
			made.transform.SetParent(parent.transform, false);
		}
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	/// <summary>
	/// Kept inactive, so Find, Status and the frame skip the prefab itself; only its Instantiate
	/// copies take part.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		GameObject prefab = Make(name, null, tag);
		prefab.SetActive(false);
		return prefab;
	}

	static void Volume(GameObject window) {
		GameObject volume = Make("Volume", window);
		Engine.Set(volume.AddComponent<MixLevels>(), "masterMixer", mixer, "musicSlider", Make("MusicSlider", volume).AddComponent<Slider>(), "sfxSlider", Make("SfxSlider", volume).AddComponent<Slider>());
	}

	static void MenuScene() {
		Make("Menu").AddComponent<Menu>();
		Volume(Make("Options Window"));
		Make("Credits Window");
	}

	static void LevelScene() {
		GameObject player = Make("Player", null, "Player");
		Player script = player.AddComponent<Player>();
		// Serialized fields are filled by name, as a scene would fill them. currentHealth 3 gives
		// the three full hearts the tests start from, and speed 5 moves 0.5 in a 0.1 s frame.
		Engine.Set(script, "attackStandTime", 0.3f, "deathAnimTime", 1f, "dropChanceHealthPack", 1f, "attackDamage", 1f, "speed", 5f, "invincibleTime", 1f, "currentHealth", 3f,
			"shakeAmplitude", 0.2f, "shakeDuration", 0.5f, "attackSound", new AudioClip("attack"), "blockSound", new AudioClip("block"), "deathSound", new AudioClip("death"), "walkGrassSound", new AudioClip("walk"));
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Collider2D>();
		GameObject sword = Make("Sword", player);
		sword.AddComponent<Collider2D>().isTrigger = true;
		GameObject pack = Prefab("HealthPack", "Untagged");
		pack.AddComponent<Collider2D>().isTrigger = true;
		Engine.Set(pack.AddComponent<HealthPack>(), "healValue", 1f);
		Engine.Set(sword.AddComponent<Sword>(), "healthPack", pack);

		GameObject shieldholder = Make("Shieldholder", null, "Shieldholder");
		foreach(char side in "NESW") {
			GameObject shield = Make("Sh_" + side, shieldholder);
			shield.AddComponent<Shield>();
			shield.AddComponent<Collider2D>().isTrigger = true;
		}
		GameObject health = Make("Health");
		health.AddComponent<Image>();
		Engine.Set(health.AddComponent<HeartContainer>(), "_full", Prefab("Heart_Full", "Hearts_Full"), "_half", Prefab("Heart_Half", "Hearts_Half"),
			"_empty", Prefab("Heart_Empty", "Hearts_Empty"), "heartGap", 1f, "_player", script);

		Make("DeathCanvas");
		GameObject pause = Make("PauseCanvas");
		pause.AddComponent<UIButton>();
		Volume(Make("Options Window", pause));
		Make("Help Window", pause);
		GameObject story = Make("Story");
		story.AddComponent<Story>();
		story.AddComponent<Animator>();
		// These names must match the scenes registered in the static constructor, because
		// LoadSceneAsync finds a scene by its name.
		Engine.Set(Make("LoadLevel_01").AddComponent<LoadLevel_01>(), "rooms", new[] { "Room_01", "Room_02" }, "loadingScreen", Make("LoadingScreen"));
		GameObject camera = Make("MainCamera", null, "MainCamera");
		// The z of -10 stays, because CameraMovement keeps the camera's own z. The MainCamera tag
		// is what Camera.main looks for.
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 5;
		camera.AddComponent<CameraMovement>();
		Make("Shake", camera).AddComponent<ScreenShake>();
	}

	static GameObject RoomObject(string name, float x) {
		// Rooms are 30 wide, so Room_01 at x 0 and Room_02 at x 30 lie side by side.
		GameObject room = Make(name, null, "Untagged", x);
		room.AddComponent<Room>().Size = new Vector2(30, 20);
		room.AddComponent<Collider2D>().isTrigger = true;
		return room;
	}

	static void Room01() {
		GameObject bush = Make("Bush", RoomObject("Room_01", 0), "Bush", 3, 2);
		bush.AddComponent<Animator>();
		bush.AddComponent<Collider2D>();
	}

	static void Room02() {
		GameObject room = RoomObject("Room_02", 30);
		// The enemies are made children of this room because they reach PopBlock through
		// GetComponentInParent when they die.
		room.AddComponent<PopBlock>();
		room.AddComponent<Animator>();
		GameObject enemy = Make("Enemy", room, "Enemies", 5, 3);
		Engine.Set(enemy.AddComponent<Enemy>(), "health", 2f, "attackDamage", 1f);
		enemy.AddComponent<Collider2D>();
		GameObject shot = Prefab("Projectile", "Projectile");
		Engine.Set(shot.AddComponent<Projectile>(), "speed", 4f, "damage", 0.5f, "lifeTime", 5f);
		shot.AddComponent<Collider2D>().isTrigger = true;
		GameObject shooter = Make("Enemy_02", room, "Enemies", -5, -3);
		Engine.Set(shooter.AddComponent<Enemy_02>(), "health", 2f, "fireRate", 2f, "projectile", shot);
		shooter.AddComponent<Collider2D>();
		Make("Finish", room, "Finish", 10).AddComponent<Collider2D>().isTrigger = true;
	}
}
