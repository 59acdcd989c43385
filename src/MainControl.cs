/*
 * Runs one tile-matching stage: Awake builds 25 tile groups from the prefab chosen by
 * easytileLength, each keeping a list of StackDetail entries it waits for, and parks them in
 * mainList. A coroutine then fills whichever of the five container windows is empty every frame,
 * moving each placed group into showList. A click on a control tile is matched by nameAndNum
 * against every shown group. Matches are held per window in templistenList, a group whose list
 * empties is flown out and destroyed, and a click with no match starts a timed lockout. When
 * mainList and showList are both empty, the stage is marked passed in PlayerPrefs and MainScene is
 * loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainControl : MonoBehaviour
{
	/// <summary>
	/// Timer bar shown during the lockout; its UISprite fillAmount drains from 1 toward 0 and is
	/// set back to 1 afterwards.
	/// </summary>
	public GameObject failedManager;
	
	public GameObject containerReady;
	public GameObject particleComplete;
	public GameObject cameraParticle;
	
	public GameObject filter;
	public GameObject finished;
	public UILabel runtimeLabel;
	public UILabel stageNumber;
	
	public UISprite tileConPrefab;
	public UISprite tileShowPrefab;
	
	public AudioClip touchTile;
	public AudioClip completedSound;
	public AudioClip failedSound;
	public AudioClip clearSound;
			
	// 0-2 for normal mode
    // 2-4 for master mode
	public static int easytileLength ; // the number of tile compose one group
	
	public static int levelValue ; // the value of level's now
	
	/// <summary>
	/// Every UISprite under the four controlTransform roots; these clickable tiles have their
	/// collider, colour and isControled flag changed by the lockout and by group completion.
	/// </summary>
	private List<UISprite> mah = new List<UISprite>() ;
	Ray cameraRay ;
	RaycastHit tileHit ;
	Touch touch ;
	/// <summary>
	/// Number of groups QueMaker builds; showNumber counts groups already placed in a window, so
	/// Update shows groupNumber - showNumber as the number still waiting.
	/// </summary>
	private int groupNumber ; // the number of group
	private int showNumber ;
	
	//把特殊表现类型的方块放到 List 中
	public Dictionary<GameObject,List<StackDetail>> mainList = new Dictionary<GameObject, List<StackDetail>>() ;
	//正在显示牌的容器
	public Dictionary<GameObject,List<StackDetail>> showList = new Dictionary<GameObject, List<StackDetail>>() ;
	//放在主场景窗口的临时列表
	private List<StackDetail>[] templistenList = new List<StackDetail>[5] ; 
	//5个放置shows的gameobject
	public GameObject[] containerWindow = new GameObject[5] ;
	
	//5个形成牌的gamobject
	public GameObject[] GroupTiles = new GameObject[5] ;
	
	bool isplayed ;
	public int typeTile ;
	// OBGUI controller show
	public Transform[] controlTransform = new Transform[4] ;
	public static bool[] practicelevelisOpened = new bool[4] ;
	
	public UILabel tilesLevel;
	
	// judge the qulified tiles and create tiles
	void Awake()
	{
		// ReSet must run first: it allocates the five templistenList entries and sets groupNumber
		// and typeTile, which QueMaker reads.
		ReSet() ; // reset the basic value according to the leval you want
		
		ShowControlTile();
		
		QueMaker() ;
	}
	void Start () 
	{
		// Started once here; it loops forever, refilling empty windows from mainList every frame.
		StartCoroutine( ContainStepByStep() ) ;
		CalledMove() ;
		
		ShowLevel() ;
	}
	
	void ShowLevel()
	{
		// Maps easytileLength 0 to 4 onto a tile-count label; any other value leaves the label
		// text unchanged.
		if(easytileLength == 0)
		{
			tilesLevel.text = "2 tiles" ;
		}
		if(easytileLength == 1)
		{
			tilesLevel.text = "4 tiles" ;
		}
		if(easytileLength == 2)
		{
			tilesLevel.text = "7 tiles" ;
		}
		if(easytileLength == 3)
		{
			tilesLevel.text = "10 tiles" ;
		}
		if(easytileLength == 4)
		{
			tilesLevel.text = "13 tiles" ;
		}
	}
	
	// take all panels from controlP into the list<tile>
	void ShowControlTile()
	{
		// Needs all four controlTransform entries set; GetComponentsInChildren also returns a
		// sprite on the root itself.
		for(int j = 0 ; j < 4 ; j++)
		{
			UISprite[] up = controlTransform[j].gameObject.GetComponentsInChildren<UISprite>() ;
			foreach(UISprite tile in up)
			{
				mah.Add(tile) ;
			}
		}
	}
	
	void ReSet ()
	{
		groupNumber = 25 ; // 25 group
		showNumber = 0 ;
		typeTile = 4 ;
		
		failedManager.SetActive(false) ;
		
		// Each window gets an empty list, so ListenedManager and OneGroupMove can read Count
		// without null checks.
		for(int i = 0 ; i <5 ; i++)	// 5 windows 
		{
			templistenList[i] = new List<StackDetail>() ;
		}
	}
	
	void Update ()
	{
		stageNumber.text = (groupNumber - showNumber).ToString() ;
		
		TouchTile() ;
		
		// finish the game
		if(mainList.Count == 0 && showList.Count == 0)
		{				
			// While both dictionaries stay empty, this starts a new FinishedGame every frame; the
			// isplayed flag there limits the clear sound to one play.
			StartCoroutine(FinishedGame()) ;
		}
	}
	
	// remaining failed time
	IEnumerator FailedRun()
	{
		GetComponent<AudioSource>().PlayOneShot(failedSound) ;
		GetComponent<AudioSource>().pitch = 1f ;
	
		float runtime = 0f ;
		float remaintime = 0f ;
		bool colorchange = false ;
		
		float failedTime = 1.5f + Application.loadedLevel*0.025f ; // set time
		failedTime = 1.5f ;
		
		failedManager.SetActive(true) ;

		failedManager.transform.localPosition = new Vector3(0,-435,0) ;
		failedManager.transform.localScale = new Vector3(2,2,1);
		
		// time is not more than 9.9s
		if(failedTime > 9.9f)
		{
			failedTime = 9.9f ;
		}
		
		// empty the wrong choose to be OCGUI and block the tiles
		foreach(UISprite us in mah)
		{
			// All colliders are disabled first, controlled tiles included; those stay disabled
			// after the recovery loop, which only re-enables tiles that are not controlled.
			us.gameObject.GetComponent<BoxCollider>().enabled = false ;
			if(!us.GetComponent<StackTile>().isControled)
			{
				us.color = new Color32(255,255,255,100) ;
			}
		}
		
		// run 
		while (runtime < failedTime)
		{
			runtime += Time.deltaTime ;
			// Remaining seconds rounded to one decimal: with failedTime 1.5 and runtime 0.37,
			// 1.13*10 rounds to 11, so the label reads 1.1.
			remaintime = Mathf.Round((failedTime - runtime) * 10)/10 ;
			
			// clip bar
			failedManager.GetComponent<UISprite>().fillAmount =  1 - runtime/failedTime ;
			
			
			// change the label's color by TWEEN system class
			if(! colorchange)
			{
				// The tween starts only on the first frame and uses that frame's remaining time as
				// its duration, so the colour reaches green at about the time the bar empties.
				TweenColor.Begin(runtimeLabel.gameObject,remaintime,new Color32(143,195,52,255)) ;
				colorchange = true ;
			}			
			runtimeLabel.text = remaintime.ToString() ;
			
			// tiles not be controlled remain to be OCGUI
			foreach(UISprite us in mah)
			{
				// Repeated every frame, so a tile whose isControled is cleared while the timer
				// runs is faded and blocked again on the next frame.
				if(!us.GetComponent<StackTile>().isControled)
				{
					us.color = new Color32(255,255,255,100) ;
					us.gameObject.GetComponent<BoxCollider>().enabled = false ;
				}
			}
			
			if(runtime >= failedTime)
			{
				break ;
			}
			
			yield return null ;
		}
		
		// recover the normal
		foreach(UISprite us in mah)
		{
			if(!us.GetComponent<StackTile>().isControled)
			{
				us.gameObject.GetComponent<BoxCollider>().enabled = true ;
				us.color = new Color32(255,255,255,255) ;
			}
		}
		
		failedManager.SetActive(false) ;
		failedManager.GetComponent<UISprite>().fillAmount = 1.0f ;
		// Starts the colour tween back to red, reusing the last remaintime, which is at or just
		// below zero once the loop has run out.
		TweenColor.Begin(runtimeLabel.gameObject,remaintime,new Color32(228,0,18,255)) ;
	}
	
	public void DebugLog(List<StackDetail> sdList)
	{
		// Logs every nameAndNum in the list, followed by the list's count.
		StackDetail[] tempsd = sdList.ToArray() ;
		string tempstring = string.Empty ;
		for(int i = 0 ; i < tempsd.Length ; i++)
		{
			tempstring += tempsd[i].nameAndNum + ", " ;
		}
		Debug.Log("listUnion：" + tempstring + "," + sdList.Count) ;
	}
	
	public int[] randomInt(int i)
	{
		// create a array with i
		int[] untaken = new int[i] ;
		int[] permutation = new int[i] ;
		int pick = 0 ;
		
		// This is a partial Fisher-Yates shuffle. Each step takes a random index from the untaken
		// range [0, remaining) and moves the last untaken value into that index. For example, with
		// i=3, a result could be {1,2,0}. It returns an empty array for i=0.
		for(int c = 0 ; c < i ; c++)
		{
	 	 	untaken[c] = c ;
		}
		
		int taken = 0 ;
		int remaining =i ;
		while(taken < i)
		{	
			pick =  Random.Range(0,remaining) ;
			permutation[taken] = untaken[pick] ;
		    untaken[pick] = untaken[remaining-1] ;
			taken++;
			remaining-- ;
		}
		
		return permutation ;
	}
	
	// PC touch
	void TouchTile()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition) ;
			if (Physics.Raycast(cameraRay, out tileHit, 50)) 
			{
				int nameLen = tileHit.collider.gameObject.name.Length ;
				// Drops the last character of the hit object's name, so dot5 becomes dot; only a
				// name that is one of the four suits plus a single trailing character passes the
				// check below.
				string gametile = tileHit.collider.gameObject.name.Substring(0,nameLen-1) ; // red5
				if(gametile == "bamboo" || gametile == "dot" || gametile == "wan"|| gametile == "word")
				{
					// sound effect
					GetComponent<AudioSource>().PlayOneShot(touchTile) ;
					GetComponent<AudioSource>().pitch = 1f ;
					
					// This SD is compared by nameAndNum against the remaining list of every shown
					// group.
					StackDetail touchsd = tileHit.collider.gameObject.GetComponent<StackTile>().SD ;
				
					ListenedManager(touchsd,tileHit.collider.gameObject) ; // judge the tiles
				}
				else
				{
					return ;
				}
			}
		}
	}
	
	// finish game
	IEnumerator FinishedGame()
	{
		// The waits of 2, 3 and 1.7 seconds space out the clear sound and banner, the filter
		// colour tween, and the scene load.
		yield return new WaitForSeconds(2f) ;
		
		if(! isplayed)
		{
			GetComponent<AudioSource>().PlayOneShot(clearSound) ;
			isplayed = true ;
		}
		
		finished.SetActive(true) ;
		finished.GetComponent<TweenPosition>().enabled = true ;
		
		yield return new WaitForSeconds(3f) ;
		filter.GetComponent<TweenColor>().enabled = true ;
		
		yield return new WaitForSeconds(1.7f) ;
		
		// open next level
		string levelPass = "levelPass";
		string nextLevelOpen = "levelOpen";
		// With levelValue 3, the keys become levelPass3 and levelOpen4, and both are set to 1.
		levelPass += levelValue.ToString() ;
		nextLevelOpen += (levelValue+1).ToString() ;
		Debug.Log("tempString :" + levelPass) ;
		Debug.Log("tempString1 :" + nextLevelOpen) ;
		int openvalue = 1 ;
		PlayerPrefs.SetInt(levelPass,openvalue) ;
		PlayerPrefs.SetInt(nextLevelOpen,openvalue) ;
		
		Application.LoadLevel("MainScene") ;
		
	}
		
	// control UI's color and scale
	IEnumerator ButtonEffect(GameObject go)
	{
		// The collider stays off for 0.8 seconds: the 0.3-second grow plus the 0.5-second shrink,
		// which the 0.3 delay queues after it. The tile therefore cannot be clicked mid-animation.
		go.GetComponent<BoxCollider>().enabled = false ;
		
		iTween.ScaleTo(go, iTween.Hash("Scale", new Vector3(1.2f,1.2f,1.0f), "islocal",true ,"time", 0.3f,"easeType",iTween.EaseType.easeOutElastic,"loopType","none"));
		iTween.ScaleTo(go, iTween.Hash("Scale", new Vector3(1f,1f,1f), "islocal",true , "delay",0.3f, "time", 0.5f, "easeType", iTween.EaseType.easeOutElastic, "loopType","none"));
		yield return new WaitForSeconds(0.8f) ;
		
		go.GetComponent<BoxCollider>().enabled = true ;
	}
	
	// OBGUI QUE
	public void QueMaker()
	{
		GameObject[] tempObject = new GameObject[groupNumber] ;
		
		// create the group
		for(int j = 0 ; j < groupNumber ; j++)
		{
			// easytileLength picks the group prefab, so it must be a valid index into GroupTiles.
			tempObject[j] = Instantiate(GroupTiles[easytileLength]) ;
			// This retries until FindCorrect yields at least one listened tile. A prefab that can
			// never produce one would hang Awake.
			while(true)
			{
				// initialize
				tempObject[j].GetComponent<TileCondition>().specialMode = false ;
				tempObject[j].GetComponent<TileCondition>().listUnion.Clear() ;
				tempObject[j].GetComponent<TileCondition>().listListen.Clear() ;
				tempObject[j].GetComponent<TileCondition>().achievePoint = 200 ;
				
				// typeTile, set to 4 in ReSet, is handed to the group before FindCorrect fills
				// listUnion and listListen on this same instance.
				tempObject[j].GetComponent<TileCondition>().tileChange = typeTile ;
				// find qualified tiles
				tempObject[j].GetComponent<TileCondition>().FindCorrect() ;
				
				tempObject[j].layer = containerReady.layer ;
				tempObject[j].transform.parent = containerReady.transform ;
				
				// Only a group with at least one listened tile leaves the loop; otherwise its
				// state is reset and FindCorrect runs again on the same instance.
				if(tempObject[j].GetComponent<TileCondition>().listListen.Count > 0)
				{
					break ;
				}
				else
				{
					// initialize
					tempObject[j].GetComponent<TileCondition>().specialMode = false ;
					tempObject[j].GetComponent<TileCondition>().listUnion.Clear() ;
					tempObject[j].GetComponent<TileCondition>().listListen.Clear() ;
					tempObject[j].GetComponent<TileCondition>().achievePoint = 200 ;
				}
			}
			// give the value
			UISprite[] tileSprites = tempObject[j].GetComponent<TileCondition>().tileUnion ;
			
			List<StackDetail> tempuList = tempObject[j].GetComponent<TileCondition>().listUnion ;
			
			StackDetail[] tempsd = tempuList.ToArray() ;
			
			// Sprites are filled by index from listUnion, so listUnion needs at least as many
			// entries as tileUnion has sprites; each sprite's spriteName, object name and tag come
			// from its StackDetail.
			for(int c = 0 ; c < tileSprites.Length ; c++)
			{
				tileSprites[c].spriteName = tempsd[c].nameAndNum ;
				tileSprites[c].name = tempsd[c].nameAndNum ;
				tileSprites[c].tag = tempsd[c].tileName ;             
			}
			
			// The stored value is the group's own listListen list, so removals in ListenedManager
			// shrink that list directly.
			mainList.Add(tempObject[j],tempObject[j].GetComponent<TileCondition>().listListen) ;
			
			// Hidden until ContainStepByStep places it in a window.
			tempObject[j].SetActive(false) ;
		}
	}
	
	// put the next group into containers which have different colors
	IEnumerator ContainStepByStep()
	{
		while(true)
		{
			// Each pass walks all five windows. A window with no children takes a group from
			// mainList, and because parenting gives it a child, it takes at most one group per
			// pass.
			for(int j = 0 ; j < 5 ; j++)
			{				
				foreach(KeyValuePair<GameObject, List<StackDetail>> kv in mainList)
				{
					if(containerWindow[j].transform.childCount == 0)
					{
						kv.Key.layer = containerWindow[j].layer ;
						
						UISprite[] tempcall = kv.Key.GetComponent<TileCondition>().tileUnion ;
						// change layer 
						foreach(UISprite gotemp in tempcall)
						{
							gotemp.gameObject.layer = containerWindow[j].layer ;
						}
						
						kv.Key.transform.parent = containerWindow[j].transform ;
						
						// The group starts 300 units below and is tweened to local y 0 over 1.2
						// seconds.
						kv.Key.transform.localPosition = new Vector3(0,-300,0);
						
						// one show scale
						if(tempcall.Length < 13)
						{
							// Groups of 13 or more tiles are scaled down to 0.85.
							kv.Key.transform.localScale = new Vector3(1,1,1) ;
						}
						else
						{
							kv.Key.transform.localScale = new Vector3(0.85f,0.85f,0.85f) ;
						}
						
						kv.Key.SetActive(true) ;
						// create an instance of particle
						StartCoroutine(CompleteParticleTransform(kv.Key)) ;
						
						// showList receives the same list reference that mainList held.
						showList.Add(kv.Key,kv.Value) ;
						
						iTween.MoveTo(kv.Key, iTween.Hash("y", 0,"islocal", true ,"time", 1.2f, "easeType", iTween.EaseType.easeInQuint, "loopType","none"));
						
						showNumber++ ;
					}
				}
				
				// one show group goes into container window
				foreach(KeyValuePair<GameObject,List<StackDetail>> kv in showList)
				{
					// Placed groups leave mainList only after the foreach ends, because removing
					// entries during enumeration would throw; Remove ignores keys that are already
					// gone.
					mainList.Remove(kv.Key) ;
				}
			}			
			
			yield return null ;
		}
		
	}
	
	// judge the box if listened collection 
	public void ListenedManager(StackDetail touchsd, GameObject go)
	{				
		// judge the bravely listening
		int i = 0, k = 0 ;
		// i counts matches across every shown group and k counts groups left empty, so one click
		// can match and shrink several groups at once.
		foreach(KeyValuePair<GameObject, List<StackDetail>> kv in showList)
		{
			List<StackDetail> mylist = new List<StackDetail>() ;
			foreach (StackDetail sd in kv.Value)
			{
				if(sd.nameAndNum == touchsd.nameAndNum)
				{
					i++ ;
					// Matches are collected in mylist and removed after the inner loop, because
					// kv.Value is being enumerated here.
					mylist.Add(sd) ;										
					
					for(int j = 0 ; j < 5 ; j++)
					{
						// 方块找到它所在的容器的父物体
						if(kv.Key.transform.parent == containerWindow[j].transform)
						{
							// Example: a group listens for dot3 and dot6. Clicking dot3 finds
							// Count 2, so the tile is greyed, locked and added to the window's
							// list, leaving Count 1 after removal. Clicking dot6 finds Count 1 but
							// a non-empty window list, so it is taken too, the list empties, and
							// OneGroupMove runs.
							if((kv.Value.Count > 1 || templistenList[j].Count > 0))  // 用于可以一个方块可以听牌
							{
								go.GetComponent<StackTile>().isControled = true ;
								templistenList[j].Add(sd) ;
								go.GetComponent<UISprite>().color = new Color32(124,124,124,255) ;
								go.transform.FindChild("combo").gameObject.SetActive(true) ;
								go.GetComponent<Collider>().enabled = false ;							
								
								iTween.ScaleTo(go, iTween.Hash("Scale", new Vector3(0.75f,0.75f,1f), "islocal",true , "time", 0.2f, "easeType", iTween.EaseType.easeInSine, "loopType","none"));
								iTween.ScaleTo(go, iTween.Hash("Scale", new Vector3(1f,1f,1f), "islocal",true , "delay",0.2f, "time", 0.2f, "easeType", iTween.EaseType.easeInSine, "loopType","none"));
							}
							
							// A group waiting on one tile with nothing held yet only plays the
							// bounce; the tile stays clickable and unrecorded, but its entry is
							// still removed below, so the group completes.
							if(kv.Value.Count == 1 && templistenList[j].Count == 0)
							{
								Debug.Log("one listen") ;
								
								StartCoroutine(ButtonEffect(go)) ;
							}
						}
					}
				}
				
			}
			//delete the sd from list<sd>
			if(mylist.Count > 0)
			{
				foreach(StackDetail sd in mylist)
				{
					kv.Value.Remove(sd) ;
				}
			}
		}		
		
		// judge the showlist is empty
		foreach(KeyValuePair<GameObject, List<StackDetail>> kv in showList)
		{
			if(kv.Value.Count ==0)
			{
				k++ ;
			}
		}
		
		// Debug the box legal
		foreach(List<StackDetail> sdlist in showList.Values)
		{
			foreach(StackDetail sd in sdlist)
			{
				Debug.Log ("showlist sd ：" + sd.nameAndNum ) ;
			}
		}
		for(int j = 0 ; j < 5 ; j++)
		{
			if(templistenList[j].Count > 0)
			{
				foreach(StackDetail sd in templistenList[j])
				{
					Debug.Log("templisttenList ：" + j + " ： " + sd.nameAndNum) ;
				}
			}
		}
		
		// one group move out
		if(k>0)
		{
			StartCoroutine(OneGroupMove(touchsd)) ;
		}
		
		// A click that matches no shown group starts the lockout.
		if(i == 0) // can't find risk failed
		{
			StartCoroutine(FailedRun()) ;
		}
	}
	
	// 容器内唯一执行方法，用于容器补牌
	public void CalledMove()
	{
		// Tweens every active shown group sitting at or below local y 0 up to 0.
		foreach(GameObject go in showList.Keys)
		{
			if(go.activeSelf)
			{
				if(go.transform.localPosition.y <=0)
				{
					iTween.MoveTo(go, iTween.Hash("y", 0,"islocal", true ,"time", 1.2f, "easeType", iTween.EaseType.easeInQuint, "loopType","none"));
				}
			}
		}
	}
	
	// move the group to complete when the group listen
	IEnumerator OneGroupMove(StackDetail touchsd)
	{
		// tempdel holds the completed groups, tempInt their window indices, and tempListList those
		// windows' own templistenList lists, so later changes act on the shared lists.
		List<GameObject> tempdel = new List<GameObject>() ;
		List<List<StackDetail>> tempListList = new List<List<StackDetail>>() ;
		List<int> tempInt = new List<int>() ;
		
		foreach(KeyValuePair<GameObject, List<StackDetail>> kv in showList)
		{
			if(kv.Value.Count == 0)
			{
				// Completed groups rise to local y 300 over 1.2 seconds and are destroyed after
				// the 1.25-second wait below.
				iTween.MoveTo(kv.Key, iTween.Hash("y", 300,"islocal", true ,"time", 1.2f, "easeType", iTween.EaseType.easeInQuint, "loopType","none"));
				tempdel.Add(kv.Key) ;
				for(int j = 0 ; j < 5 ; j++)
				{
					if(kv.Key.transform.parent == containerWindow[j].transform)
					{
						tempInt.Add(j) ;
						tempListList.Add(templistenList[j]) ;
					}
				}				
			}
		}

		foreach(GameObject go in tempdel)
		{
			StartCoroutine(CompleteParticleTransform(go)) ;
			// Removal happens here rather than in the loop above, because the dictionary cannot
			// change while it is being enumerated; once removed, the group receives no further
			// matches.
			showList.Remove(go) ;
		}
		
		
		// put dont delete window tile into window
		foreach(List<StackDetail> sdlist in tempListList)
		{
			// A tile held by a completed window that some uncleared window also holds is dropped
			// from the completed window's list, so the reset below leaves it greyed and
			// controlled. Example: windows 0 and 2 both hold dot3 and only window 0 completes;
			// dot3 leaves window 0's list and its tile keeps its combo mark.
			List<StackDetail> templist= new List<StackDetail>() ;
			foreach(StackDetail sd in sdlist)
			{
				for(int j = 0 ; j < 5 ; j++)
				{
					// temp is non-zero when window j is itself being cleared, and such windows are
					// skipped.
					int temp = 0 ;
					foreach(int tempint in tempInt)
					{
						if(j == tempint)
						{
							temp++ ;
						}
					}
					if(temp >0)
					{
						continue ;
					}
	
					Debug.Log("dont delete windows number ：" + j) ;
					
					foreach(StackDetail sd1 in templistenList[j])
					{
						if(sd.nameAndNum == sd1.nameAndNum && templistenList[j].Count > 0)
						{
							Debug.Log("put in the box with not deleting ：" + sd.nameAndNum) ;
							templist.Add(sd) ;
						}
					}
				}
			}
			foreach(StackDetail sd2 in templist)
			{
				Debug.Log("keeping tiles ：" + sd2.nameAndNum) ;
				sdlist.Remove(sd2) ;
			}
		}

		// sound effect
		GetComponent<AudioSource>().volume = 1f ;
		GetComponent<AudioSource>().PlayOneShot(completedSound) ;
		GetComponent<AudioSource>().pitch = 1f ;
		
		yield return new WaitForSeconds(1.25f) ;
		// Destroying the group leaves its window without children, so ContainStepByStep can refill
		// it.
		foreach(GameObject go1 in tempdel)
		{
			Destroy(go1) ;
		}
		
		// clear the tile
		foreach(List<StackDetail> sdlist in tempListList)
		{
			foreach(StackDetail sd in sdlist)
			{
				foreach(UISprite sup in mah)
				{
					// Control tiles are found by a sprite name equal to nameAndNum and get back
					// their colour, collider and clickability.
					if(sup.name == sd.nameAndNum)
					{
						iTween.ScaleTo(sup.gameObject, iTween.Hash("Scale", new Vector3(1.1f,1.1f,1f), "islocal",true , "time", 0.1f, "easeType", iTween.EaseType.easeOutQuint, "loopType","none"));
						iTween.ScaleTo(sup.gameObject, iTween.Hash("Scale", new Vector3(1f,1f,1f), "islocal",true , "delay",0.1f, "time", 0.1f, "easeType", iTween.EaseType.easeOutQuint, "loopType","none"));
						sup.transform.FindChild("combo").gameObject.SetActive(false) ;
						sup.color = new Color32(255,255,255,255) ;
						sup.gameObject.GetComponent<Collider>().enabled = true ;
						sup.GetComponent<StackTile>().isControled = false ;
					}
				}
			}
		}
		
		foreach(List<StackDetail> sdlist in tempListList)
		{
			// Clearing the window lists after the reset lets the next group placed in that window
			// start with nothing held.
			sdlist.Clear() ;
		}
		
		StartCoroutine( ContainStepByStep() ) ;
	}
	
	IEnumerator CompleteParticleTransform(GameObject go)
	{
		// The particle is placed at the group's world position under cameraParticle, grows to 1.5
		// over 0.5 seconds, shrinks back over the next 0.5 seconds, and is destroyed at 1 second.
		GameObject particle = Instantiate(particleComplete) ;
		particle.transform.parent = cameraParticle.transform ;
		particle.layer = cameraParticle.layer ;
		particle.transform.GetChild(0).gameObject.layer = cameraParticle.layer ;
		particle.transform.position = go.transform.position ;
		particle.transform.localScale = new Vector3(0,0,0) ;
		
		iTween.ScaleTo(particle, iTween.Hash("Scale", new Vector3(1.5f,1.5f,1.5f), "islocal",true , "time", 0.5f, "easeType", iTween.EaseType.easeInOutCubic, "loopType","none"));
		iTween.ScaleTo(particle, iTween.Hash("Scale", new Vector3(0f,0f,0f), "islocal",true , "time", 0.5f, "delay", 0.5f ,"easeType", iTween.EaseType.easeInOutCubic, "loopType","none"));
		
		yield return new WaitForSeconds(1);
		Destroy(particle) ;
	}
}
