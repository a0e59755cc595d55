/*
 * Drives the player character: each frame it reads joystick, on-screen button, keyboard and mouse
 * input and turns it into torque, thrust and thruster particle emission. Every action spends fuel,
 * and so does time spent outside the main boundary. Fuel and health live in two Stats objects, and
 * every change to them goes through CheckDeath, which ends the run once. Trigger and collision
 * callbacks forwarded from child colliders handle pickups, damage, the boundary and the return to
 * the ship. Win then stores level unlocks and best times in PlayerPrefs. Start must run before
 * Update, because it fills the thruster arrays and base emission rates.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FullInspector;
using DarkTonic.MasterAudio;

public class PlayerBlueprint : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake, so it points to whichever instance woke last; SpaceMineBlueprint reads it in
	/// Start.
	/// </summary>
	public static PlayerBlueprint Instance = null;

	public float rotationSpeed = 3f;
	public float accelerationForce = 10f;

	[HideInInspector]
	public bool PlayerControl = true;

	private int id;
	private bool isDetected;

	public Stats playerHealth;
	public Stats playerFuel;
	public Text hpText;
	public Text fuelText;
	public Animator lifeTextLabelAnim;
	public Animator fuelTextLabelAnim;


	public AnimationCurve damageCurve;
	public float minTreshold;
	public float maxTreshold;
	private Animator anim;

	private bool isDead;

	/// <summary>
	/// Number of win items needed; the inspector value stays if Start cannot find the level name in
	/// the dictionary.
	/// </summary>
	public int cacheTarget;
	public int currentCacheCollected;

	/// <summary>
	/// True while inside the main boundary trigger; while it is false, Update drains fuel at one
	/// unit per second.
	/// </summary>
	private bool playerIsInBoundary;

	public GameObject playerCompass;
	public NavigatorArrow navArrow;
	public LevelInfoDictionary levelInfoDictionary;
	Animator camAnim;
	Animator playerAnim;

	/// <summary>
	/// Angular drag captured in Start; Booster replaces it with 1, and OffTrusterParticleEffects
	/// puts it back every frame.
	/// </summary>
	float normalDrag;
	ParticleSystem thrusters;
	/// <summary>
	/// Base emission rates captured in Start before emission is zeroed; Turn and Booster scale them
	/// by input strength. thrustrate is shared by the rear and front thrusters and holds the last
	/// value read.
	/// </summary>
	float thrustrate;
	float leftThrustrate;
	float rightThrustrate;
	ParticleSystem leftThrusters;
	ParticleSystem rightThrusters;

	void Awake() {
		Instance = this;
		anim = gameObject.GetComponent<Animator> ();
	}
	// Use this for initialization
	void Start () {
		playerHealth.Start ();
		playerFuel.Start ();

		//Set cacheTarget from LevelInfoDictionary
		string levelName = PlayerPrefs.GetString("LevelName");
		if(levelInfoDictionary.dictionary.ContainsKey(levelName)){
			cacheTarget = levelInfoDictionary.dictionary [levelName].cacheTarget;
		}
		currentCacheCollected = 0;

		gameObject.GetComponent<Rigidbody2D> ().isKinematic = false;

		camAnim = Camera.main.gameObject.GetComponent<Animator> ();
		playerAnim = gameObject.GetComponent<Animator> ();

		normalDrag = GetComponent<Rigidbody2D> ().angularDrag;
		// Each thruster group is two children found by name; if a child is missing, FindChild
		// returns null and the .gameObject access throws.
		ThrusterItems[0] = transform.FindChild ("Thruster1").gameObject;
		ThrusterItems [1] = transform.FindChild ("Thruster2").gameObject;
		// Records the base rate, then turns emission off so no thruster shows until input arrives.
		foreach (GameObject Thrusteritem in ThrusterItems) {
			thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			thrustrate = thrusters.emissionRate;
			thrusters.emissionRate = 0;
			GameObject.Find ("Ship").GetComponent<Animator> ().SetBool ("Complete", false);
		}

		FrontThrusterItems[0] = transform.FindChild ("FrontThruster1").gameObject;
		FrontThrusterItems [1] = transform.FindChild ("FrontThruster2").gameObject;
		foreach (GameObject Thrusteritem in FrontThrusterItems) {
			thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			thrustrate = thrusters.emissionRate;
			thrusters.emissionRate = 0;
			GameObject.Find ("Ship").GetComponent<Animator> ().SetBool ("Complete", false);
		}

		LeftThrusters[0] = transform.FindChild ("LeftThrust1").gameObject;
		LeftThrusters [1] = transform.FindChild ("LeftThrust2").gameObject;
		foreach (GameObject Thrusteritem in LeftThrusters) {
			leftThrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			leftThrustrate = leftThrusters.emissionRate;
			leftThrusters.emissionRate = 0;
			GameObject.Find ("Ship").GetComponent<Animator> ().SetBool ("Complete", false);
		}

		RightThrusters [0] = transform.FindChild ("RightThrust1").gameObject;
		RightThrusters [1] = transform.FindChild ("RightThrust2").gameObject;
		foreach (GameObject Thrusteritem in RightThrusters) {
			rightThrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			rightThrustrate = rightThrusters.emissionRate;
			rightThrusters.emissionRate = 0;
			GameObject.Find ("Ship").GetComponent<Animator> ().SetBool ("Complete", false);
		}

		id = gameObject.GetInstanceID ();

		AchievementTracker.Reset ();
	}
	
	// Update is called once per frame
	void Update () {
		// Once either end screen is shown, the whole frame is skipped: no text updates, no fuel
		// drain and no input.
		if(deathCanvas.activeInHierarchy || winCanvas.activeInHierarchy){
			return;
		}
		// Values are rounded for display; for example, 57.6 health shows as 58%.
		hpText.text = Mathf.RoundToInt(playerHealth.Value) + "%";
		fuelText.text = Mathf.RoundToInt(playerFuel.Value) + "L";

		// Below triggeredEventValue the label animation starts; for fuel, the warning sound is
		// also played again on every frame while the value stays low.
		if(playerHealth.Value < playerHealth.triggeredEventValue){
			lifeTextLabelAnim.SetBool ("start", true);
		}
		if(playerFuel.Value < playerFuel.triggeredEventValue){
			fuelTextLabelAnim.SetBool ("start", true);
			MasterAudio.PlaySoundAndForget ("lowfuel_1");
		}

		//lose fuel over time.
		if(!playerIsInBoundary){
			BleedFuel ();
		}

		// The flags are cleared and all thrusters turned off each frame, so the animator flags and
		// particles show only this frame's input.
		turningLeft = false;
		turningRight = false;
		onBooster = false;

		OffTrusterParticleEffects ();

		//update player compass.
		playerCompass.transform.position = transform.position;


		OffTrusterParticleEffects ();
		// Without control the player keeps drifting, and fuel still bleeds outside the boundary,
		// because that happens above this check.
		if(!PlayerControl)
			return;

		if (boostPressed)
			Booster (1f);

		// Joystick, button and keyboard inputs are not exclusive: holding W with the stick pushed
		// calls Booster twice, spending fuel and adding force twice.
		if (Mathf.Abs (joystick.horizontal) > 0)
			Turn (joystick.horizontal);

		if (Mathf.Abs (joystick_vertical.vertical) > 0)
			Booster (joystick_vertical.vertical);

		if (Input.GetKey (KeyCode.W)) {
			Booster (1f);
		} else if (Input.GetKey (KeyCode.S)) {
			Booster (-1f);
		}

		if (Input.GetKey (KeyCode.A)) {
			Turn (-1f);
		} else if (Input.GetKey (KeyCode.D))
			Turn (1f);

		if (Input.GetMouseButtonDown(0))
		{
			Vector3 mouseScreenPos = Input.mousePosition;
			// Depth given to ScreenToWorldPoint, so the click is projected 10 units in front of
			// the camera; z is then dropped by the Vector2 conversion.
			mouseScreenPos.z = 10;
			Vector2 targetPos = Camera.main.ScreenToWorldPoint(mouseScreenPos);
			
			ShootHook (targetPos);
		}


		playerAnim.SetBool ("TurnLeft", turningLeft);
		playerAnim.SetBool ("TurnRight", turningRight);
		playerAnim.SetBool ("Boost", onBooster);
	}

	/// <summary>
	/// Coroutine that turns the player 180 degrees about z over t seconds; for t = 1, after 0.25 s
	/// the turn is a quarter done.
	/// </summary>
	IEnumerator BackFlip(float t){
		float maxT = t;
		Quaternion originalRotation = transform.rotation;
		Quaternion targetRotation = Quaternion.Euler (0, 0, originalRotation.eulerAngles.z+180);

		while (t>0) {
			t -= Time.deltaTime;
			float normalizedTime = (maxT - t) / maxT;
			transform.rotation = Quaternion.Slerp (originalRotation, targetRotation, normalizedTime);
			yield return new WaitForEndOfFrame ();
		}
		yield return null;
	}

	/// <summary>
	/// Dispatches on the tag of the trigger touched by the player's collection collider; any tag
	/// other than these four does nothing.
	/// </summary>
	public void OnPlayerCollectionTriggerEnter(Collider2D other){
		if (other.tag == "Objects") {
			Debug.Log ("Player collected fuel item");
			AchievementTracker.doesNotCollectFuelInLevel = false;
			// Adds 40 fuel per pickup, with no cap applied in this method.
			playerFuel.Value += 40;
			MasterAudio.PlaySoundAndForget("item_pickup");
			PoolManager.Instance.Spawn (fuelCollectSign, other.transform.position, Quaternion.identity);
			Destroy (other.gameObject);

		} else if (other.tag == "WinItem") {
			Debug.Log ("Player collected win item");
			// Every item collected at or above the target repeats the completion steps, including
			// scheduling another go-home sign.
			currentCacheCollected++;
			PoolManager.Instance.Spawn (winItemCollectSign, other.transform.position, Quaternion.identity);
			Destroy (other.gameObject);
			if (currentCacheCollected>= cacheTarget) {
				Debug.Log ("Cache target met");
				shipAnimator.SetBool ("Complete", true);
				navArrow.ReturnToShip ();
				// Invoke finds the method by name, so renaming DelayedShowGoHomeSign silently
				// stops the sign from appearing.
				Invoke ("DelayedShowGoHomeSign", 3f);
			}
			//play sfx
			MasterAudio.PlaySoundAndForget("item_pickup");
		}
		else if (other.tag == "ShipDoor") {
			Debug.Log ("Player returned to ship");
			// The door ends the level only once enough items are collected; before that, touching
			// it does nothing.
			if (currentCacheCollected >= cacheTarget) {

				OffTrusterParticleEffects(); //turn off thrusters
				PlayerControl = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
				GetComponent<Rigidbody2D>().isKinematic = true; //close to freeze it wrt to the ship for drops
				MasterAudio.PlaySoundAndForget("ship_beam");
				shipAnimator.SetBool ("Win", true);
				// stopTimerChecker is static, so all instances share it, and nothing in this class
				// resets it; once it is true, later door contacts never schedule another win.
				if (!stopTimerChecker) { //checker for double invoking
					Invoke ("DelayedWin", 3f);
					stopTimerChecker = true;
					Debug.Log ("stc" + stopTimerChecker);
				}
			}
		} else if (other.tag == "MainBoundary") {
			Debug.Log ("Player entered Main Boundary");
			// Stops the fuel bleed in Update and switches the camera animator to its safe state.
			playerIsInBoundary = true;
			camAnim.SetBool ("Safe", true);
		}
	}

	void DelayedShowGoHomeSign(){
		PoolManager.Instance.Spawn (goHomeSign, transform.position, Quaternion.identity);
	}

	void DelayedWin(){
		Debug.Log ("DelayedWin");
		Win ();
	}

	/// <summary>
	/// Counterpart of the enter handler, for the boundary only; leaving the boundary restarts the
	/// fuel bleed.
	/// </summary>
	public void OnPlayerCollectionTriggerExit(Collider2D other){
		//trigger boundary
		if (other.tag == "MainBoundary") {
			Debug.Log ("Player exited Main Boundary");
			playerIsInBoundary = false;
			camAnim.SetBool ("Safe", false);
		}
	}

	/// <summary>
	/// Body hits from Asteroid or Debris cost 15 health; Debris_no_damage only plays the metal
	/// sound.
	/// </summary>
	public void OnPlayerBodyCollisionEnter(Collision2D other){
		//logic for being hurt
		if(other.collider.tag == "Asteroid"){
			MasterAudio.PlaySoundAndForget("Asteroid Crash Sounds");
		} else if (other.collider.tag == "Debris" || other.collider.tag == "Debris_no_damage"){
			MasterAudio.PlaySoundAndForget("Metal Crash Sounds");
		} 

		if(other.collider.tag == "Asteroid" || other.collider.tag == "Debris"){
			//deal damage only to body
			playerHealth.Value -= 15;
			AchievementTracker.doesNotLoseLife = false;
			anim.SetTrigger ("Hurt");
			//activate camera shake
			Camera.main.gameObject.GetComponent<CameraShake> ().enabled = true;
			CheckDeath ();
		}
	}

	/// <summary>
	/// Entry point for projectile and mine damage; the amount is subtracted as given, then
	/// CheckDeath runs. Unlike body collisions, it leaves AchievementTracker.doesNotLoseLife
	/// unchanged.
	/// </summary>
	public void TakeDamage(float damage){
		//deal damage only to body
		Debug.Log ("Damage taken from blast : " + damage);
		playerHealth.Value -= damage;
		anim.SetTrigger ("Hurt");
		//activate camera shake
		Camera.main.gameObject.GetComponent<CameraShake> ().enabled = true;
		CheckDeath ();
	}

	/// <summary>
	/// Feet contacts never hurt; they only play the matching crash sound.
	/// </summary>
	public void OnPlayerFeetCollisionEnter(Collision2D other){
		//logic for playing collision sounds and not being hurt.
		Debug.Log ("Feet collided");
		if(other.collider.tag == "Asteroid"){
			MasterAudio.PlaySoundAndForget("Asteroid Crash Sounds");
		} else if (other.collider.tag == "Debris" || other.collider.tag == "Debris_no_damage"){
			MasterAudio.PlaySoundAndForget("Metal Crash Sounds");
		} 
	}

	/// <summary>
	/// Resets angular drag and zeroes every thruster's emission; Turn and Booster then relight only
	/// what the current input needs.
	/// </summary>
	void OffTrusterParticleEffects(){
		GetComponent<Rigidbody2D> ().angularDrag = normalDrag;
		//turn off thrusters
		foreach (GameObject Thrusteritem in ThrusterItems) {
			thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			thrusters.emissionRate = 0;
		}

		foreach (GameObject Thrusteritem in FrontThrusterItems) {
			thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
			thrusters.emissionRate = 0;
		}

		foreach (GameObject LeftThruster in LeftThrusters) {
			leftThrusters = LeftThruster.GetComponent<ParticleSystem> ();
			leftThrusters.emissionRate = 0;
		}

		foreach (GameObject RightThruster in RightThrusters) {
			rightThrusters = RightThruster.GetComponent<ParticleSystem> ();
			rightThrusters.emissionRate = 0;
		}
	}

	public UIManager uiMgr;

	//UI Objects
	public GameObject deathCanvas;
	public GameObject winCanvas;

	public Joystick joystick;
	public Joystick joystick_vertical;

	bool boostPressed;
	bool turningLeft;
	bool turningRight;
	bool onBooster;
	/// <summary>
	/// Reached once through CheckDeath; it disables all player colliders, so no further pickups,
	/// hits or triggers register.
	/// </summary>
	void Lose(){		
		OffTrusterParticleEffects();
		//turn death screen.
		uiMgr.ActivatePanel(deathCanvas);
		deathCanvas.GetComponent<Animator> ().SetBool ("start", true);
		//turn everything.
		for(int i = 0;  i < playerColliders.Length; i++){
			playerColliders[i].enabled = false;
		}
		PlayerControl = false;
	}

	public Collider2D[] playerColliders;

	void Win(){
		OffTrusterParticleEffects();
		uiMgr.ActivatePanel(winCanvas);
		for(int i = 0;  i < playerColliders.Length; i++){
			playerColliders[i].enabled = false;
		}
		PlayerControl = false;

		string lvl = PlayerPrefs.GetString ("LevelName");
		// The level number is read from the eighth character onward of the stored name; a name of
		// seven characters or fewer makes Substring or int.Parse throw.
		lvl = lvl.Substring (7);
		int ilevelUnlock = int.Parse (lvl) + 1;
		Debug.Log ("ilevelUnlock: " + ilevelUnlock);
		// Progress is never lowered: the stored unlock count wins when it is larger, and the
		// result is then kept within 1 to maxLevel. For example, clearing level 3 with 5 unlocked
		// stores 5, but with 2 unlocked it stores 4.
		if (Main.Instance.GetLevelUnlocks () > ilevelUnlock)
			ilevelUnlock = Main.Instance.GetLevelUnlocks ();
		
		ilevelUnlock = Mathf.Clamp (ilevelUnlock, 1, Main.Instance.maxLevel);
		Debug.Log ("Level: " + ilevelUnlock + " is unlocked");
		Main.Instance.previousPlayedMissionInTheSameSession = int.Parse (lvl);
		Main.Instance.SetLevelUnlocks (ilevelUnlock);


		// Completion time is the seconds since level load, minus Main's recorded start time, minus
		// a further 3 seconds.
		AchievementTracker.time = Time.timeSinceLevelLoad - Main.Instance.timeOfGameStart - 3;

		SetTimeScore ();
	}

	public Animator shipAnimator;

	public static bool stopTimerChecker;
	public Transform fuelCollectSign;
	public Transform winItemCollectSign;
	public Transform goHomeSign;

	/// <summary>
	/// Filled in Start with two children each; OffTrusterParticleEffects, Turn and Booster iterate
	/// over them.
	/// </summary>
	GameObject[] ThrusterItems = new GameObject[2];
	GameObject[] FrontThrusterItems = new GameObject[2];
	GameObject[] LeftThrusters = new GameObject[2];
	GameObject[] RightThrusters = new GameObject[2];

	/// <summary>
	/// Keeps the best time per level under the level name plus "t"; only a lower time replaces it.
	/// For example, with 52 stored, a new 47.5 is saved but a new 60 leaves 52.
	/// </summary>
	void SetTimeScore(){
		string lvl = PlayerPrefs.GetString ("LevelName");
		lvl = lvl + "t";

		if(PlayerPrefs.HasKey(lvl)){
			if(PlayerPrefs.GetFloat(lvl) > AchievementTracker.time)
				PlayerPrefs.SetFloat ( lvl , AchievementTracker.time);
		} else {
			PlayerPrefs.SetFloat ( lvl , AchievementTracker.time);
		}
	}

	/// <summary>
	/// Holds the button state; Update calls Booster(1) on every frame while it is true.
	/// </summary>
	public void BoostBtnPressed(bool v){
		boostPressed = v;
	}

	/// <summary>
	/// A negative value turns left. Fuel drains at 0.75 per second per unit of |value|, torque is
	/// opposite in sign to value, and only the side in use emits, at its base rate times |value|.
	/// </summary>
	public void Turn(float value){
		float val = Mathf.Abs (value);
		UseFuel (val*0.75f);
		MasterAudio.PlaySoundAndForget ("Violet_SFX_JetBack_Loop");

		turningLeft = false;
		turningRight = false;
		onBooster = false;

		GetComponent<Rigidbody2D> ().AddTorque (rotationSpeed * -value * Time.deltaTime);

		if (value < 0) {
			turningLeft = true;
			foreach (GameObject LeftThruster in LeftThrusters) {
				leftThrusters = LeftThruster.GetComponent<ParticleSystem> ();
				leftThrusters.emissionRate = leftThrustrate * val;
				GetComponent<Rigidbody2D> ().angularDrag = normalDrag;
			}
		} else {
			turningRight = true;
			foreach (GameObject RightThruster in RightThrusters) {
				rightThrusters = RightThruster.GetComponent<ParticleSystem> ();
				rightThrusters.emissionRate = rightThrustrate * val;
				GetComponent<Rigidbody2D> ().angularDrag = normalDrag;
			}
		}
	}

	/// <summary>
	/// Forwards to the GrappleHookDraw on this object, which starts pulling toward the point.
	/// </summary>
	void ShootHook(Vector2 targetPos)
	{
		GetComponent<GrappleHookDraw> ().SetHook (targetPos);
	}

	/// <summary>
	/// A positive value thrusts forward along transform.up and lights the rear thrusters; zero or a
	/// negative value lights the front ones and pushes backward. Fuel drains at 1.5 per second per
	/// unit of |value|, so 0.5 costs 0.75 per second. Angular drag stays at 1 until the next
	/// frame's reset.
	/// </summary>
	public void Booster(float value){
		float val = Mathf.Abs (value);
		UseFuel (1.5F*val);
		MasterAudio.PlaySoundAndForget ("Violet_SFX_JetBack_Loop");
		GetComponent<Rigidbody2D> ().angularDrag = 1;

		turningLeft = false;
		turningRight = false;
		onBooster = true;

		if (value > 0) {
			foreach (GameObject Thrusteritem in ThrusterItems) {
				thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
				thrusters.emissionRate = thrustrate * val;
			}
		} else {
			foreach (GameObject Thrusteritem in FrontThrusterItems) {
				thrusters = Thrusteritem.GetComponent<ParticleSystem> ();
				thrusters.emissionRate = thrustrate * val;
			}
		}

		gameObject.GetComponent<Rigidbody2D> ().AddForce (gameObject.transform.up * accelerationForce*value * Time.deltaTime);
	}

	public void BleedFuel(){
		UseFuel (1);
	}

	/// <summary>
	/// Fuel cost is per second: multiplier times frame time, so at 60 fps a multiplier of 1.5
	/// removes 0.025 per frame.
	/// </summary>
	public void UseFuel(float multiplier){
		playerFuel.Value -= Time.deltaTime* multiplier;
		CheckDeath ();
	}

	/// <summary>
	/// isDead makes Lose run at most once, even though later hits and fuel use keep calling this
	/// method.
	/// </summary>
	private void CheckDeath(){
		if(!isDead){
			if(playerFuel.Value <= 0 || playerHealth.Value <=0 ){
				Debug.Log ("Die");
				Lose();
				isDead = true;
			}
		}
	}
}
