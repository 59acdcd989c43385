/*
 * Runs one round of the tile-matching game: it builds groups of tiles, releases them one at a time
 * through a standby slot, moves released groups along until they pass a goal line, and checks taps
 * on four rows of control tiles against the groups on show. Awake builds everything once. Each
 * Update then reads a tap, advances the release timer, moves groups, registers groups past
 * dropPoint in showList and counts misses. ListenedManager does the matching: tapped tiles are
 * held in tempListen, a group whose whole listen list is held is cleared, and held tiles that
 * another shown group still needs stay held. The round ends when misses reach missnumberMax or
 * when every group is either cleared or missed; results, unlock keys and match statistics then go
 * to PlayerPrefs. The static fields carry the level settings and are read in Awake, so they must
 * hold the level's values by then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainControlHard : MonoBehaviour{
	//The Position for tile to tap;
	public GameObject containerWindow; 
	public GameObject containerReady;
	//The Tiles for the GameObject Pieces.
	public GameObject[] GroupTiles=new GameObject[11];

	public GameObject finished;
	public GameObject filter;
	public GameObject notFinished;
	public GameObject particleComplete;
	public GameObject cameraParticle;
	/// <summary>
	/// One group per entry, in release order. QueMaker rebuilds it with groupNumber entries, and
	/// the index also becomes each group's sortNumber.
	/// </summary>
	public GameObject [] instanceArray;
	public UISprite miss; 
	public UISprite tileConPrefab;
	public UISprite tileShowPrefab;
	public AudioClip touchTile;
	public AudioClip completedSound;
	public AudioClip failedSound;
	public AudioClip bonusSound;
	public AudioClip missSound;
	public AudioClip clearSound;
	public AudioClip notclearSound;
	public AudioClip standbySound;
	public AudioClip dropdownSound;
	//pattern setting
	public int hardtileLength;
	//Mode Selector;
	public static bool normalBool;
	public static bool hardBool;
	//Random Mode;
	public static bool isRandom;
	//Practice Mode;
	public static bool isnormalPractice;
	public static bool ishardPractice;
	//The Time of Random Model;
	public static float bonusTime;
	//The Run Time of failed;
	public static float failedTime;
	/// <summary>
	/// Total groups in the round. Every loop over instanceArray and both end conditions in Update
	/// depend on it.
	/// </summary>
	public static int groupNumber; // the group number of show the tile.


	//private property to find correct tile.
	private Ray cameraRay; //create a ray to get the touch object;
	private RaycastHit tileHit; //create a raycast to get the message of hit;
	private Touch touch;

	/// <summary>
	/// Index of the next group to leave standby for dropPoint. StandByToGo advances it, and
	/// stageNumber shows groupNumber minus it.
	/// </summary>
	private  int showNumber;//is used to moveTo the target gameobject by index.
	/// <summary>
	/// Also the next free slot in faildetailArray and faildetailListen, which hold three entries
	/// each.
	/// </summary>
	private  int missgroupNumber; //record the number of miss by one;
	/// <summary>
	/// Index of the next group to tween into the standby slot. It starts at 1 (see MoveToStandBy)
	/// and runs one ahead of showNumber.
	/// </summary>
	private  int standbyNumber;

	//public property
	//the tile type of board, it will effect the properties of  tiles on the board.
	public int typeTile;
	public int Interval;    //Define the interval time in number.
	//MainControlHard Setting
	public  static bool isgoing;
	//UILabel
	public UILabel missnumberText;
	public UILabel leveltopText;
	public UILabel stageNumber;
	public int missnumberMax; //the number of the missing count , if it up to three , the game will be finished.
	public int clearNumber;	//record the number of completing match.
	//failed table
	public GameObject failedTable;
	public GameObject failMenu;

	//GameObject
	public GameObject bonustimeLine;
	public GameObject failedManager;
	public GameObject recordingUI;
	public GameObject [] showFailed;

	//private property
	private bool isbonusRun;//judge the bonus run is starting. if is true, stop the other runs.
	/// <summary>
	/// Bonus countdown state. BonusTime counts runtime up to bonusTime and resets it to zero at the
	/// end. FailedRun uses locals of the same names, so the penalty never touches these.
	/// </summary>
	private float runtime; // the time value
	private float remaintime; // the surplus of the time value.
	/// <summary>
	/// Count of groups, from index 0, that AddToShowList has already placed in showList.
	/// </summary>
	private int listedNumber;

	private string dateAndTimeVar; //Save The date of player finished pattern.
	private UILabel runtimeLabel;
	/// <summary>
	/// Seconds since the last release. ReSet starts it just under standupTimeMax, so the first
	/// release fires in the first frames.
	/// </summary>
	private float stackTime; // the update time value of the stack creat method;
	/// <summary>
	/// Set by BonusTime and cleared at the end of DropDown. While it is set and isgoing is false,
	/// StandByTile pauses the tweens of the next release and the next standby group.
	/// </summary>
	private bool isDropDown;  //judge is the gameobject is dropdown-ing.

	public UISprite filterStandBy;

	//the listen amount value in each level , the function called "reSet".
	public static int minlistenAmount;	//the min listen tile number
	public static int maxlistenAmount;	//the max listen tile number
	//the max time of two standup time
	public static int levelValue; // the level number need to defineded
	public static float standupTimeMax;
	//the min length of one tile group;
	public static int minLength; 
	//the max length of one tile group;
	public static int maxLength;
	public static float speedLevel;
	public static float stepTime;
	/// <summary>
	/// Groups in play, each mapped to its listen list (the tiles it still waits for). A group
	/// enters in AddToShowList and leaves when ContainStepByStep misses it or ListenedManager
	/// clears it.
	/// </summary>
	public Dictionary<GameObject,List<StackDetail>> showList=new Dictionary<GameObject, List<StackDetail>>();
	public Transform[] controlTransform = new Transform[4];
	/// <summary>
	/// Every control tile sprite under the four controlTransform rows, filled once by
	/// ShowControlTile. All collider toggles and colour changes on control tiles go through this
	/// list.
	/// </summary>
	private List<UISprite> mah=new List<UISprite>();
	/// <summary>
	/// Motion per second applied to released groups: the negated local y of containerReady, later
	/// scaled by moveSpeed and Time.deltaTime.
	/// </summary>
	private Vector3 moveUpdate;
	public int tempfingerNumber;
	/// <summary>
	/// Groups found complete during one ListenedManager call. FinalRecover empties it.
	/// </summary>
	private List<GameObject> tempObjectList=new List<GameObject>();//save the complete gameobject for showlist
	/// <summary>
	/// Control tiles held (greyed, combo marker shown) across taps, deduplicated by nameAndNum.
	/// Entries leave when the groups that need them are cleared or missed.
	/// </summary>
	private List<StackDetail> tempListen=new List<StackDetail>();
	/// <summary>
	/// Scratch list that ListenedManager uses to take entries out of tempstackdetail. It is cleared
	/// after each use.
	/// </summary>
	private List<StackDetail> templist = new List<StackDetail>();
	/// <summary>
	/// Listen entries of the groups cleared by the current tap, minus any that an uncleared shown
	/// group also needs. FinalRecover releases these tiles and then clears the list.
	/// </summary>
	private List<StackDetail> tempstackdetail = new List<StackDetail>();
	/// <summary>
	/// Tile sprites of up to three missed groups. ContainStepByStep fills slot missgroupNumber, and
	/// ShowMissDetail reads the slots back.
	/// </summary>
	private UISprite[][] faildetailArray = new UISprite[3][];
	private List<StackDetail>[] faildetailListen=new List<StackDetail>[3];
	/// <summary>
	/// Duration of the standby and drop tweens. ReSet sets it to 0.5 - 0.05 * speedLevel, e.g. 0.4
	/// s at speedLevel 2.
	/// </summary>
	private float passFloat;
	/// <summary>
	/// Local y of the standby slot, where the next group waits before it drops.
	/// </summary>
	private float standbyPoint = 315f;
	private GameObject failcycle;
	private GameObject bonusline;
	
	//the goal point value by mode
	private int goalPoint {
		// Local y past which a released group counts as missed in ContainStepByStep. Each of the
		// three mode properties returns 0 unless exactly one of normalBool and hardBool is set.
		get{
			int tempint=0;
			if(normalBool&&!hardBool)
			{
				tempint=2280;
			}
			if(hardBool&&!normalBool)
			{
				
				tempint=2255;
			}
			return tempint;
		}
	}
	//the drop point by mode, where a group leaves standby and starts to fall
	private float dropPoint {
		// Groups at or past this y are moved by StandByTile, and groups past it are entered in
		// showList by AddToShowList.
		get{
			float tempfloat=0.0f;
			if(normalBool&&!hardBool)
			{
				tempfloat=615f;
			}
			if(hardBool&&!normalBool){
				tempfloat=570f;
			}
			return tempfloat;
		}
	}
	//the end point by mode
	private float endPoint {
		// Used only in ReSet, where the span endPoint - dropPoint sets the length of the standby
		// wait.
		get{
			float tempfloat=0.0f;
			if(normalBool&&!hardBool)
			{
				tempfloat=2335f;
			}
			if(hardBool&&!normalBool){
				tempfloat=2260f;
			}
			return tempfloat;
		}
	}
	private float moveSpeed{
		// Multiplier on moveUpdate for each speed level. The float speedLevel is compared exactly,
		// so any value other than 0 to 4 gives 0 and released groups do not move.
		get{
			float tempfloat=0.0f;
			if(speedLevel==0)
				tempfloat=0.00015f;
			if(speedLevel==1)
				tempfloat=0.00018f;
			if(speedLevel==2)
				tempfloat=0.000227f;
			if(speedLevel==3)
				tempfloat=0.000305f;
			if(speedLevel==4)
				tempfloat=0.000453f;
			return tempfloat;
		}
	}
	private int speedFix{
		// Extra y added to each target in the non-random DropDown, growing with the speed level.
		// Like moveSpeed, it is 0 for any speedLevel outside 0 to 4.
		get{
			int tempint=0;
			if(speedLevel==0)
				tempint =24;
			if(speedLevel==1)
				tempint =28;
			if(speedLevel==2)
				tempint=34;
			if(speedLevel==3)
				tempint=44;
			if(speedLevel==4)
				tempint=65;
			return tempint;
		}
	}


	// the awake methods
	private void Awake()
	{
		// ReSet sets the timers and mode values, ShowControlTile fills mah, and QueMaker builds
		// instanceArray, which Update indexes from its first frame.
		ReSet ();
		ShowControlTile ();
		QueMaker();
		ShowBonusLineAndFailedCircle ();
	}
	void ReSet(){
		stepTime = 0.4f;
		runtime=0;
		remaintime=0;
		isbonusRun = false;
		isgoing = true;
		missgroupNumber = 0; //Write down the missing number of player do not tap
		typeTile = 4;
		showNumber = 0;
		Interval = 350;
		// Reads containerReady's local y, so that object must already be in place when Awake runs.
		moveUpdate = new Vector3 (0, -containerReady.transform.localPosition.y, 0);
		leveltopText.text = "LEVEL " + levelValue.ToString ();
		missnumberMax = 3;
		clearNumber = 0;
		miss.gameObject.SetActive (false);
		standbyNumber = 1;
		passFloat = 0.5f - speedLevel * 0.05f;
		// Standby wait in seconds, minus passFloat, the length of the tween that follows each
		// expiry. Hard mode at speedLevel 2 gives (570 - 315) / ((2260 - 570) / 17) - 0.4 = 255 /
		// 99.4 - 0.4 ≈ 2.17 s; normal mode at the same level gives about 2.57 s.
		standupTimeMax = (dropPoint - standbyPoint) / (((endPoint - dropPoint) / (25f - 4 * speedLevel))) - passFloat;
		stackTime = standupTimeMax - 0.0001f;
		Debug.Log ("levelValue :" + levelValue);
		Debug.Log ("standupTimeMax :" + standupTimeMax);
		Debug.Log ("speedLevel :" + speedLevel);
		Debug.Log ("minlistenAmount :" + minlistenAmount);
		Debug.Log ("maxlistenAmount :" + maxlistenAmount);
		Debug.Log ("minLength :" + minLength);
		Debug.Log ("maxLength :" + maxLength);

	}

	void Start(){
		// Recording starts only when the switch and support are both on. With the switch on but no
		// support, recordingUI keeps its scene state.
		if(Setting.recordSwitch){
			if(Setting.isSupported){
				recordingUI.SetActive(true);
				SetEveryPlay();
			}
		}else{
			recordingUI.SetActive(false);
		}
	}

	void SetEveryPlay(){
		Everyplay.StartRecording();
		string tempString=string.Empty;
		// levelName follows the level ranges: normal 1 to 10 is standard and 11 to 20 random; hard
		// 21 to 35 is standard and 36 to 50 random. Any other level, such as 0, is reported as
		// training.
		if (normalBool && !hardBool) {
			if(levelValue>0&&levelValue<=10){
				tempString="normal standard level "+levelValue.ToString();
			}else if(levelValue>=11&&levelValue<=20){
				tempString="normal random level "+levelValue.ToString();
			}else{
				tempString="normal training ";
			}
		}
		if(!normalBool&&hardBool){
			if(levelValue>=21&&levelValue<=35){
				tempString="hard standard level "+levelValue.ToString();
			}else if(levelValue>=36&&levelValue<=50){
				tempString="hard random level "+levelValue.ToString();
			}else{
				tempString="hard training ";
			}
		}

		Everyplay.SetMetadata("levelName",tempString);
		Everyplay.SetMetadata("gameName","Mahjong Array");
	}

	void ShowBonusLineAndFailedCircle(){
		// Both overlays are created hidden. BonusTime shows bonusline in random mode, and
		// FailedRun shows failcycle during a wrong-tap penalty.
		bonusline = Instantiate (bonustimeLine);
		bonusline.transform.parent = cameraParticle.transform.parent;
		bonusline.transform.localPosition = new Vector3 (-5, 1275, 0);
		bonusline.transform.localScale = new Vector3 (1, 1, 1);
		bonusline.SetActive (false);

		failcycle = Instantiate (failedManager);
		failcycle.transform.parent = transform;
		failcycle.transform.localPosition = new Vector3 (0, -121.0f, 0);
		failcycle.transform.localEulerAngles = new Vector3 (0, 0, 0);
		failcycle.transform.localScale = new Vector3 (2, 2, 1);
		failcycle.SetActive (false);
	}
	// Update is called once per frame
	//Update buffer methods
	void Update () {
		// The tap is resolved first, then the release timer, movement, showList registration and
		// miss detection. A group cleared by this tap is therefore already inactive when misses
		// are checked.
		TouchTile ();
		IsGoing ();
		StandByTile ();
		AddToShowList();
		ContainStepByStep ();
		// isgoing is set false before each end coroutine starts, so neither check fires again.
		// StandByTile restarts play only while groups remain and misses are under the limit, so an
		// ended round stays stopped.
		if(missgroupNumber>=missnumberMax&&isgoing){
			isgoing=false;
			StartCoroutine(FailedFinishedCheck());
		}
		// The round is cleared once every group is counted, with fewer than missnumberMax misses;
		// for example, 10 groups made up of 8 cleared and 2 missed.
		if(clearNumber+missgroupNumber==groupNumber&&missgroupNumber<missnumberMax&&isgoing){
			isgoing=false;
			StartCoroutine(ClearedCheck());
		}
	}

	void StandByTile(){
		// Restarts play after a bonus pause once no group is on show. The remaining-group and miss
		// conditions keep an ended round from restarting.
		if (showList.Count == 0 && !isgoing && clearNumber + missgroupNumber < groupNumber && missgroupNumber < missnumberMax) {
			isgoing = true;
		}
		if (isgoing) {
			for (int j = 0; j < groupNumber; j++) {
				// Resumes any tween that was paused during a bonus.
				iTween.Resume (instanceArray [j]);
				// Only groups that are released (not standby) and at or past dropPoint are moved by
				// hand. Before that, iTween tweens drive them.
				if (instanceArray [j].transform.localPosition.y >= dropPoint && instanceArray [j].activeSelf && !instanceArray [j].GetComponent<TileCondition> ().isStandBy) {
					instanceArray [j].transform.Translate (moveUpdate * Time.deltaTime * moveSpeed);
				}
			}
		} else {
			// During a bonus (isgoing false, isDropDown set), the group heading to dropPoint and
			// the one heading to standby are frozen mid-tween. The loop above resumes them when
			// play continues.
			if(showNumber<groupNumber&&isDropDown){
				iTween.Pause (instanceArray[showNumber]);
			}
			if(standbyNumber<groupNumber&&isDropDown){
				iTween.Pause(instanceArray[standbyNumber]);
			}
		}
	}
	void AddToShowList(){
		// listedNumber is never reset, so each group enters showList at most once. Groups are scanned from
		// the first index not yet added.
		for (int l = listedNumber; l < groupNumber; l++) {
			// Strictly greater than dropPoint, so a group resting exactly at its tween's end value
			// is listed only after StandByTile has moved it past.
			if (instanceArray [l].transform.localPosition.y > dropPoint) {
				showList.Add (instanceArray[l],instanceArray[l].GetComponent<TileCondition>().listListen);
				listedNumber++;
			}
		}
	}

	void IsGoing(){
		if (isgoing) {
			// The timer counts only while play runs, so bonus time pauses the release schedule.
			stackTime += Time.deltaTime;
			// Each expiry starts both tweens together. The group in standby moves down to dropPoint,
			// and the next one moves into standby at standbyPoint.
			if (stackTime > standupTimeMax) {	
					stackTime = 0;
					StartCoroutine (StandByToGo());
					StartCoroutine(MoveToStandBy());
			}
			if(showNumber<groupNumber){
				// The standby bar shows the fraction of the wait that is left, e.g. 0.5 halfway
				// through. It stays full once every group has been released.
				filterStandBy.fillAmount = (standupTimeMax - stackTime) / standupTimeMax;
			}else{
				filterStandBy.fillAmount =1;
			}
		}
	}

	IEnumerator StandByToGo(){
		// showNumber only advances after the tween time has passed, so the group keeps isStandBy
		// until it has reached dropPoint.
		if (showNumber < groupNumber) {
			// Activating the group makes it visible here, because QueMaker left every group
			// inactive at containerReady's origin.
			instanceArray [showNumber].SetActive (true);
			iTween.MoveTo (instanceArray [showNumber], iTween.Hash ("y", dropPoint, "islocal", true, "time", passFloat, "easeType", iTween.EaseType.easeInQuint, "loopType", "none"));
			yield return new WaitForSeconds(passFloat);
			GetComponent<AudioSource>().PlayOneShot(standbySound);
			GetComponent<AudioSource>().pitch=1;
			instanceArray[showNumber].GetComponent<TileCondition>().isStandBy=false;
			showNumber++;
		}
	}
    IEnumerator MoveToStandBy(){
		// standbyNumber starts at 1 because group 0 goes straight from the ready area to dropPoint.
		if (standbyNumber < groupNumber) {
			// The group becomes visible as it enters standby, one cycle before StandByToGo drops
			// it.
			instanceArray [standbyNumber].SetActive (true);
			iTween.MoveTo (instanceArray [standbyNumber], iTween.Hash ("y", standbyPoint, "islocal", true, "time", passFloat, "easeType", iTween.EaseType.easeInQuint, "loopType", "none"));
			yield return new WaitForSeconds(passFloat);
			standbyNumber++;
		}
	}
	IEnumerator RushTime(){
		// Only waits one frame.
		yield return null;
	}
	//the miss checker and reduce the number of missingnumbertext and update the stage number.
	public void ContainStepByStep() {

		// The labels show misses as n/3 and the number of groups not yet released.
		missnumberText.text=missgroupNumber.ToString() + "/3";
		stageNumber.text=(groupNumber-showNumber).ToString();
		for (int i=0; i < groupNumber; i++) {
			if(instanceArray[i].activeSelf&&!instanceArray[i].GetComponent<TileCondition>().isStandBy)
			{
				// A released group past goalPoint is a miss. Its tiles and listen list are saved
				// for the results table, and it is removed from showList before DeleteListCombo
				// runs, because that method keeps a tile held only if a group still in showList
				// needs it. The group is then hidden so it is never counted twice.
				if(instanceArray[i].transform.localPosition.y > goalPoint){//populate miss detail in this if();
					faildetailArray[missgroupNumber]=instanceArray[i].GetComponent<TileCondition>().tileUnion;
					faildetailListen[missgroupNumber]=instanceArray[i].GetComponent<TileCondition>().listListen;
					GetComponent<AudioSource>().PlayOneShot(missSound);
					GetComponent<AudioSource>().pitch=1;
					showList.Remove(instanceArray[i]);
					DeleteListCombo(instanceArray[i].GetComponent<TileCondition>().listListen);
					StartCoroutine(Miss());
					instanceArray[i].SetActive(false);
					missgroupNumber++;
				}
			}
		}
	}
	IEnumerator FinishedGame(){
		// Fades the filter, loads MainScene after 1.7 s, then empties iTween's tween list.
		filter.GetComponent<TweenColor> ().enabled = true;
		yield return new WaitForSeconds (1.7f);
		Application.LoadLevel ("MainScene");
		iTween.tweens.Clear ();
	}
	IEnumerator FailedFinishedCheck(){
		// Control tiles lose their colliders first, so no tap registers during the 4.5 s result
		// display.
		foreach(UISprite us in mah){
			us.gameObject.GetComponent<BoxCollider>().enabled=false;
		}
		yield return new WaitForSeconds (1.5f);
		notFinished.SetActive (true);
		notFinished.GetComponent<TweenPosition> ().enabled = true;
		notFinished.GetComponent<TweenScale> ().enabled = true;
		GetComponent<AudioSource> ().PlayOneShot (notclearSound);
		GetComponent<AudioSource> ().pitch = 1;
		yield return new WaitForSeconds (3f);
		// The failed result is written to the recording metadata only when misses equal the limit
		// exactly.
		if(missgroupNumber==missnumberMax){
			Everyplay.SetMetadata("result","did not pass");
		}
		if (Setting.isSupported && Setting.recordSwitch) {
			Everyplay.StopRecording();
			recordingUI.SetActive(false);
			Everyplay.ShowSharingModal();
		}
		notFinished.SetActive (false);
		ShowMissDetail ();
	}
	IEnumerator ClearedCheck(){
		foreach(UISprite us in mah){
			us.gameObject.GetComponent<BoxCollider>().enabled=false;
		}
		yield return new WaitForSeconds (1.5f);
		finished.SetActive (true);
		finished.GetComponent<TweenPosition> ().enabled = true;
		GetComponent<AudioSource> ().PlayOneShot (clearSound);
		GetComponent<AudioSource> ().pitch = 1;
		// Clearing a practice round refills its entry counter. A counter above 1 is set to its
		// maximum; otherwise it gains 3, so 0 becomes 3 and 1 becomes 4. The new value is saved to
		// PlayerPrefs.
		if(isnormalPractice){
			if(WatchAd.enternormalNumber>1){
				WatchAd.enternormalNumber=WatchAd.normalMax;
			}else{
				WatchAd.enternormalNumber+=3;
			}
			PlayerPrefs.SetInt("ENNormal",WatchAd.enternormalNumber);
		}
		if(ishardPractice){
			if(WatchAd.enterhardNumber>1){
				WatchAd.enterhardNumber=WatchAd.hardMax;
			}else{
				WatchAd.enterhardNumber+=3;
			}
			PlayerPrefs.SetInt("ENHard",WatchAd.enterhardNumber);
		}
		yield return new WaitForSeconds (3f);
		finished.SetActive (false);
		Everyplay.SetMetadata("result","passed");
		if (Setting.isSupported && Setting.recordSwitch) {
			recordingUI.SetActive(false);
			Everyplay.StopRecording();
			Everyplay.ShowSharingModal();
		}
		// A round with no misses returns to MainScene; any miss shows the miss table instead. The
		// PlayerPrefs writes below still run in this same frame, because FinishedGame yields
		// before it loads.
		if(missgroupNumber==0){
			StartCoroutine(FinishedGame());
		}else{
			ShowMissDetail();
		}
		//deny the off-level player ;
		// Level 0 is practice. Its pass key depends on which practice flag is set, and mixed flags
		// fall through to "levelPass0".
		if(levelValue==0&&isnormalPractice&&!ishardPractice){
			PlayerPrefs.SetInt("levelPass0normal",1);
		}else if(levelValue==0&&!isnormalPractice&&ishardPractice){
			PlayerPrefs.SetInt("levelPass0hard",1);
		}else{
			PlayerPrefs.SetInt("levelPass"+levelValue.ToString(),1);
		}

		// Unlocks the next level. Level 5 also opens 11 and level 25 also opens 36. The practice
		// rounds open level 1 (normal) or level 21 (hard).
		if (levelValue == 0 && isnormalPractice && !ishardPractice) {
			PlayerPrefs.SetInt ("levelOpen1", 1);
		} else if (levelValue == 0 && ishardPractice && !isnormalPractice) {
			PlayerPrefs.SetInt ("levelOpen21", 1);
		} else if (levelValue == 5) {
			PlayerPrefs.SetInt ("levelOpen" + (levelValue + 6).ToString (), 1);
			PlayerPrefs.SetInt ("levelOpen" + (levelValue+1).ToString (), 1);

		} else if (levelValue == 25) {
			PlayerPrefs.SetInt ("levelOpen" + (levelValue + 11).ToString (), 1);
			PlayerPrefs.SetInt ("levelOpen" + (levelValue+1).ToString (), 1);
		} else {
			PlayerPrefs.SetInt ("levelOpen" + (levelValue + 1).ToString (), 1);
		}
	}

	void ShowMissDetail(){
		// The table has six slots, two per miss: one for the tiles and one for the listen list.
		// Slots past the recorded misses are hidden, so one miss keeps only slots 0 and 1.
		for (int j = missgroupNumber*2; j < 6; j++) {
			failedTable.GetComponent<failedposition> ().failedTran [j].gameObject.SetActive (false);
		}
		failMenu.GetComponent<TweenScale> ().enabled = true;
		for (int i = 0; i < missgroupNumber; i++) {
			GameObject[] tempFailedGameObject=new GameObject[2];
			// The prefab is chosen by count, showFailed[n - 1] for n tiles, so showFailed must
			// cover the largest group length and the largest listen count.
			tempFailedGameObject[0]=Instantiate(showFailed[faildetailArray[i].Length-1]);
			for(int k=0;k<faildetailArray[i].Length;k++){
				tempFailedGameObject[0].GetComponent<stacktiledetail>().tiles[k].spriteName=faildetailArray[i][k].spriteName;
			}

			tempFailedGameObject[1]=Instantiate(showFailed[faildetailListen[i].Count-1]);
			List<StackDetail> tempstackdetail=new List<StackDetail>();
			// Rebuilds the listen list ordered by suit, in TileCondition.tileString order, then by
			// number 1 to 9. An entry matching no suit and number pair is left out of the rebuilt
			// list.
			for(int suit=0;suit<4;suit++){
				for(int number=1;number<10;number++){
					foreach(StackDetail sd in faildetailListen[i]){
						if(sd.tileName==TileCondition.tileString[suit]&&sd.tileNumber==number){
							tempstackdetail.Add(sd);
						}
					}
				}
			}
			faildetailListen[i]=tempstackdetail;
			tempFailedGameObject[1].GetComponent<UIGrid>().cellWidth=220;
			StackDetail[] tempsdArray=faildetailListen[i].ToArray();
			for(int k=0;k<tempsdArray.Length;k++){
				tempFailedGameObject[1].GetComponent<stacktiledetail>().tiles[k].spriteName=tempsdArray[k].nameAndNum;
			}
			for(int l=0;l<2;l++){
				// Slot i*2 gets the group's tiles, and slot i*2+1 gets its listen tiles.
				tempFailedGameObject[l].transform.parent=failedTable.GetComponent<failedposition>().failedTran[i*2+l];
				tempFailedGameObject[l].transform.localPosition=new Vector3(48,0,0);
				tempFailedGameObject[l].gameObject.layer=tempFailedGameObject[l].transform.parent.gameObject.layer;
				// The layer is copied to the object and to its direct children, because iterating
				// a Transform visits only its immediate children.
				foreach(Transform tempTran in tempFailedGameObject[l].GetComponentInChildren<Transform>()){
					tempTran.gameObject.layer=tempFailedGameObject[l].transform.parent.gameObject.layer;
				}

				float tempf1=0.8f;
				float tempf2=0.85f;
				float tempf3=0.9f;
				float tempf4=1f;
				// Scale depends on tile count: 13 tiles use 0.85, 12 use 0.9 and any other count
				// uses 1. The listen object (l == 1) is scaled by a further 0.8, e.g. 0.85 * 0.8 =
				// 0.68.
				if(tempFailedGameObject[l].GetComponent<stacktiledetail>().tiles.Length==13){
					if(l==1){
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf2*tempf1,tempf2*tempf1,tempf2*tempf1);
					}else{
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf2,tempf2,tempf2);
					}
				}else if(tempFailedGameObject[l].GetComponent<stacktiledetail>().tiles.Length==12){
					if(l==1){
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf3*tempf1,tempf3*tempf1,tempf3*tempf1);
					}else{
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf3,tempf3,tempf3);
					}
				}else{
					if(l==1){
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf4*tempf1,tempf4*tempf1,tempf4*tempf1);
					}else{
						tempFailedGameObject[l].transform.localScale=new Vector3(tempf4,tempf4,tempf4);
					}
				}
			}
		}
		iTween.tweens.Clear ();
	}
	 //collect the tiles of the 4 containers.
	void ShowControlTile(){
		// Control tiles are gathered from exactly four rows, so controlTransform needs all four
		// entries assigned.
		for(int i=0;i<4;i++){
			UISprite[] tempuis=controlTransform[i].gameObject.GetComponentsInChildren<UISprite>();	
			foreach(UISprite temp in tempuis){
				mah.Add(temp);
			}
		}
	}
	IEnumerator FailedRun(){
		failcycle.SetActive (true);

		runtimeLabel  =failcycle.GetComponent<failedruntimeShow>().runtimeLlabel;
		GetComponent<AudioSource> ().PlayOneShot (failedSound);
		GetComponent<AudioSource> ().pitch = 1;
		float runtime = 0;
		float remaintime = 0;
		bool colorchange = false;
		failcycle.SetActive (true);
		// The penalty lasts failedTime seconds, capped at 9.9.
		if (failedTime > 9.9f) {
			failedTime = 9.9f;
		} 
		// Every collider goes off at once. In the loop, tiles that are not held are kept dim and
		// disabled each frame, while held tiles keep their grey combo look.
		foreach (UISprite us in mah) {
			us.gameObject.GetComponent<BoxCollider> ().enabled = false;
			if(!us.GetComponent<StackTile>().isControled){
				us.color = new Color32 (255, 255, 255, 100);
			}

		}
		while (runtime < failedTime) {
			runtime += Time.deltaTime;
			// Remaining time is rounded to one decimal, e.g. 2.46 s left shows 2.5.
			remaintime = Mathf.Round ((failedTime - runtime) * 10) / 10;
			failcycle.GetComponent<UISprite>().fillAmount=1-(runtime/failedTime);
			if(!colorchange){
				// The green colour tween starts only once, with the remaining time at the first
				// frame as its duration.
				TweenColor.Begin(runtimeLabel.gameObject,remaintime,new Color32(143, 195, 52, 255));
				colorchange=true;
			}
			runtimeLabel.text = remaintime.ToString ();
			foreach (UISprite us in mah) {
				if(!us.GetComponent<StackTile>().isControled){
					us.color = new Color32 (255, 255, 255, 100);
					us.gameObject.GetComponent<BoxCollider> ().enabled = false;
				}		
			}
			if (runtime >= failedTime)
				break;
			yield return null;
		}
		// Colliders come back on after the penalty, except those of held combo tiles and, once the
		// game has ended, all of them.
		foreach (UISprite us in mah) {
			if(!us.GetComponent<StackTile>().isControled){
				// After the penalty, tiles that are not held get their colliders back only while
				// the round is still undecided. Held tiles stay disabled until they are released.
				us.gameObject.GetComponent<BoxCollider> ().enabled = missgroupNumber<missnumberMax&&clearNumber+missgroupNumber<groupNumber;
				us.color = new Color32 (255, 255, 255, 255);
			}
		}
		failcycle.SetActive (false);
		failcycle.GetComponent<UISprite>().fillAmount=1;
		TweenColor.Begin(runtimeLabel.gameObject,remaintime,new Color32(228, 0, 18, 255));
	}

	/// <summary>
	/// Logs a list's nameAndNum values, prefixed by the tap counter, to trace the matching lists.
	/// </summary>
	public void DebugLog(string tempString,List<StackDetail> sdList){
		StackDetail[] sdArray = sdList.ToArray ();
		string tempstring = string.Empty;
		for (int i = 0; i < sdArray.Length; i++) {
			tempstring+=sdArray[i].nameAndNum+", ";
		}
		Debug.Log (tempfingerNumber + ":"+tempString+" ："+tempstring+","+sdList.Count);
	}
	//touch the tile
	void TouchTile(){
		// Fire1 covers mouse clicks, and the hit must lie within 50 units of the main camera.
		if (Input.GetButtonDown ("Fire1")) {
			cameraRay=Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(cameraRay,out tileHit,50)){
				int tempint=tileHit.collider.gameObject.name.Length;
				// Drops the last character of the collider's name, so a name such as bamboo3
				// yields the suit bamboo. Only the four suit names count as tile taps.
				string tempString=tileHit.collider.gameObject.name.Substring(0,tempint-1);
				if(tempString=="bamboo"||tempString=="dot"||tempString=="wan"||tempString=="word")
				{
					GetComponent<AudioSource>().PlayOneShot(touchTile);
					GetComponent<AudioSource>().pitch=1;
					// The tapped tile's StackDetail is matched against every shown group's listen
					// list.
					StackDetail tempsd=tileHit.collider.gameObject.GetComponent<StackTile>().SD;
					ListenedManager(tempsd,tileHit.collider.gameObject);
				}
			}
		}
	}
	IEnumerator ButtonEffect(GameObject go){
		// The collider stays off for the 0.5 s pop, so the same tile cannot be tapped again during
		// it.
		go.GetComponent<BoxCollider> ().enabled = false;
		iTween.ScaleTo (go,iTween.Hash("Scale",new Vector3(1.2f,1.2f,1),"islocal",true,"time",0.2f,"easeType",iTween.EaseType.easeOutElastic,"loopType","none"));
		iTween.ScaleTo (go,iTween.Hash("Scale",new Vector3(1,1,1),"islocal",true,"delay",0.2f,"time",0.5f,"easeType",iTween.EaseType.easeOutElastic,"loopType","none"));
		yield return new WaitForSeconds (0.5f);
		go.GetComponent<BoxCollider> ().enabled = true;
	}
	//create the pattern of the game.
	public void QueMaker(){
		instanceArray=new GameObject[groupNumber];
		for (int i = 0; i < groupNumber; i++){
			// Normal mode picks a length from minLength to maxLength inclusive, because
			// Random.Range's int upper bound is exclusive. Hard mode always uses 4 and wins if
			// both flags are set. If neither flag is set, the previous value is reused.
			if(normalBool){
				//set the group number value between mix level and max level.
				hardtileLength=UnityEngine.Random.Range(minLength,maxLength+1);
			}
			if (hardBool) {
				//set the group number to 4;
				hardtileLength =4;
			}
			instanceArray [i]= Instantiate (GroupTiles [hardtileLength]);
			// Rerolls the group until FindCorrect yields a listen count between minlistenAmount
			// and maxlistenAmount inclusive. The loop has no other exit, so that range must be
			// reachable for the chosen length.
			do{
				instanceArray [i].GetComponent<TileCondition> ().specialMode=false;
				instanceArray [i].GetComponent<TileCondition> ().listUnion.Clear(); // clear the value of listunion in MainControlHard
				instanceArray [i].GetComponent<TileCondition> ().listListen.Clear(); // clear the value of listlisten in MainControlHard
				// CheckPlayerPref records only groups whose achievePoint is 78 or lower, so this
				// starting value of 200 counts for nothing unless it is lowered.
				instanceArray [i].GetComponent<TileCondition> ().achievePoint=200;
				instanceArray [i].GetComponent<TileCondition> ().tileChange=typeTile;
				instanceArray [i].GetComponent<TileCondition> ().FindCorrect();
				instanceArray[i].layer=containerReady.layer;
				instanceArray [i].transform.parent = containerReady.transform;
			}while(instanceArray [i].GetComponent<TileCondition> ().listListen.Count < minlistenAmount || instanceArray [i].GetComponent<TileCondition> ().listListen.Count > maxlistenAmount);

			if(!instanceArray[i].GetComponent<TileCondition>().specialMode){
				instanceArray[i].GetComponent<TileCondition>().CheckTheSameAchieve();
			}
			// sortNumber is the release order, and SortEvery and DropDown depend on it.
			instanceArray[i].GetComponent<TileCondition>().sortNumber=i;
			UISprite [] tempUis= instanceArray[i].GetComponent<TileCondition>().tileUnion;
			List<StackDetail> tempList=instanceArray[i].GetComponent<TileCondition>().listUnion;
			StackDetail[] tempsdArray=tempList.ToArray();
			// In random mode the sprites take a shuffled order from randomInt; otherwise they
			// follow listUnion order. Each sprite's name holds its nameAndNum and its tag holds
			// its suit.
			if(!isRandom)
			{
				for(int g=0;g< tempUis.Length;g++){
					tempUis[g].spriteName=tempsdArray[g].nameAndNum;
					tempUis[g].name=tempsdArray[g].nameAndNum;
					tempUis[g].tag=tempsdArray[g].tileName;
				}
			}
			else {
				int[] tempintarray= randomInt(tempsdArray.Length);
				for(int g=0;g< tempUis.Length;g++){
					tempUis[g].spriteName=tempsdArray[tempintarray[g]].nameAndNum;
					tempUis[g].name=tempsdArray[tempintarray[g]].nameAndNum;
					tempUis[g].tag=tempsdArray[tempintarray[g]].tileName;
				}
			}
			// Groups of 13 or more tiles are shrunk to 0.85.
			if(tempsdArray.Length<13){
				instanceArray[i].transform.localScale=new Vector3(1,1,1);
			}else{
				instanceArray[i].transform.localScale=new Vector3(0.85f,0.85f,0.85f);
			}
			// Every group starts inactive at containerReady's origin. StandByToGo and
			// MoveToStandBy activate and move the groups.
			instanceArray[i].transform.localPosition=new Vector3(0,0,0);
			instanceArray[i].gameObject.layer=instanceArray[i].transform.parent.gameObject.layer;
			instanceArray[i].SetActive(false);
		}
		// A second pass, run after all groups exist, sets every tile sprite's layer to its group's
		// rootTile layer.
		for (int i = 0; i < groupNumber; i++){
			foreach(UISprite ui in instanceArray[i].GetComponent<TileCondition>().tileUnion){
				ui.gameObject.layer=instanceArray[i].GetComponent<TileCondition>().rootTile.layer;
			}
		}
	}
	IEnumerator Miss(){
		miss.gameObject.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		miss.gameObject.SetActive (false);
	}
	//delete the listenlist from MainControlHard.showlist;
	public void DeleteListCombo(List<StackDetail> sdlist){
		List<StackDetail> tempsdlist=new List<StackDetail>();
		foreach(List<StackDetail> list in showList.Values){
			foreach(StackDetail temp2 in list){
				foreach(StackDetail temp1 in sdlist){
					foreach(StackDetail temp3 in tempListen){
						if(temp2.nameAndNum==temp1.nameAndNum&&temp3.nameAndNum==temp1.nameAndNum){
							tempsdlist.Add(temp1);
						}
					}
				}
			}
		}
		tempsdlist = RemoveTheSameSD (tempsdlist);
		foreach(UISprite us in mah){
			foreach(StackDetail temp1 in sdlist){
				// Entries are collected per control tile and per missed entry, then removed after
				// the inner loop, so tempListen is not changed while it is being iterated.
				List<StackDetail> tempstackdetail=new List<StackDetail>();
				foreach(StackDetail sd in tempListen){
					if(tempsdlist.Count==0){
						if(us.name==temp1.nameAndNum&&temp1.nameAndNum==sd.nameAndNum){
							iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1.1f,1.1f,1),"islocal",true,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
							iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1,1,1),"islocal",true,"delay",0.1f,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
							us.transform.FindChild("combo").gameObject.SetActive(false);
							us.color=new Color32(255,255,255,255);
							us.gameObject.GetComponent<Collider>().enabled=true;
							us.GetComponent<StackTile>().isControled=false;
							tempstackdetail.Add(temp1);
						}
					}else{
						if(!tempsdlist.Exists(stack=>stack.nameAndNum==us.name)){
							if(us.name==sd.nameAndNum&&us.name==temp1.nameAndNum){
								iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1.1f,1.1f,1),"islocal",true,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
								iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1,1,1),"islocal",true,"delay",0.1f,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
								us.transform.FindChild("combo").gameObject.SetActive(false);
								us.color=new Color32(255,255,255,255);
								us.gameObject.GetComponent<Collider>().enabled=true;
								us.GetComponent<StackTile>().isControled=false;
								tempstackdetail.Add(temp1);
							}
						}
					}
				}
				foreach(StackDetail temp in tempstackdetail){
					tempListen.Remove(temp);
				}
			}
		}
	}

	IEnumerator BonusTime(){
		// Pauses releases and movement for the bonus. isDropDown makes StandByTile freeze the
		// pending tweens.
		isgoing=false;
		isDropDown=true;
		// The cap of 9.99 s also bounds the pitch of the looping bonus sound, which is set to
		// bonusTime.
		if (bonusTime > 9.99f) {
			bonusTime = 9.99f;
		}
		bonusline.SetActive (true);
		if (showList.Count != 0) {
			GetComponent<AudioSource>().PlayOneShot(bonusSound);
			GetComponent<AudioSource>().pitch=bonusTime;
			GetComponent<AudioSource>().loop=true;
		}
		while (runtime < bonusTime) {
			runtime += Time.deltaTime;
			// Another successful tap during the bonus sets isbonusRun, which restarts the
			// countdown from full.
			if(isbonusRun){
				runtime=0;
				isbonusRun=false;
			}
			remaintime = Mathf.Round ((bonusTime - runtime) * 100) / 100;
			bonusline.GetComponent<timeline>().timeFlow.fillAmount=1-(runtime/bonusTime);
			bonusline.GetComponent<timeline>().timeShow.text = remaintime.ToString () + " s";
			// The bonus ends early once no group is on show.
			if (runtime >= bonusTime || showList.Count == 0)
				break;
			yield return null;
		}
		bonusline.SetActive (false);
		runtime = 0;
		// runtime is reset so the next bonus starts from zero.
		isgoing = true;
		GetComponent<AudioSource>().loop=false;
	}

	/// <summary>
	/// Resolves one tap. Each listen entry in showList that matches the tapped tile is counted and
	/// held in tempListen. The tile greys out if any matching group needs more than one tile, and a
	/// group that needs only this tile gets the pop effect. For example, with A waiting on dot3 and
	/// B on dot3 and wan5, tapping dot3 clears A, while dot3 stays held for B.
	/// </summary>
	public void ListenedManager(StackDetail touchsd,GameObject go){
		int tempint = 0;
		foreach(KeyValuePair<GameObject,List<StackDetail>> kv in showList){
			foreach(StackDetail sd in kv.Value){
				if(sd.nameAndNum==touchsd.nameAndNum){
					tempint++;
					tempListen.Add(sd);
					if(kv.Value.Count>1){
						go.GetComponent<StackTile>().isControled=true;
						go.GetComponent<UISprite>().color=new Color32(124,124,124,255);
						go.transform.FindChild("combo").gameObject.SetActive(true);
						go.GetComponent<Collider>().enabled=false;
						iTween.ScaleTo (go,iTween.Hash("Scale",new Vector3(0.75f,0.75f,1f),"islocal",true,"time",0.2f,"easeType",iTween.EaseType.easeInSine,"loopType","none"));
						iTween.ScaleTo (go,iTween.Hash("Scale",new Vector3(1,1,1),"islocal",true,"delay",0.2f,"time",0.2f,"easeType",iTween.EaseType.easeInSine,"loopType","none"));
					}
					if(kv.Value.Count==1){
						StartCoroutine(ButtonEffect(go));
					}
				}
			}
		}
		//combo 
		tempListen=RemoveTheSameSD (tempListen);
		DebugLog ("tempListen",tempListen);
		foreach(KeyValuePair<GameObject,List<StackDetail>> kv in showList){
			int tempint2=0;
			foreach(StackDetail sd in kv.Value){
				foreach(StackDetail sd2 in tempListen){
					if(sd.nameAndNum==sd2.nameAndNum){
						tempint2++;
					}
				}
			}
			// A group is complete when every one of its listen entries found a held match, e.g. 2
			// of 2.
			if(tempint2==kv.Value.Count){
				tempObjectList.Add(kv.Key);
				foreach(StackDetail sd in kv.Value){
					tempstackdetail.Add(sd);
				}
			}
		}
		tempstackdetail = RemoveTheSameSD (tempstackdetail);
		DebugLog ("tempstackdetail",tempstackdetail);
		// Entries that an uncleared group also waits on are taken out of tempstackdetail, so
		// FinalRecover leaves those tiles held.
		foreach (KeyValuePair<GameObject,List<StackDetail>> kv in showList) {
			int tempint3=0;
			foreach(GameObject go1 in tempObjectList){
				if(kv.Key==go1){
					tempint3++;
				}
			}
			if(tempint3==0){
				foreach(StackDetail sd0 in kv.Value){
					foreach(StackDetail sd1 in tempstackdetail){
						if(sd0.nameAndNum==sd1.nameAndNum){
							Debug.Log("do not delete ："+sd1.nameAndNum);
							templist.Add(sd1);
						}
	  		 		}
					foreach(StackDetail sd2 in templist){
							tempstackdetail.Remove(sd2);
							Debug.Log("remove :"+sd2.nameAndNum);
					}
					templist.Clear();
				}

			}
		}
		DebugLog ("tempstackdetail",tempstackdetail);
		//failed situation manager
		GameObject[] clearedGroups = SortEvery (tempObjectList);
		foreach(GameObject go1 in tempObjectList){
			showList.Remove(go1);
		}
		// A tap that matches no shown group starts the penalty instead of clearing anything.
		if(tempint==0){
			StartCoroutine(FailedRun());
		}else{
			StartCoroutine(DropDown(clearedGroups));
			// In random mode the first successful tap starts bonus time, and later taps extend it.
			if(isRandom){
				if(!bonusline.activeSelf){
					StartCoroutine(BonusTime());
				}else{
					isbonusRun=true;
				}
			}
			FinalRecover();
			tempfingerNumber++;
		}
	}
	private void FinalRecover(){
		// Snapshots the cleared groups. Only those still active are scored, given a particle and
		// counted in clearNumber; then all of them are hidden.
		GameObject[] clearedGroups = tempObjectList.ToArray ();
		int tempint = 0;
		foreach(GameObject go in tempObjectList){
			if(tempint<clearedGroups.Length&&go.activeSelf){
				StartCoroutine(CompleteParticleTransform(go));
				CheckPlayerPref(go);
				clearedGroups[tempint]=go;
				clearNumber++;
				tempint++;
			}
		}
		for(int i=0;i<clearedGroups.Length;i++){
			clearedGroups[i].SetActive(false);
		}
		DebugLog ("tempListen",tempListen);
		// Releases held control tiles whose entries belonged only to cleared groups, and drops
		// those entries from tempListen.
		foreach(UISprite us in mah){
			foreach(StackDetail sd in tempstackdetail){
				if(us.name==sd.nameAndNum&&us.GetComponent<StackTile>().isControled){
					Debug.Log("remove templisten ："+sd.nameAndNum);
					iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1.1f,1.1f,1),"islocal",true,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
					iTween.ScaleTo (us.gameObject,iTween.Hash("Scale",new Vector3(1,1,1),"islocal",true,"delay",0.1f,"time",0.1f,"easeType",iTween.EaseType.easeOutQuint,"loopType","none"));
					us.transform.FindChild("combo").gameObject.SetActive(false);
					us.color=new Color32(255,255,255,255);
					us.gameObject.GetComponent<Collider>().enabled=true;
					us.GetComponent<StackTile>().isControled=false;
				}
				List<StackDetail> tempsd=new List<StackDetail>();
				foreach(StackDetail tempsd1 in tempListen){
					if(sd.nameAndNum==tempsd1.nameAndNum){
						tempsd.Add(tempsd1);
					}
				}
				foreach(StackDetail removesd in tempsd){
					tempListen.Remove(removesd);
				}
			}
		}
		// Clearing both lists ends this tap's state. tempListen keeps the tiles that are still
		// held for other groups.
		tempstackdetail.Clear();
		tempObjectList.Clear();
		DebugLog ("tempListen",tempListen);
		DebugLog ("tempstackdetail",tempstackdetail);
		DebugLog ("templist",templist);
	}
	/// <summary>
	/// Closes the gaps left by cleared groups. Cleared and shown groups are sorted by sortNumber,
	/// highest first, and their current positions are recorded. The k-th shown group then moves to
	/// the k-th recorded position whenever its sortNumber is lower than that slot's. For example,
	/// with groups 4 and 2 shown and 3 cleared, the combined order is 4, 3, 2, so group 2 takes
	/// group 3's old y.
	/// </summary>
	IEnumerator DropDown(GameObject[] clearedGroups){
		int step=0;
		int tempsort=0;
		int temp1=0;
		List<GameObject> tempGameObjectList = new List<GameObject> ();
		foreach (GameObject go in clearedGroups) {
			tempGameObjectList.Add (go);
		}
		foreach (GameObject go in showList.Keys) {
			tempGameObjectList.Add (go);
		}
		GameObject[] allGroups = SortEvery (tempGameObjectList);
		Vector3[] allvectorArray=new Vector3[allGroups.Length];

		bool isdownVoice = false;
		foreach (GameObject go in allGroups) {
			allvectorArray[tempsort]=go.transform.localPosition;
			tempsort++;
		}
		GameObject[] shownGroups=new GameObject[showList.Count];
		foreach(GameObject go in showList.Keys){
			shownGroups[temp1]=go;
			iTween.Resume(go);
			temp1++;
		}
		shownGroups = SortEvery (shownGroups);
		if (isRandom) {
			// Random mode shortens each step so all steps fit in bonusTime; 5 groups and 1.5 s
			// give 0.3 s steps. Groups then move one after another, with a sound for each move.
			if(showList.Count*stepTime>bonusTime){
				stepTime=bonusTime/showList.Count;
			}
			float tempFloat=0;
			Debug.Log("isDropDown :"+isDropDown);
			for (step = 0; step < shownGroups.Length; step++) {
				if(shownGroups[step].GetComponent<TileCondition>().sortNumber<allGroups[step].GetComponent<TileCondition>().sortNumber){
					tempFloat=shownGroups[step].transform.localPosition.y-allvectorArray[step].y;
					iTween.MoveTo(shownGroups[step],iTween.Hash("y",shownGroups[step].transform.localPosition.y-tempFloat,"islocal",true,"time",stepTime,"easeType",iTween.EaseType.easeOutBounce,"loopType","none"));
					yield return new WaitForSeconds(stepTime);
					GetComponent<AudioSource>().PlayOneShot(dropdownSound);
					GetComponent<AudioSource>().pitch=1;
				}
			}
		}else{
			// Otherwise every gap closes at once, with speedFix added to each target y, and one
			// sound plays if anything moved.
			float tempFloat=0;
			Debug.Log("isDropDown :"+isDropDown);
			for (step = 0; step < shownGroups.Length; step++) {
				if(shownGroups[step].GetComponent<TileCondition>().sortNumber<allGroups[step].GetComponent<TileCondition>().sortNumber){
					isdownVoice= true;
					tempFloat=shownGroups[step].transform.localPosition.y-allvectorArray[step].y;
					iTween.MoveTo(shownGroups[step],iTween.Hash("y",shownGroups[step].transform.localPosition.y-tempFloat+speedFix,"islocal",true,"time",stepTime,"easeType",iTween.EaseType.easeOutBounce,"loopType","none"));
				}
			}
			yield return new WaitForSeconds(stepTime);
			if(isdownVoice){
				GetComponent<AudioSource>().PlayOneShot(dropdownSound);
				GetComponent<AudioSource>().pitch=1;
			}
		}
		// Clearing isDropDown stops StandByTile from pausing pending tweens, and stepTime returns
		// to its default.
		isDropDown=false;
		stepTime=0.4f;
	}

	void CheckPlayerPref(GameObject go){
		dateAndTimeVar = DateTime.Now.ToString ("yyyy/MM/dd");
		// Only groups whose achievePoint is 78 or lower are recorded.
		if(go.GetComponent<TileCondition>().achievePoint>78){
			return;
		}
		string patternName = go.GetComponent<TileCondition> ().String1;
		string patternTiles = go.GetComponent<TileCondition> ().String2;
		int matchCount = 0;
		string detailKey = "MatchDetail" + patternName;
		string dateKey = "MatchDetailDate" + patternName;
		string countKey = "MatchDetailTime" + patternName;
		// The stored count rises by one per clear, e.g. 2 becomes 3. A missing key starts the
		// count at 1.
		if (PlayerPrefs.HasKey (countKey)) {
			matchCount = PlayerPrefs.GetInt (countKey);
			matchCount++;
		} else {
			matchCount++;
		}
		PlayerPrefs.SetString (detailKey, patternTiles);
		PlayerPrefs.SetString (dateKey, dateAndTimeVar);
		PlayerPrefs.SetInt (countKey, matchCount);
		// A second pattern is recorded only when both String3 and String4 are non-empty. It
		// receives the first pattern's count, not a count of its own.
		if (go.GetComponent<TileCondition> ().String3 != string.Empty && go.GetComponent<TileCondition> ().String4 != string.Empty) {
			string secondName = go.GetComponent<TileCondition> ().String3;
			string secondTiles = go.GetComponent<TileCondition> ().String4;
			PlayerPrefs.SetString ("MatchDetail" + secondName, secondTiles);
			PlayerPrefs.SetString ("MatchDetailDate" + secondName, dateAndTimeVar);
			PlayerPrefs.SetInt ("MatchDetailTime" + secondName, matchCount);
		}
	}
	IEnumerator CompleteParticleTransform(GameObject go){
		GetComponent<AudioSource>().PlayOneShot(completedSound);
		GetComponent<AudioSource>().pitch=1;
		GameObject particle = Instantiate (particleComplete);
		particle.transform.parent = cameraParticle.transform;
		particle.layer = cameraParticle.layer;
		particle.transform.GetChild(0).gameObject.layer = cameraParticle.layer;
		// The particle starts at the group's world position and grows to 1.5 over 0.5 s. It then
		// shrinks while rising 600 local units over 0.3 s, and is destroyed after 1 s.
		particle.transform.position = go.transform.position;
		particle.transform.localScale = new Vector3 (0, 0, 0);
		iTween.ScaleTo (particle, iTween.Hash ("Scale", new Vector3 (1.5f, 1.5f, 1.5f), "islocal", true, "time", 0.5f, "easeType", iTween.EaseType.easeInOutCubic, "loopType", "none"));
		iTween.ScaleTo (particle, iTween.Hash ("Scale", new Vector3 (0, 0, 0), "islocal", true, "time", 0.3f, "delay",0.5f,"easeType", iTween.EaseType.easeInOutCubic, "loopType", "none"));
		iTween.MoveTo (particle, iTween.Hash ("y", particle.transform.localPosition.y + 600, "islocal", true, "time", 0.3f, "delay", 0.5f, "easeType", iTween.EaseType.easeInOutSine, "loopType", "none"));
		yield return new WaitForSeconds(1f);
		Destroy(particle);
	}
	//remove the repeat same element in list<StackDetail>;
	public List<StackDetail> RemoveTheSameSD(List<StackDetail> sdList){
		// Keeps the first entry for each nameAndNum in the original order; dot3, wan5, dot3 gives
		// dot3, wan5. An empty input gives an empty list.
		Dictionary<string,int> tempsddic = new Dictionary<string, int>();
		List<StackDetail> templist = new List<StackDetail> ();
		foreach(StackDetail temp in sdList){
			string tempString=temp.nameAndNum;
			if(!tempsddic.ContainsKey(tempString)){
				tempsddic.Add(tempString,0);
				templist.Add(temp);
			}
		}
		return templist;
	}
	/// <summary>
	/// Returns a random permutation of 0 to a-1. Each step picks one of the k values not yet used
	/// and moves the last unused value into its place; for a = 3, picking 1 from [0,1,2] leaves
	/// [0,2].
	/// </summary>
	public int[] randomInt(int a){
		int[] intArray=new int[a];
		int[] intArray2=new int[a];
		int TempNumber = 0;
		for (int i = 0; i < a; i++) {
			intArray[i]=i;
		}
		for (int j=0, k=a; j < a; j++) {
			TempNumber = UnityEngine.Random.Range(0,k);
			intArray2[j]=intArray[TempNumber];
			intArray[TempNumber]=intArray[k-1];
			k--;
		}
		return intArray2;
	}
	/// <summary>
	/// Orders groups by sortNumber from groupNumber-1 down to 0, taking the first match for each
	/// number. A duplicate or out-of-range sortNumber leaves null slots at the end of the result.
	/// </summary>
	public GameObject[] SortEvery(GameObject[] tempGameObject){
		GameObject[] sortGameObject=new GameObject[tempGameObject.Length];
		int tempint=0;
		for (int j = groupNumber-1; j >=0; j--) {
			for (int i = 0; i < tempGameObject.Length; i++) {
				if(tempGameObject[i].GetComponent<TileCondition>().sortNumber==j){
					sortGameObject[tempint]=tempGameObject[i];
					tempint++;
					break;
				}
			}
		}
		return sortGameObject;

	}
	/// <summary>
	/// Same ordering as the array overload, for a list input.
	/// </summary>
	public GameObject[] SortEvery(List<GameObject> tempGameObjectList){
		GameObject[] sortGameObject=new GameObject[tempGameObjectList.Count];
		int tempint=0;
		for (int j = groupNumber-1; j >=0; j--) {
			foreach(GameObject go in tempGameObjectList){
				if(go.GetComponent<TileCondition>().sortNumber==j){
					sortGameObject[tempint]=go;
					tempint++;
					break;
				}
			}
		}
		return sortGameObject;
	}
}
