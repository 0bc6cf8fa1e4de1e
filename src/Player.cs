/*
 * Drives the player every frame: movement, sword attacks, shield blocking, pausing, health and
 * death, all from Unity input axes and buttons. Update does nothing while LoadLevel_01.isLoading
 * is set. Most input is also ignored while Story.IsPlayingStory is set or the player is paused,
 * dead or finished. Health changes are mirrored on a HeartContainer and a fill-image bar, both
 * found on the "Health" object. Static fields share state with other scripts: Sword reads AD and
 * dropChance, and UIButton clears pauseActive.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class Player : MonoBehaviour {
	public static bool pauseActive;
	private Rigidbody2D rb;

	[SerializeField] private float attackStandTime;
	[SerializeField] private float deathAnimTime;
	[SerializeField] private float dropChanceHealthPack;
	[SerializeField] private float attackDamage;
	[SerializeField] private float speed;

	public static float dropChance = 0;
	public static float AD;

	public static float YPosition;
	public static Transform playerTransform;
	private float oldSpeed;
	private float slowSpeed;

	private GameObject DeathCanvas, storyCanvas, pauseCanvas, optionsWindow;

	private GameObject shN,shE,shS,shW,shieldHolder;

	private bool blocking, attacking, damaged, dead, finish;
	private string playerdir;
	private string[] dir = new string[]{"N","E","S","W"};

	[SerializeField] float invincibleTime;
	public float currentHealth;
	private Image healthbar;
	private Vector3 healthscale;

	public float shakeAmplitude;
	public float shakeDuration;

	public bool moveOnAttack;

// SOUND
	[SerializeField] private AudioClip attackSound, blockSound, deathSound, walkGrassSound;
	private HeartContainer hearts;
	private AudioSource source;
	private Animator anim;

	void Start(){
		// Copied into a static so Sword can roll health-pack drops without a Player reference.
		dropChance = dropChanceHealthPack;
		source = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();	
		rb = GameObject.Find("Player").GetComponent<Rigidbody2D>();
		oldSpeed = speed;
		// Blocking switches speed to half its serialized value, and releasing the block restores
		// oldSpeed.
		slowSpeed = speed/2;
		
        playerdir = dir[2];
		DeathCanvas = GameObject.Find("DeathCanvas");
		pauseCanvas = GameObject.Find("PauseCanvas");
		optionsWindow = GameObject.Find("Options Window");
		optionsWindow.SetActive(true);
		storyCanvas = GameObject.Find("Story");
		finish = false;
		pauseActive = false;
		dead = false;
		Cursor.visible = false;

		shN = GameObject.Find("Sh_N");
		shE = GameObject.Find("Sh_E");
		shS = GameObject.Find("Sh_S");
		shW = GameObject.Find("Sh_W");
		// The shield pieces are found before they are hidden, since GameObject.Find only returns
		// active objects; Blocking re-enables them through these fields.
		shN.SetActive(false);
		shE.SetActive(false);
		shS.SetActive(false);
		shW.SetActive(false);

		this.shieldHolder = GameObject.FindGameObjectWithTag("Shieldholder");
		healthbar = GameObject.Find("Health").GetComponent<Image>();
		healthscale = healthbar.transform.localScale;
		hearts = GameObject.Find("Health").GetComponent<HeartContainer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!LoadLevel_01.isLoading){
			if(currentHealth > 0){
				PauseToggle();
				playerTransform = gameObject.transform;
				YPosition = transform.position.y;
			}

			// DeathAnim sets dead before its first wait. Once health reaches zero, this branch and
			// HealthManager with it stop running, so the death coroutine starts only once.
			if(!pauseActive && !dead && !finish){
				Cursor.visible = false;
				AD = attackDamage;
				// Movement is skipped mid-attack unless moveOnAttack is set, and both paths skip
				// it while a story plays.
				if(!attacking && !moveOnAttack && !Story.IsPlayingStory){
					Movement();
				}
				else if(moveOnAttack && !Story.IsPlayingStory){
					Movement();
				}


				if(Input.GetAxis("Vertical") == 0 && Input.GetAxis("Horizontal") == 0){
				anim.SetBool("walking", false);
				anim.SetFloat("YAxis", 0);
				anim.SetFloat("XAxis", 0);
			}

				if(!blocking && !Story.IsPlayingStory){
				Attacking();
				}

				this.shieldHolder.transform.position = this.transform.position;

				HealthManager();
				HealthUpdate();

				if(!attacking && !Story.IsPlayingStory){
					Blocking();
				}
			}
			else{
				Cursor.visible = true;
			}
		}
		else{
			Cursor.visible = false;
		}
	}

	void HealthManager(){
		if(currentHealth <= 0){
			StartCoroutine(DeathAnim(deathAnimTime));
		}
		else{
			anim.SetBool("Death",false);
			DeathCanvas.SetActive(false);
			Time.timeScale = 1.0f;
		}

		// Health is capped at 3 after any heal, and HealthUpdate divides by the same 3, so 1.5
		// health fills half the bar.
		if(currentHealth > 3){
			currentHealth = 3;
		}
	}

	void HealthUpdate(){
		healthbar.fillAmount = currentHealth/3;
	}

	void Damage(float enemyAD){
		currentHealth -= enemyAD;
		hearts.gameObject.SendMessage("HeartDmg", enemyAD, SendMessageOptions.DontRequireReceiver);
		ScreenShake.Instance.Shake(shakeAmplitude,shakeDuration);
		// Invincibility works by untagging this object for invincibleTime; trigger checks against
		// the "Player" tag, as in Room and PopBlock, won't match it until the tag returns.
		StartCoroutine(invincible(invincibleTime));	
		StartCoroutine (GettingHit());
	}

	public void Heal(float healValue){
		// No clamp here; HealthManager caps the value on the next running frame.
		currentHealth += healValue;
		hearts.HeartHeal(healValue);
	}

	/// <summary>
	/// Each axis is tested separately, so diagonal input moves on both axes in one frame and the
	/// later test sets the facing: up plus right ends facing E with Direction 3. Facing is frozen
	/// while blocking or attacking, which keeps the shield on one side.
	/// </summary>
	void Movement(){
		if(Input.GetAxisRaw("Vertical") > 0){
			transform.Translate(Vector2.up * speed * Time.deltaTime);
			if(!blocking && !attacking){
				playerdir = dir[0];
			}
			anim.SetFloat("Direction", 2);
		}

		if(Input.GetAxisRaw("Horizontal") > 0){
			transform.Translate(Vector2.right * speed * Time.deltaTime);
			if(!blocking && !attacking){
				playerdir = dir[1];
			}
			anim.SetFloat("Direction", 3);
		}
		
		if(Input.GetAxisRaw("Vertical") < 0){
			transform.Translate(Vector2.down * speed * Time.deltaTime);
			if(!blocking && !attacking){
				playerdir = dir[2];
			}
			anim.SetFloat("Direction", 0);
		}

		if(Input.GetAxisRaw("Horizontal") < 0){
			transform.Translate(Vector2.left * speed * Time.deltaTime);
			if(!blocking && !attacking){
				playerdir = dir[3];
			}
			anim.SetFloat("Direction", 1);
		}

		if (Input.GetAxis("Vertical") != 0|| Input.GetAxis("Horizontal") != 0){
			anim.SetBool("walking", true);
			anim.SetFloat("XAxis", Input.GetAxis("Horizontal"));
			anim.SetFloat("YAxis", Input.GetAxis("Vertical"));
			if(!source.isPlaying == walkGrassSound){
				source.PlayOneShot(walkGrassSound);
			}
		}
		else{
			anim.SetBool("walking", false);
			anim.SetFloat("YAxis", 0);
			anim.SetFloat("XAxis", 0);
		}
	}

	void Blocking(){
// BLOCK VISUALIZATION
		if(playerdir == "N" && Input.GetButton("Fire2")){
			shN.SetActive(true);
		}
		else{
			shN.SetActive(false);
		}

		if(playerdir == "E" && Input.GetButton("Fire2")){
			shE.SetActive(true);
		}
		else{
			shE.SetActive(false);
		}

		if(playerdir == "S" && Input.GetButton("Fire2")){
			shS.SetActive(true);
		}
		else{
			shS.SetActive(false);
		}

		if(playerdir == "W" && Input.GetButton("Fire2")){
			shW.SetActive(true);
		}
		else{
			shW.SetActive(false);
		}


//GESCHWINDIGKEITSMANAGMENT & ANIMATION
		if(Input.GetButtonDown("Fire2"))
		{
			source.PlayOneShot(blockSound);
		}

		if(Input.GetButton("Fire2")){
			blocking = true;
			anim.SetBool("blocking",true);
			if((speed) != slowSpeed){
				speed = slowSpeed;
			}
		}
		else{
			blocking = false;
			anim.SetBool("blocking",false);
			speed = oldSpeed;
		}


		if(Input.GetButtonDown("Fire2")){
			speed = slowSpeed;
		}
    }

	void Attacking(){
		if(Input.GetButtonDown("Fire1")){
			anim.SetBool("attacking", true);
			StartCoroutine(attackStand());
		}else {
			anim.SetBool("attacking", false);
		}
	}

	void PauseToggle(){
		if(Input.GetKeyDown("escape"))
			pauseActive = !pauseActive;

		if(pauseActive){
			Cursor.visible = true;
			Time.timeScale = 0f;
			pauseCanvas.SetActive(pauseActive);
		} else if(!pauseActive){
			Cursor.visible = false;
			// After the finish trigger, leaving the pause menu keeps the game frozen for the end
			// story.
			Time.timeScale = finish ? 0f : 1f;
			pauseCanvas.SetActive(pauseActive);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Finish"){
			// Stops gameplay and hands over to the Story object's ending; Update then skips input
			// because finish is set.
			Time.timeScale = 0f;
			finish = true;
			storyCanvas.GetComponent<Story>().PlayEndStory();
		}
	}

	IEnumerator invincible(float time){
		gameObject.tag = "Untagged";
		yield return new WaitForSeconds(time);
		gameObject.tag = "Player";
	}

	IEnumerator GettingHit(){
		anim.SetBool("Hit", true);
		yield return new WaitForSeconds(0.1f);
		anim.SetBool("Hit", false);
	}

	IEnumerator DeathAnim(float animTime){
		if(source.isPlaying){
			source.Stop();
		}
		source.PlayOneShot(deathSound);
		anim.SetBool("Death", true);
		dead = true;
		// WaitForSeconds uses scaled time, and timeScale is only set to 0 after it, so the death
		// animation plays out before the DeathCanvas appears.
		yield return new WaitForSeconds(animTime);
		DeathCanvas.SetActive(true);
		Time.timeScale = 0f;
		currentHealth = 0;
		anim.SetBool("Death",false);
	}

	IEnumerator attackStand(){
		attacking = true;
		source.PlayOneShot(attackSound);
        // attacking stays true for attackStandTime, which keeps Blocking from running, and also
        // Movement unless moveOnAttack is set.
        yield return new WaitForSeconds(attackStandTime);
        attacking = false;
    }
}
