/*
 * Runs the player on a stepped, isometric level: swipes and on-screen arrow buttons become a
 * direction pair, and each frame Update starts one DOTween hop coroutine in that direction if the
 * flags set by the last trigger allow it. The horizontal/vertical pair is the shared input state,
 * written by Update, ButtonInput, collisions and platform rides and read by Update. Trigger tags
 * decide which hops are allowed and start lift or button-platform rides, enemy hits, and bonus
 * sounds. isPlaying keeps one hop from starting before the last ends, and CheckPosition must
 * refresh the cached position after each hop because every Setup method builds its tweens from
 * that cache.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;

/// <summary>
/// Each hop also raises a static event, so listeners attach to the class rather than to one player.
/// Every raiser checks for null first, because an event with no subscribers is null and invoking it
/// would throw.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	/*EVENTS*/
	public delegate void MoveDownEvent();
	public static event MoveDownEvent MoveD;
	
	public delegate void MoveUpEvent();
	public static event MoveUpEvent MoveUp;
	
	public delegate void MoveLeftEvent();
	public static event MoveLeftEvent MoveL;
	
	public delegate void MoveRightEvent();
	public static event MoveRightEvent MoveR;
	
	public delegate void PlatformEvent();
	public static event PlatformEvent MovePlatformEvent;
		
	public delegate void JumpOnRightPlatform();
	public static event JumpOnRightPlatform jumpR;
	
	public delegate void JumpOnLeftPlatform();
	public static event JumpOnLeftPlatform jumpL;
	
	public delegate void JumpOnButtonPlatform();
	public static event JumpOnButtonPlatform jumpButton;
	
	/// <summary>
	/// Raises jumpR. The shown code never calls it; MovingUpOnPlatform raises jumpL for lifts on
	/// both sides, and button platforms raise jumpButton.
	/// </summary>
	public void JumpRightEvent(){
		if(jumpR != null)
			jumpR();
	}
	
	public void JumpLeftEvent(){
		if(jumpL != null)
			jumpL();
	}
	
	public void JumpButtonEvent(){
		if(jumpButton != null)
			jumpButton();
	}
	
	/*основные параметры игрока*/	
	public EventController eCtrl;
	public ArrowsButtonScript ArrwsButtonScript;
	public FirstPathScript FrstPathScript;
	public SecondPathScript ScndPathScript;
	
	/// <summary>
	/// Duration in seconds of the lift's middle leg in SetupMoveToUpOnPlatform, so a larger value
	/// means a slower ride. Lift triggers set it to 1, 2 or 3.
	/// </summary>
	public float upSpeed;
	
	/*позиция игрока*/
	public float myPositionX;
	/// <summary>
	/// X, Y and Z are a cached copy of the transform position. They are read by every Setup method
	/// and refreshed only by CheckPosition.
	/// </summary>
	public float myPositionY;
	public float myPositionZ;
	private bool lifeislaunched = false;
	
	/*блинкующий игрок*/
	public GameObject Body;
	
	/*уровень входа*/
	public int StartedLevelCounter;
	
	/* таймер */            
	public float stopTime;
	/// <summary>
	/// Length in seconds of a normal hop, copied from eCtrl by SetupPlayer.
	/// </summary>
	public float PlayerStepFreq;
	private Coroutine co;
	
	/*параметры движения*/
	public int horizontal = 0;
	/// <summary>
	/// Current direction pair, each -1, 0 or 1. (1,1) is up, (-1,-1) down, (-1,1) left and (1,-1)
	/// right. It is not cleared after a hop, so the player keeps hopping the same way until a
	/// trigger blocks it or a reset zeroes it.
	/// </summary>
	public int vertical = 0;
	
	private float h;
	private float v;
	
	/// <summary>
	/// Set by the tile trigger the player last entered; true blocks that hop in Update. Every tile
	/// tag writes all six flags at once.
	/// </summary>
	public bool jumpUpNotAllowed = false;
	public bool jumpDownNotAllowed = false;
	public bool jumpLeftNotAllowed = false;
	public bool jumpRightNotAllowed = false;
	/// <summary>
	/// When true on the matching edge tile, an up-diagonal swipe makes the sideways jump onto a
	/// lift instead of the normal hop. OnTriggerExit clears both flags.
	/// </summary>
	public bool SpecialMoveRuleL = false;
	public bool SpecialMoveRuleR = false;
	
	/* описание движений игрока */
	private Sequence PlayerMoveSeq;
    private Sequence SpecPlayerRightSeq;
	private Sequence SpecPlayerLeftSeq;
	private Sequence SpecButtonPlayerRightSeq;
	private Sequence SpecButtonPlayerLeftSeq;
	private Sequence MovetoUpSeq;
	
	/// <summary>
	/// True while any hop or ride is running; Update starts a new hop only when it is false.
	/// </summary>
	private bool isPlaying = false;
	public bool isPlayingOnPlatform = false;
	public CapsuleCollider collid;
	
	/* SOUNDS */
	public AudioSource[] sounds;
	/// <summary>
	/// These five sources are assigned from the component array in Awake.
	/// </summary>
	public AudioSource steps;
	public AudioSource upplatform;
	public AudioSource buttonplatform;
	public AudioSource deathsound;
	public AudioSource bonuspickup;
	/* SOUNDS */
	
	private bool isPointerOverGameObject = false;
	
	/* buttons */
    private bool AfterDeadFlag = false;
	public static int stepcount;
	/// <summary>
	/// Last direction pair, used by Update to refill horizontal and vertical when they are 0.
	/// </summary>
	public int previousHoriz;
	public int previousVert;
	
	public ArrowsButtonScript arrwButtonScript;
	public ArrowAnimationScript upArrow;
	public ArrowAnimationScript downArrow;
	public ArrowAnimationScript leftArrow;
	public ArrowAnimationScript rightArrow;
	/* buttons */
	
	public bool MainMenu = true;
	
	/// <summary>
	/// Screen position where the current touch began. x = -1 means no touch is being tracked.
	/// </summary>
	private Vector2 touchOrigin = -Vector2.one;
	/// <summary>
	/// Pause in seconds appended to each normal hop, so a hop lasts PlayerStepFreq + 0.06 overall.
	/// </summary>
	private float waitingtime = 0.06f;
	
	/// <summary>
	/// The GameObject needs at least five AudioSource components, in the order step, lift, button
	/// platform, death, bonus. With fewer, the fixed indexes throw.
	/// </summary>
	void Awake(){
		sounds = GetComponents<AudioSource>();
		steps = sounds[0];
		upplatform = sounds[1];
		buttonplatform = sounds[2];
		deathsound = sounds[3];
		bonuspickup = sounds[4];
		MainMenu = true;
	}
	
	
	/// <summary>
	/// Caches the starting position so the first hop has a correct origin.
	/// </summary>
	void Start(){
	CheckPosition();
	}
	
	/// <summary>
	/// Turns a swipe into a direction pair, then starts at most one hop coroutine, with the step
	/// sound, when no hop is running and the tile flags allow it.
	/// </summary>
	void Update () {
	
	// Touches over UI elements are ignored, so tapping the arrow buttons is not also read as a
	// swipe.
	if(!EventSystem.current.IsPointerOverGameObject(0) && Input.touchCount > 0){//если касание экрана
		Touch myTouch = Input.touches[0];//делаем переменную myTouch этим касанием
		// Only the first touch counts. Its start point is stored on Began and compared on Ended.
		if (myTouch.phase == TouchPhase.Began){ //если касание только началось
			touchOrigin = myTouch.position;
		}
		else if (myTouch.phase == TouchPhase.Ended && touchOrigin.x >= 0){
			// The x >= 0 test above skips an Ended that has no recorded Began. Resetting x to -1
			// below means one swipe gives one direction.
			Vector2 touchEnd = myTouch.position;
			float dx = touchEnd.x - touchOrigin.x;
			float dy = touchEnd.y - touchOrigin.y;
			touchOrigin.x = -1;
			// Each axis takes only the sign of the swipe, giving four diagonals. A swipe by (+40,
			// -10) pixels gives (1,-1), a right hop; a zero delta counts as -1.
			horizontal = (dx > 0) ? 1:-1;
			vertical = (dy > 0) ? 1:-1;
		
		}
	}
		// While AfterDeadFlag is set, a zeroed direction stays zero, so the player stands still
		// until the blink ends or new input arrives.
		if(horizontal == 0 && AfterDeadFlag == false){
			horizontal = previousHoriz;
		}
		
		if(vertical ==0 && AfterDeadFlag == false){
			vertical = previousVert;
		}
		
		previousHoriz = horizontal;
		previousVert = vertical;
		
	// Special lift moves are tested before the normal up or left hop, so on an edge-to-platform
	// tile the jump onto the lift wins.
	if(horizontal !=0 || vertical != 0){
		if(horizontal > 0){
			if( vertical > 0 && isPlaying == false && SpecialMoveRuleR == true){
				StartCoroutine(MovingRightSpecial());
				sounds[0].Play();
					}
			else if( vertical > 0 && isPlaying == false && jumpUpNotAllowed == false){
				// Up hop: ends one unit along +X and one level higher.
				StartCoroutine(MovingUp());
				sounds[0].Play();
						}
			else if( vertical < 0 && jumpRightNotAllowed == false && isPlaying == false){ 
				StartCoroutine(MovingRight());
				sounds[0].Play();
					}
					}
		else if(horizontal < 0){
			// Mirrors the horizontal > 0 branch for the left and down hops.
			if( vertical > 0 && SpecialMoveRuleL == true && isPlaying == false){
				StartCoroutine(MovingLeftSpecial());
				sounds[0].Play();
					}
			else if(vertical > 0 && jumpLeftNotAllowed == false && isPlaying == false){
				StartCoroutine(MovingLeft());
				sounds[0].Play();
						}
			else if(vertical < 0 && jumpDownNotAllowed == false && isPlaying == false){
				StartCoroutine(MovingDown());
				sounds[0].Play();
					}
						}
					}	
	}
	
	bool IsPointerOverGameObject(int fingerId)
	{
		EventSystem eventSystem = EventSystem.current;
		return (eventSystem.IsPointerOverGameObject(fingerId) && eventSystem.currentSelectedGameObject != null);
	}
	
	/// <summary>
	/// Handles the four arrow buttons by setting the same direction pairs a swipe would. An unknown
	/// string leaves the pair unchanged but still copies it into previousHoriz and previousVert.
	/// </summary>
	public void ButtonInput(string direction){
		
		if(direction == "up"){
			vertical = 1;
			horizontal = 1;
			// Plays the button's punch animation and updates the arrow graphics for the chosen
			// direction.
			upArrow.StartArrowPunch (-0.1f);
			arrwButtonScript.ChangeArrowsState("up");
		}
		else if(direction == "down"){
			vertical = -1;
			horizontal = -1;
			downArrow.StartArrowPunch (-0.1f);
			arrwButtonScript.ChangeArrowsState("down");
		}
		else if(direction == "left"){
			vertical = 1;
			horizontal = -1;
			leftArrow.StartArrowPunch (-0.1f);
			arrwButtonScript.ChangeArrowsState("left");
		}
		else if(direction == "right"){
			vertical = -1;
			horizontal = 1;
			rightArrow.StartArrowPunch (-0.1f);
			arrwButtonScript.ChangeArrowsState("right");
		}
		previousHoriz = horizontal;
		previousVert = vertical;
	}
	
    /// <summary>
    /// Puts the player back at the start tile (18, 7, 6) with the same flags as a Top tile outside
    /// the main menu. It also clears the hop and lift state, and re-arms the extra-life check.
    /// </summary>
    public void RestartLevel(){
		lifeislaunched = false;
		previousHoriz = 0;
		previousVert = 0;
		horizontal = 0;
		vertical = 0;
		Body.SetActive(true);
		jumpUpNotAllowed = true;
		jumpDownNotAllowed = false;
		jumpLeftNotAllowed = true;
		jumpRightNotAllowed = false;
		SpecialMoveRuleL = false;
		SpecialMoveRuleR = false;
		transform.eulerAngles = new Vector3(0f, 0f, 0f);
		// The cache must be refreshed after teleporting, or the next hop would start from the old
		// position.
		transform.position = new Vector3 (18f, 7f, 6f);
		CheckPosition();
		isPlaying = false;
		isPlayingOnPlatform = false;
		eCtrl.playerOnLift = false;
		TurnOffNavigation();
		ArrwsButtonScript.ChangeArrowsStateToDefault();
    }
	
	/// <summary>
	/// Must run before hops if the step length should come from eCtrl rather than the inspector
	/// value.
	/// </summary>
	public void SetupPlayer(){
			PlayerStepFreq = eCtrl.PlayerStepFreq;
		}
	
	/// <summary>
	/// Each tile trigger sets which hops are allowed from that tile. Lift and button-platform
	/// triggers start a scripted ride; enemy triggers start the death path; bonus triggers only
	/// play a sound. Every block is checked, so a collider whose tag matches several blocks would
	/// run each of them.
	/// </summary>
	void OnTriggerEnter (Collider playerCollision) {
		
		if (playerCollision.tag =="Top"){
				// In the main menu every hop is blocked on a Top tile, so the player stands still
				// there.
				if(MainMenu == false){
									jumpUpNotAllowed = true;
									jumpDownNotAllowed = false;
									jumpLeftNotAllowed = true;
									jumpRightNotAllowed = false;
									SpecialMoveRuleL = false;
									SpecialMoveRuleR = false;
							}
							else{
									jumpUpNotAllowed = true;
									jumpDownNotAllowed = true;
									jumpLeftNotAllowed = true;
									jumpRightNotAllowed = true;
									SpecialMoveRuleL = false;
									SpecialMoveRuleR = false;
							}
					}
		
		// Edge tiles block the hop that would leave the structure on that side; the corner tags
		// below block two.
		if (playerCollision.tag =="Right_edge"){
				jumpUpNotAllowed = true;
				jumpDownNotAllowed = false;
				jumpLeftNotAllowed = false;
				jumpRightNotAllowed = false;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
					}
		
        if (playerCollision.tag =="Left_edge"){
				jumpUpNotAllowed = false;
				jumpDownNotAllowed = false;
				jumpLeftNotAllowed = true;
				jumpRightNotAllowed = false;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
		}
		
        // On a Down_edge tile the stored fallback direction is also cleared.
        if (playerCollision.tag =="Down_edge"){
				jumpUpNotAllowed = false;
				jumpDownNotAllowed = true;
				jumpLeftNotAllowed = false;
				jumpRightNotAllowed = true;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
				previousHoriz = 0;
				previousVert = 0;
					}
			
		if (playerCollision.tag =="right_down_corner"){
				jumpUpNotAllowed = true;
				jumpDownNotAllowed = true;
				jumpLeftNotAllowed = false;
				jumpRightNotAllowed = true;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
					}
		
		if (playerCollision.tag =="left_down_corner"){
				jumpUpNotAllowed = false;
				jumpDownNotAllowed = true;
				jumpLeftNotAllowed = true;
				jumpRightNotAllowed = true;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
					}
					
		if (playerCollision.tag =="Regular"){
				jumpUpNotAllowed = false;
				jumpDownNotAllowed = false;
				jumpLeftNotAllowed = false;
				jumpRightNotAllowed = false;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = false;
					}
					
		// Only these two edge tags set a SpecialMoveRule, which lets the next up-diagonal input
		// jump sideways onto a lift.
		if (playerCollision.tag =="left_edge_to_platform"){
				jumpUpNotAllowed = false;
				jumpDownNotAllowed = false;
				jumpLeftNotAllowed = true;
				jumpRightNotAllowed = false;
				SpecialMoveRuleL = true;
				SpecialMoveRuleR = false;
					}
		
		if (playerCollision.tag =="right_edge_to_platform"){
				jumpUpNotAllowed = true;
				jumpDownNotAllowed = false;
				jumpLeftNotAllowed = false;
				jumpRightNotAllowed = false;
				SpecialMoveRuleL = false;
				SpecialMoveRuleR = true;
					}
					
		// The lift triggers differ only in upSpeed: 1, 2, 3 and 3 seconds for levels 1 to 4 on
		// both sides. Each one shows the path sprites, resets the arrows, starts the ride, and
		// calls eCtrl's fall, combo and platform hooks.
		if (playerCollision.tag =="left_liftplatform1"){
			TurnOffOnlySecondNavigation();
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			upSpeed = 1f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="left_liftplatform2"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 2f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			MovePlatformEventFunction();
			eCtrl.ComboBreak();
					}
					
		if (playerCollision.tag =="left_liftplatform3"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 3f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="left_liftplatform4"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 3f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="right_liftplatform1"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 1f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="right_liftplatform2"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 2f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="right_liftplatform3"){
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			TurnOffOnlySecondNavigation();
			upSpeed = 3f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="right_liftplatform4"){
			TurnOffOnlySecondNavigation();
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			upSpeed = 3f;
			upplatform.Play();
			CheckPosition();
			StartCoroutine(MovingUpOnPlatform());
			eCtrl.FallSeekingEnemy();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		// Button-platform triggers move the path marker near the ride's landing point, start the
		// fixed ride, and call eCtrl to stop the level and break the combo.
		if (playerCollision.tag =="right_buttonplatform"){
			TurnOffRightPlatformNavigation();
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			MovingRightOnPlatform();
			buttonplatform.Play();
			eCtrl.PlatformStopLevel();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
		if (playerCollision.tag =="left_buttonplatform"){
			TurnOffLeftPlatformNavigation();
			ArrwsButtonScript.ChangeArrowsStateToDefault();
			MovingLeftOnPlatform();
			buttonplatform.Play();
			eCtrl.PlatformStopLevel();
			eCtrl.ComboBreak();
			MovePlatformEventFunction();
					}
					
					
		// && binds tighter than ||, so each enemy tag is tested together with AfterDeadFlag ==
		// false. Hits during the post-death blink are ignored.
		if (playerCollision.tag =="Enemy1" && AfterDeadFlag == false || playerCollision.tag =="Enemy2" && AfterDeadFlag == false || playerCollision.tag =="Enemy3" && AfterDeadFlag == false || playerCollision.tag =="Seeking_enemy" && AfterDeadFlag == false){	
			// Launches the extra life at most once between RestartLevel calls, and only on even
			// non-zero levels. For example, a hit on level 4 launches it once, while a hit on
			// level 3 or 0 does not.
			if(eCtrl.level % 2 == 0 && lifeislaunched == false && eCtrl.level != 0 ){
				eCtrl.LaunchExtraLifeFunction();
				lifeislaunched = true;
			}
			
			CollisionRoutine();
						}
						
		else if(playerCollision.tag == "Bonus"){
			bonuspickup.Play();
						}
					
		// ExtraLife and ExtraCrys only play the pickup sound here.
		if(playerCollision.tag == "ExtraLife"){
			bonuspickup.Play();
						}
					
		if(playerCollision.tag == "ExtraCrys"){
			bonuspickup.Play();
						}
		}

	/// <summary>
	/// Leaving an edge-to-platform tile cancels the sideways lift jump, so it is offered only while
	/// standing on that tile.
	/// </summary>
	void OnTriggerExit (Collider playerCollision) {
	
			if (playerCollision.tag =="left_edge_to_platform"){
					SpecialMoveRuleL = false;
					SpecialMoveRuleR = false;
			}
			
			if (playerCollision.tag =="right_edge_to_platform"){
					SpecialMoveRuleL = false;
					SpecialMoveRuleR = false;
			}
	}	
		
	/// <summary>
	/// AfterDeadFlag is raised before anything else so further enemy triggers and the direction
	/// fallback stay off until it is cleared.
	/// </summary>
	void CollisionRoutine()
    {
		AfterDeadFlag = true;
		// The death sound is skipped while the game is paused.
		if(EventController.gamePaused == false){
				deathsound.Play();
		}
		jumpUpNotAllowed = true;
		jumpDownNotAllowed = false;
		jumpLeftNotAllowed = true;
		jumpRightNotAllowed = false;
		CollisionWithEnemy();
    }
	
	/// <summary>
	/// Stops every movement, teleports to the start tile (18, 7, 6), resets navigation and arrows,
	/// and takes a life through eCtrl. It then blinks the body if lives remain.
	/// </summary>
	void CollisionWithEnemy(){
		// On level 0 lives are set to 2 before DecreaseLife runs.
		if (eCtrl.level == 0)
					eCtrl.lives = 2;
		previousHoriz = 0;
		previousVert = 0;
		horizontal = 0;
		vertical = 0;
		
		// Running hops are killed first so their tweens do not keep moving the player after the
		// teleport below.
		if (PlayerMoveSeq != null && PlayerMoveSeq.IsPlaying()){
		PlayerMoveSeq.Kill();
		}
		SpecPlayerLeftSeq.Kill();
		SpecPlayerRightSeq.Kill();
		MovetoUpSeq.Kill();
		isPlaying = false;
		isPlayingOnPlatform = false;
		eCtrl.playerOnLift = false;
		transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		// CollisionStopLevel is called before the teleport; CheckPosition follows it so the cache
		// holds the start tile.
		eCtrl.CollisionStopLevel();
		transform.position = new Vector3(18f, 7f, 6f);
		TurnOffNavigation();
		ArrwsButtonScript.ChangeArrowsStateToDefault();
		eCtrl.ComboBreak();
		CheckPosition();
		eCtrl.DecreaseLife();
        // With no lives left there is no blink, so the flag is cleared at once.
        if(eCtrl.lives != 0)
        co = StartCoroutine(Bodyblinking());
        else
             AfterDeadFlag = false;
	}
	
	/// <summary>
	/// Hides both path sprites and puts the first path marker at (18, 6.51, 6), 0.49 below the
	/// start tile's resting point (18, 7, 6).
	/// </summary>
	void TurnOffNavigation() {
		PathSpriteScript.rend.enabled = false;
		ScndPathScript.rend.enabled = false;
		FrstPathScript.transform.position = new Vector3(18f, 6.51f, 6f);
	}
	void TurnOffLeftPlatformNavigation() {
		PathSpriteScript.rend.enabled = false;
		ScndPathScript.rend.enabled = false;
		FrstPathScript.transform.position = new Vector3(15f, 3.51f, 6f);
	}
	void TurnOffRightPlatformNavigation() {
		PathSpriteScript.rend.enabled = false;
		ScndPathScript.rend.enabled = false;
		FrstPathScript.transform.position = new Vector3(18f, 3.51f, 3f);
	}
		
	/// <summary>
	/// Despite its name, this enables both path renderers. MovingUpOnPlatform then hides the second
	/// one once the lift ride starts.
	/// </summary>
	void TurnOffOnlySecondNavigation() {
		PathSpriteScript.rend.enabled = true;
		ScndPathScript.rend.enabled = true;
		FrstPathScript.transform.position = new Vector3(18f, 6.51f, 6f);
	
	}
	
	
	/// <summary>
	/// Toggles the body 11 times with ten 0.2 s waits, about 2 s in all, ending visible.
	/// AfterDeadFlag stays set until the end.
	/// </summary>
	IEnumerator Bodyblinking()
	{
		float blinkingfreq = 0.2f;
		Body.SetActive(true);
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(false);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(true);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(false);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(true);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(false);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(true);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(false);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(true);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(false);  
		yield return new WaitForSeconds (blinkingfreq);
		Body.SetActive(true); 
        AfterDeadFlag = false;
	}
	
	/// <summary>
	/// Every Setup method reads these cached values. It must run after each hop, ride or teleport,
	/// before the next tween is built.
	/// </summary>
	void CheckPosition(){
		myPositionX = transform.position.x;
		myPositionY = transform.position.y;
		myPositionZ = transform.position.z;
	}
	
	/// <summary>
	/// Builds an up hop from the cached position. The first tween rises 1.5 over PlayerStepFreq; at
	/// half that time a second tween heads to (x+1, y+1, z) over three quarters of it, while the
	/// body turns toward -X. With PlayerStepFreq 0.4, the rise runs 0 to 0.4 s, the second tween
	/// 0.2 to 0.5 s, and the sequence ends at 0.56 s.
	/// </summary>
	void SetupMoveUpSequence(){
	PlayerMoveSeq = DOTween.Sequence();
	PlayerMoveSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), PlayerStepFreq))
	.Insert(PlayerStepFreq/2, transform.DOMove(new Vector3 (myPositionX + 1f, myPositionY + 1f, myPositionZ), PlayerStepFreq - PlayerStepFreq/4))
	.SetEase(Ease.OutSine)
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX -1,myPositionY,myPositionZ), PlayerStepFreq, AxisConstraint.Y, Vector3.up))
	.AppendInterval(waitingtime);
	}
	
	/// <summary>
	/// Same timing as the up hop. It ends at (x-1, y-1, z) after an arc through y+1.
	/// </summary>
	void SetupMoveDownSequence(){
	PlayerMoveSeq = DOTween.Sequence();
	PlayerMoveSeq.Append(transform.DOMove(new Vector3 (myPositionX - 1f, myPositionY + 1f, myPositionZ), PlayerStepFreq))
	.Insert(PlayerStepFreq/2, transform.DOMove(new Vector3 (myPositionX - 1f, myPositionY - 1f, myPositionZ), PlayerStepFreq - PlayerStepFreq/4))
	.SetEase(Ease.OutSine)
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX +1,myPositionY,myPositionZ), PlayerStepFreq, AxisConstraint.Y, Vector3.up))
	.AppendInterval(waitingtime);
	}
	
	/// <summary>
	/// Same timing. It ends at (x, y-1, z-1).
	/// </summary>
	void SetupMoveRightSequence(){
	PlayerMoveSeq = DOTween.Sequence();
	PlayerMoveSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1f, myPositionZ - 1f), PlayerStepFreq))
	.Insert(PlayerStepFreq/2, transform.DOMove(new Vector3 (myPositionX, myPositionY - 1f, myPositionZ - 1f), PlayerStepFreq - PlayerStepFreq/4))
	.SetEase(Ease.OutSine)
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX, myPositionY, myPositionZ + 1), PlayerStepFreq, AxisConstraint.Y, Vector3.up))
	.AppendInterval(waitingtime);
	}
	
	/// <summary>
	/// Same timing as the up hop. It ends at (x, y+1, z+1).
	/// </summary>
	void SetupMoveLeftSequence(){
	PlayerMoveSeq = DOTween.Sequence();
	PlayerMoveSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), PlayerStepFreq))
	.Insert(PlayerStepFreq/2, transform.DOMove(new Vector3 (myPositionX, myPositionY + 1f, myPositionZ + 1f), PlayerStepFreq - PlayerStepFreq/4))
	.SetEase(Ease.OutSine)
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX , myPositionY , myPositionZ - 1), PlayerStepFreq, AxisConstraint.Y, Vector3.up))
	.AppendInterval(waitingtime);
	}
	
	/// <summary>
	/// Fixed-length jump from the left edge tile toward a lift. It rises 1.5, then from 0.16 s
	/// moves 1.75 along +Z at the original height, ending near 0.41 s with no trailing pause.
	/// </summary>
	void SetupMoveLeftSpecialSequence(){
	SpecPlayerLeftSeq = DOTween.Sequence();
	SpecPlayerLeftSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f))
	.Insert(0.16f, transform.DOMove(new Vector3 (myPositionX, myPositionY, myPositionZ + 1.75f), 0.25f))
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX , myPositionY , myPositionZ + 1), 0.2f, AxisConstraint.Y, Vector3.up))
	.SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// Like the left special, but the 1.75 offset is along +X.
	/// </summary>
	void SetupMoveRightSpecialSequence(){
	SpecPlayerRightSeq = DOTween.Sequence();
	SpecPlayerRightSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), 0.25f))
	.Insert(0.16f, transform.DOMove(new Vector3 (myPositionX + 1.75f, myPositionY, myPositionZ), 0.25f))
	.Insert(0.01f, transform.DOLookAt(new Vector3 (myPositionX , myPositionY , myPositionZ + 1), 0.2f, AxisConstraint.Y, Vector3.up))
	.SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// Lift ride from the cached position. It rises 1.5 over 0.5 s, moves to (19.75, 9.1, 7.75)
	/// over upSpeed seconds, and returns to the start tile via (18, 7.3, 6). With upSpeed 3 it
	/// lasts 0.5 + 3 + 1.25 + 0.1 = 4.85 s.
	/// </summary>
	void SetupMoveToUpOnPlatform(){
	MovetoUpSeq = DOTween.Sequence();
	MovetoUpSeq.Append(transform.DOMove(new Vector3 (myPositionX, myPositionY + 1.5f, myPositionZ), 0.5f))
	.Append(transform.DOMove(new Vector3 (19.75f, 9.1f, 7.75f), upSpeed))
	.Append(transform.DOMove(new Vector3 (18f, 7.3f, 6f), 1.25f))
	.Append(transform.DOMove(new Vector3 (18f, 7f, 6f), 0.1f))
	.SetEase(Ease.Linear);
	}
	
	/// <summary>
	/// Fixed button-platform ride that ignores the cache. It moves out for 2 s, waits 1 s, moves
	/// back for 2 s, and settles at (15, 4, 6), 5.05 s in all. The right ride does the same but
	/// ends at (18, 4, 3).
	/// </summary>
	void SetupButtonLeftSequence(){
	SpecButtonPlayerLeftSeq = DOTween.Sequence();
	SpecButtonPlayerLeftSeq.Append(transform.DOMove(new Vector3 (15f, 3.6f, 10f), 2f))
	.AppendInterval(1f)
	.Append(transform.DOMove(new Vector3 (15f, 4.2f, 6f), 2f))
	.Append(transform.DOMove(new Vector3 (15f, 4f, 6f), 0.05f))
	.SetEase(Ease.OutQuad);
	}
	
	void SetupButtonRightSequence(){
	SpecButtonPlayerRightSeq = DOTween.Sequence();
	SpecButtonPlayerRightSeq.Append(transform.DOMove(new Vector3 (22f, 4.1f, 3f), 2f))
	.AppendInterval(1f)
	.Append(transform.DOMove(new Vector3 (18f, 4.2f, 3f), 2f))
	.Append(transform.DOMove(new Vector3 (18f, 4f, 3f), 0.05f))
	.SetEase(Ease.OutQuad);
	}
	
	/// <summary>
	/// Each normal hop coroutine follows the same order: lock, build from the cache, play, raise
	/// the move event, wait, re-cache, unlock.
	/// </summary>
	IEnumerator MovingUp(){
	isPlaying = true;
	SetupMoveUpSequence();
	PlayerMoveSeq.PlayForward();
	MoveUpEventFunction();
	yield return PlayerMoveSeq.WaitForCompletion();
	CheckPosition();
	isPlaying = false;
	}
	
	IEnumerator MovingDown(){
	isPlaying = true;
	SetupMoveDownSequence();
	PlayerMoveSeq.PlayForward();
	MoveDownEventFunction();
	yield return PlayerMoveSeq.WaitForCompletion();
	CheckPosition();
	isPlaying = false;
	}
	
	IEnumerator MovingRight(){
	isPlaying = true;
	SetupMoveRightSequence();
	PlayerMoveSeq.PlayForward();
	MoveRightEventFunction();
	yield return PlayerMoveSeq.WaitForCompletion();
	CheckPosition();
	isPlaying = false;
	}
	
	IEnumerator MovingLeft(){
	isPlaying = true;
	SetupMoveLeftSequence();
	PlayerMoveSeq.PlayForward();
	MoveLeftEventFunction();
	yield return PlayerMoveSeq.WaitForCompletion();
	CheckPosition();
	isPlaying = false;
	}
	
	/// <summary>
	/// isPlaying is left true when this finishes. MovingUpOnPlatform, EndOfPlatformAnimation,
	/// CollisionWithEnemy and RestartLevel are the places that clear it.
	/// </summary>
	IEnumerator MovingLeftSpecial(){
	isPlayingOnPlatform = true;
	eCtrl.playerOnLift = true;
	isPlaying = true;
	SetupMoveLeftSpecialSequence();
	SpecPlayerLeftSeq.PlayForward();
	yield return SpecPlayerLeftSeq.WaitForCompletion();
	CheckPosition();
	}
	
	IEnumerator MovingRightSpecial(){
	isPlayingOnPlatform = true;
	eCtrl.playerOnLift = true;
	isPlaying = true;
	SetupMoveRightSpecialSequence();
	SpecPlayerRightSeq.PlayForward();
	yield return SpecPlayerRightSeq.WaitForCompletion();
	CheckPosition();
	}
	
	/// <summary>
	/// Sets the same flags as a Top tile, since the ride ends on the start tile. It raises jumpL
	/// for both left and right lifts, and clears the hop and lift state only when the ride
	/// completes.
	/// </summary>
	IEnumerator MovingUpOnPlatform(){
	jumpUpNotAllowed = true;
	jumpDownNotAllowed = false;
	jumpLeftNotAllowed = true;
	jumpRightNotAllowed = false;
	SpecialMoveRuleL = false;
	SpecialMoveRuleR = false;
	SetupMoveToUpOnPlatform();
	ScndPathScript.rend.enabled = false;
	MovetoUpSeq.PlayForward();
	JumpLeftEvent();
	yield return MovetoUpSeq.WaitForCompletion();
	CheckPosition();
	isPlaying = false;
	eCtrl.playerOnLift = false;
	isPlayingOnPlatform = false;
	}
	
	/// <summary>
	/// The collider stays off for the whole ride so no tile or enemy triggers fire on the way. The
	/// direction pair is zeroed so the player stands still after landing.
	/// </summary>
	public void MovingRightOnPlatform(){
	collid.enabled = false;
	jumpUpNotAllowed = true;
	jumpDownNotAllowed = false;
	jumpLeftNotAllowed = false;
	jumpRightNotAllowed = false;
	SpecialMoveRuleL = false;
	SpecialMoveRuleR = false;
	SetupButtonRightSequence();
	SpecButtonPlayerRightSeq.PlayForward();
	JumpButtonEvent();
	previousHoriz = 0;
	previousVert = 0;
	horizontal = 0;
	vertical = 0;
	// EndOfPlatformAnimation re-enables the collider and clears the ride state once the sequence
	// finishes.
	SpecButtonPlayerRightSeq.OnComplete(EndOfPlatformAnimation);
	}
	
	public void MovingLeftOnPlatform(){
	collid.enabled = false;
	jumpUpNotAllowed = false;
	jumpDownNotAllowed = false;
	jumpLeftNotAllowed = true;
	jumpRightNotAllowed = false;
	SpecialMoveRuleL = false;
	SpecialMoveRuleR = false;
	SetupButtonLeftSequence();
	SpecButtonPlayerLeftSeq.PlayForward();
	JumpButtonEvent();
	previousHoriz = 0;
	previousVert = 0;
	horizontal = 0;
	vertical = 0;
	SpecButtonPlayerLeftSeq.OnComplete(EndOfPlatformAnimation);
	}
	
	/// <summary>
	/// Completion callback for both button rides. It refreshes the cache so the next hop starts
	/// from the landing point.
	/// </summary>
	public void EndOfPlatformAnimation (){
	CheckPosition();
	isPlaying = false;
	collid.enabled = true;
	isPlayingOnPlatform = false;
	eCtrl.playerOnLift = false;
	}
	
	
	/// <summary>
	/// These raisers are public, so other scripts can fire the move and platform events without a
	/// hop.
	/// </summary>
	public void MoveDownEventFunction(){
		if(MoveD != null)
			MoveD();}
			
	public void MoveUpEventFunction(){
		if(MoveUp != null)
			MoveUp();}
	
	public void MoveLeftEventFunction(){
		if(MoveL != null)
			MoveL();}
			
	public void MoveRightEventFunction(){
		if(MoveR != null)
			MoveR();}
			
	public void MovePlatformEventFunction(){
		if(MovePlatformEvent != null)
			MovePlatformEvent();}
	
}
