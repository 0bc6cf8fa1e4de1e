/*
 * Drives the game through Game.Step just as the console host does, one 0.1 s frame per line, and
 * checks the status text or components found by name. Each test begins with Game.Start, either
 * directly or through the helpers. The helpers chain the menu click and the story's Jump presses
 * to reach a playable level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's world is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game offers a player, played through the start's scenes, line by line as typed at
/// `dotnet run`, then the rules that it rests on.
/// </summary>
public class GameTests {
	/// <summary>
	/// Every line still runs a frame, but only the status after the last line is returned.
	/// </summary>
	static string Run(params string[] lines) {
		string status = null;
		foreach(string line in lines) {
			status = Game.Step(line);
		}
		return status;
	}

	static string Frames(int count) {
		return Run(Enumerable.Repeat("", count).ToArray());
	}

	static T Of<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	static string Level() {
		Game.Start();
		Game.Step("click Menu StartTestLevel");
		// The click's frame asks for the level, and two empty frames let the level and its rooms
		// build.
		return Frames(2);
	}

	static string Playing() {
		Level();
		// Each Jump is followed by an empty line, so the next one is a fresh press. Four presses
		// take the story to 4, where IsPlayingStory turns false.
		return Run("Jump", "", "Jump", "", "Jump", "", "Jump", "");
	}

	static GameObject Shot(string held) {
		// Gives up to 30 frames (3 s) against a fireRate of 2 s, so a shot appears within the
		// loop.
		for(int i = 0; i < 30 && !GameObject.Find("Projectile(Clone)"); i++) {
			Game.Step(held);
		}
		return GameObject.Find("Projectile(Clone)");
	}

	[Fact]
	public void MenuOpensOneWindowAtATimeMutesLoadsAndQuits() {
		Game.Start();
		Assert.EndsWith("shown: Options Window", Game.Step("click Menu OptionsMenu"));
		Assert.EndsWith("shown: Credits Window", Game.Step("click Menu CreditsWindow"));
		Assert.EndsWith("shown: Options Window", Game.Step("click Menu OptionsMenu"));
		// Clicking OptionsMenu while that window is open closes it, leaving nothing shown.
		Assert.EndsWith("shown:", Game.Step("click Menu OptionsMenu"));
		Run("click Menu Mute");
		Assert.Equal(0, AudioListener.volume);
		Run("click Menu UnMute");
		Assert.Equal(1, AudioListener.volume);
		Assert.StartsWith("scene 1", Run("click Menu StartTestLevel"));
		Game.Start();
		Run("click Menu Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void VolumeSlidersStartAtTheMixerAndSetIt() {
		Game.Start();
		Run("click Menu OptionsMenu");
		MixLevels volume = Of<MixLevels>("Volume");
		// -10 is the music level that Game.Start gives the mixer.
		Assert.Equal(-10, Of<Slider>("MusicSlider").value);
		Run("click Volume SetMusicLvl -5", "click Volume SetSfxLvl 3");
		float music, sfx;
		volume.masterMixer.GetFloat("MusicVol", out music);
		volume.masterMixer.GetFloat("SfxVol", out sfx);
		Assert.Equal((-5, 3), (music, sfx));
		Run("click Volume Mute");
		volume.masterMixer.GetFloat("MusicVol", out music);
		Assert.Equal((-80, -80, -80), (music, Of<Slider>("MusicSlider").value, Of<Slider>("SfxSlider").value));
		Run("click Volume UnMute");
		volume.masterMixer.GetFloat("SfxVol", out sfx);
		Assert.Equal((20, 20), (sfx, Of<Slider>("SfxSlider").value));
	}

	[Fact]
	public void LevelLoadsItsRoomsBehindTheLoadingScreenBeforeInput() {
		Game.Start();
		Assert.EndsWith("LoadingScreen", Game.Step("click Menu StartTestLevel"));
		Assert.Contains("story 0", Run("Jump", ""));
		Assert.True(GameObject.Find("Room_01") && GameObject.Find("Room_02"));
		Assert.DoesNotContain("LoadingScreen", Run("Jump", ""));
		Assert.Contains("story 1", Game.Step(""));
	}

	[Fact]
	public void StoryGivesControlAtFourAndEndsInTheMenuAtEight() {
		Assert.Contains("story 4", Playing());
		Assert.False(Story.IsPlayingStory);
		Assert.Contains("story 5", Run("touch Player Finish"));
		// One frame after Finish is touched, time stops at timeScale 0.
		Assert.Contains("time 0", Game.Step(""));
		Assert.True(Story.IsPlayingStory);
		Assert.Contains("story 8", Run("Jump", "", "Jump", "", "Jump", ""));
		Assert.StartsWith("scene 0", Game.Step(""));
	}

	[Fact]
	public void AxesMoveThePlayerAtItsSpeedAndTurnIt() {
		Playing();
		// Speed 5 over a 0.1 s frame moves the player 0.5. The Direction value is 3 for right, and
		// 0 for down below.
		Assert.Contains("player (0.5, 0)", Run("Horizontal=1"));
		Assert.Equal(3, Of<Animator>("Player").GetFloat("Direction"));
		Assert.Contains("player (0.5, -0.5)", Run("Vertical=-1"));
		Assert.Equal(0, Of<Animator>("Player").GetFloat("Direction"));
	}

	[Fact]
	public void ShieldRisesOnTheFacedSideAtHalfSpeedAndReflects() {
		Playing();
		Run("Fire2 Horizontal=1");
		Assert.True(GameObject.Find("Sh_E") && !GameObject.Find("Sh_N"));
		// With the shield up the speed halves, so 0.5 + 0.25 gives 0.75.
		Assert.Contains("player (0.75, 0)", Run("Fire2 Horizontal=1"));
		Projectile shot = Shot("Fire2").GetComponent<Projectile>();
		Vector3 direction = shot.direction;
		Run("touch Sh_E Projectile(Clone)");
		// Enemy_02 sits at world (25, -3), left of the player near x 0.75, so the shot flies with
		// negative x until the reflection flips it.
		Assert.True(direction.x < 0 && shot.direction == direction * -1);
	}

	[Fact]
	public void SwordCutsABushThatDropsAHealthPack() {
		Playing();
		Run("Fire1");
		Assert.True(Of<Animator>("Player").GetBool("attacking"));
		// While the attack lasts, the player stays at (0, 0) despite Horizontal=1.
		Assert.Contains("player (0, 0)", Run("Horizontal=1"));
		Run("touch Sword Bush");
		Assert.True(Of<Animator>("Bush").GetBool("death") && GameObject.Find("HealthPack(Clone)"));
		Frames(10);
		Assert.False(GameObject.Find("Bush"));
	}

	[Fact]
	public void HitLowersHeartsFillsTheBarShakesAndGivesInvincibility() {
		Playing();
		string hit = Run("touch Player Enemy");
		// Health 3 less the enemy's attackDamage of 1 leaves 2: hearts F, F, E and a bar filled to
		// 2/3.
		Assert.Contains("health 2 hearts FFE", hit);
		Assert.Contains("shaking", hit);
		Assert.Equal(2f / 3, Of<Image>("Health").fillAmount);
		// A second hit within invincibleTime (1 s) changes nothing.
		Assert.Contains("health 2 hearts FFE", Run("touch Player Enemy"));
		Transform shaken = GameObject.Find("Shake").transform;
		ScreenShake.Instance.Shake(0.2f, 0.5f);
		// A 0.5 s shake is over within 10 frames and leaves the Shake object at its local origin.
		Assert.DoesNotContain("shaking", Frames(10));
		Assert.Equal(new Vector3(0, 0, 0), shaken.localPosition);
		shaken.localPosition = new Vector3(1, 1, 1);
		Run("");
		Assert.Equal(new Vector3(0, 0, 0), shaken.localPosition);
		// The 10 frames outlasted the invincibility, so this hit lands: 2 - 1 = 1, hearts F, E, E.
		Assert.Contains("health 1 hearts FEE", Run("touch Player Enemy"));
	}

	[Fact]
	public void HealthPackHealsAfterAHit() {
		Playing();
		Run("touch Player Enemy");
		Frames(10);
		Run("touch Sword Bush");
		// Health 2 plus the pack's healValue of 1 gives 3.
		Assert.Contains("health 3 hearts FFF", Run("touch Player HealthPack(Clone)"));
		Assert.False(GameObject.Find("HealthPack(Clone)"));
	}

	[Fact]
	public void DeathPlaysThenShowsTheDeathScreenAndStopsTime() {
		Playing();
		Run("touch Player Enemy");
		Frames(10);
		Run("touch Player Enemy");
		Frames(10);
		// The third hit takes health to 0. The death animation plays, and DeathCanvas shows within
		// the next 10 frames.
		Assert.DoesNotContain("DeathCanvas", Run("touch Player Enemy"));
		Assert.True(Of<Animator>("Player").GetBool("Death"));
		Assert.EndsWith("time 0 | shown: DeathCanvas", Frames(10));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsWork() {
		Playing();
		// Escape stops time. Options Window is listed because it is a child of the shown
		// PauseCanvas and comes first in Game's screens order.
		Assert.EndsWith("time 0 | shown: Options Window PauseCanvas", Run("escape"));
		Assert.Contains("Help Window", Run("click PauseCanvas HelpMenu"));
		Assert.EndsWith("time 1 | shown:", Run("click PauseCanvas Resume", ""));
		Run("touch Player Enemy", "escape", "click PauseCanvas Restart");
		string restarted = Run("");
		Assert.Contains("LoadingScreen", restarted);
		Assert.DoesNotContain("shaking", restarted);
		Assert.StartsWith("scene 0", Run("", "", "escape", "click PauseCanvas toMainMenu", ""));
	}

	[Fact]
	public void CameraFollowsThePlayerInsideTheRoomItEntered() {
		Level();
		Room room = Of<Room>("Room_02");
		Run("touch Player Room_02");
		// The camera stands at Room_02's left border, because the player at x 0 lies left of it. y
		// 0 is inside, so it is kept.
		Assert.Equal(new Vector3(room.BorderLeft.x, 0, -10), Camera.main.transform.position);
		GameObject.Find("Player").transform.position = new Vector3(30, 2, 0);
		Run("");
		Assert.Equal(new Vector3(30, 2, -10), Camera.main.transform.position);
	}

	[Fact]
	public void RoomDoorsLearnOfThePlayerAndEachEnemyDeath() {
		Level();
		Animator doors = Of<Animator>("Room_02");
		Assert.Equal(2, doors.GetInteger("EnemyCount"));
		Run("touch Player Room_02");
		Assert.True(doors.GetBool("PlayerInRoom"));
		// Two sword touches kill an enemy of health 2.
		Run("touch Sword Enemy", "touch Sword Enemy");
		Assert.Equal(1, doors.GetInteger("EnemyCount"));
		Run("touch Sword Enemy_02", "touch Sword Enemy_02");
		Assert.Equal(0, doors.GetInteger("EnemyCount"));
		Assert.False(GameObject.Find("Enemy") || GameObject.Find("Enemy_02"));
	}

	[Fact]
	public void Enemy02ShootsAtThePlayerAndItsShotHurtsThenExpires() {
		Playing();
		GameObject shot = Shot("");
		Vector3 aim = (GameObject.Find("Player").transform.position - GameObject.Find("Enemy_02").transform.position).normalized;
		Assert.Equal(aim, shot.GetComponent<Projectile>().direction);
		// Projectile damage 0.5 from health 3 leaves 2.5, which shows as a half heart: F, F, H.
		Assert.Contains("health 2.5 hearts FFH", Run("touch Player Projectile(Clone)"));
		Assert.False(shot);
		shot = Shot("");
		// lifeTime 5 s is 50 frames, counted from the projectile's Start one frame after it
		// appears, so 51 frames find it gone.
		Frames(51);
		Assert.False(shot);
	}

	[Fact]
	public void HeartStepsRoundHitsUpAndDropHealingPastTheLastHeart() {
		Playing();
		GameObject.Find("Health").SendMessage("HeartDmg", 0.75f, SendMessageOptions.RequireReceiver);
		// A HeartDmg of 0.75 shows as a whole heart lost: FFE.
		Assert.Contains("hearts FFE", Run(""));
		Of<Player>("Player").Heal(3);
		Assert.Contains("health 3 hearts FFF", Run(""));
		GameObject.Find("Health").SendMessage("HeartDmg", 4f, SendMessageOptions.RequireReceiver);
		Of<Player>("Player").Heal(1);
		// After HeartDmg 4 and Heal 1, one full heart shows.
		Assert.Contains("hearts FEE", Run(""));
	}

	[Fact]
	public void SwordSparesTriggerAreasAndDropsByChance() {
		Playing();
		// With a trigger collider, the Enemy survives two touches that would otherwise kill it.
		Of<Collider2D>("Enemy").isTrigger = true;
		Run("touch Sword Enemy", "touch Sword Enemy");
		Assert.True(GameObject.Find("Enemy"));
		// With dropChance 0, the cut bush drops no pack.
		Player.dropChance = 0;
		Run("touch Sword Bush");
		Assert.False(GameObject.Find("HealthPack(Clone)"));
	}
}
