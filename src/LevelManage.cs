/*
 * Drives one level-select tile. Start colours the tile, its number label and the backing sprite
 * from the open and pass values saved in PlayerPrefs. A click spends one entry count for ranked
 * normal or hard levels, copies the tile's settings into static fields of MainControlHard, fades
 * the screen and loads the level scene. Awake adds the collider that Start resizes for open tiles.
 */
using UnityEngine;
using System.Collections;

public class LevelManage : MonoBehaviour {

	/// <summary>
	/// Level number, also used to build the PlayerPrefs keys; the easy tiles use -5 to -1, and
	/// level 0 can have a practice-specific pass key.
	/// </summary>
	public int levelValue;

	public int minListen;
	public int maxListen;

	public int speedLevel;

	public int bonustimeLevel;

	public int punishtimeLevel;

	public int passLevel;

	public int minLength;
	public int maxLength;

	public bool isRandom;

	public bool isEasy = false;

	public bool isNormal = false;

	public bool isHard = false;

	public bool isnormalPractice = false;

	public bool ishardPractice = false;

	public AudioClip clickSound;

	public AudioClip nomoretimesSound;

	public UISprite tweenFilter;

	public UILabel levelLabel;

	public UISprite backtiles;

	public UILabel passLabel;


	/// <summary>
	/// Set from levelValue in Start for easy tiles and passed to MainControl.easytileLength on
	/// entry; it stays 0 for any other value.
	/// </summary>
	private int easyLevel;

	void Awake() {

		// Only open tiles get a collider here; the open branches of Start resize it, and
		// OnClickEnter disables it.
		if(isOpen == 1){
			this.gameObject.AddComponent<BoxCollider>();
		}
	}

	void Start () {

		// For non-easy tiles, an open tile tints the backing tiles yellow for normal or red for
		// hard and shows its number, while a closed tile tints its own sprite instead and hides
		// the number.
		if(!isEasy) {
			levelLabel.text = levelValue.ToString();
			if(isOpen == 1) {
				
				if(isNormal) {
					backtiles.color = new Color32(238, 192, 00, 255);
				}
				if(isHard) {
					backtiles.color = new Color32(238,00, 00,255);
				}
				this.gameObject.GetComponent<BoxCollider>().size = new Vector3(386, 512, 0);
				this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -256, 0);
				this.gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
				this.levelLabel.gameObject.SetActive(true);
			} else {
				if(isNormal) {
					this.gameObject.GetComponent<UISprite>().color = new Color32(238, 192, 00, 255);
				}
				if(isHard) {
					this.gameObject.GetComponent<UISprite>().color = new Color32(238,00,00,255);
				}
				this.levelLabel.gameObject.SetActive(false);
				backtiles.color = new Color32(255,255,255,255);
			}
		}else {
			// easy
			if(levelValue == -5){
				// Maps levelValue -5..-1 to easyLevel 0..4, each with a fixed label text; for
				// example, levelValue -3 gives easyLevel 2 and the label 7.
				easyLevel = 0;
				levelLabel.text = "2";
			}
			if(levelValue == -4){
				easyLevel = 1;
				levelLabel.text = "4";
			}
			if(levelValue == -3){
				easyLevel = 2;
				levelLabel.text = "7";
			}
			if(levelValue == -2){
				easyLevel = 3;
				levelLabel.text = "10";
			}
			if(levelValue == -1){
				easyLevel = 4;
				levelLabel.text = "13";
			}

			// The -5 tile is never restyled or resized here, although Awake still gives it a
			// collider because it defaults to open.
			if(levelValue != -5){
				if(isOpen == 1) {
					this.gameObject.GetComponent<BoxCollider>().size = new Vector3(386, 512, 0);
					this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, -256, 0);
					backtiles.color = new Color32(72, 161, 06, 255);
					this.gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
					this.levelLabel.gameObject.SetActive(true);
				} else {

					this.levelLabel.gameObject.SetActive(false);
					backtiles.color = new Color32(255,255,255,255);
					this.gameObject.GetComponent<UISprite>().color = new Color32(72, 161, 06, 255);
				}
			}
		}
		// The pass marker shows only when the stored value is exactly 1.
		if(isPass == 1) {
			this.passLabel.gameObject.SetActive(true);
		}else {
			this.passLabel.gameObject.SetActive(false);
		}
	}

	void OnClick() {

		if(!isEasy) {
			// Ranked entries take one count from WatchAd's static counters and save it back to
			// PlayerPrefs; at zero, only the refusal sound plays and no scene starts. Practice and
			// easy tiles enter without spending a count.
			if(!isnormalPractice && !ishardPractice) {
				if(isNormal) {
					if(WatchAd.enternormalNumber>0){
						WatchAd.enternormalNumber--;
						Debug.Log("enternormalNumber :"+WatchAd.enternormalNumber);
						if(!isHard && isNormal) {
							PlayerPrefs.SetInt("ENNormal", WatchAd.enternormalNumber);
						}
						this.GetComponent<AudioSource>().PlayOneShot(clickSound);
						this.GetComponent<AudioSource>().pitch = 1f;
						StartCoroutine(OnClickEnter());
					}else{
						this.GetComponent<AudioSource>().PlayOneShot(nomoretimesSound);
						this.GetComponent<AudioSource>().pitch = 1f;
					}
				}
				if(isHard){
					if(WatchAd.enterhardNumber>0){
						WatchAd.enterhardNumber--;
						Debug.Log("enterhardNumber :"+WatchAd.enterhardNumber);
						PlayerPrefs.SetInt("ENHard", WatchAd.enterhardNumber);
						if(isHard && !isNormal) {
							PlayerPrefs.SetInt("ENHard", WatchAd.enterhardNumber);
						}
						this.GetComponent<AudioSource>().PlayOneShot(clickSound);
						this.GetComponent<AudioSource>().pitch = 1f;
						StartCoroutine(OnClickEnter());
					}else{
						this.GetComponent<AudioSource>().PlayOneShot(nomoretimesSound);
						this.GetComponent<AudioSource>().pitch = 1f;	
					}
				}
			}else {

				StartCoroutine(OnClickEnter());
				this.GetComponent<AudioSource>().PlayOneShot(clickSound);
				this.GetComponent<AudioSource>().pitch = 1f;
			}
		}else {

			this.GetComponent<AudioSource>().PlayOneShot(clickSound);
			this.GetComponent<AudioSource>().pitch = 1f;
			StartCoroutine(OnClickEnter());
		}
	}
	

	/// <summary>
	/// The button takes no more clicks and the settings are pushed, then the fade starts after
	/// 0.5 s, and the scene changes 1.45 s later, about 1.95 s after the click.
	/// </summary>
	IEnumerator OnClickEnter(){
		this.gameObject.GetComponent<BoxCollider>().enabled = false;
		Set ();
		yield return new WaitForSeconds(0.5f);		
		tweenFilter.GetComponent<TweenColor>().enabled = true;
		yield return new WaitForSeconds(1.45f);
		if(isEasy) {
			// The easy scene reads its settings from MainControl, while the other scenes use the
			// MainControlHard fields that Set wrote.
			MainControl.easytileLength = easyLevel;
			MainControl.levelValue = levelValue;
			Application.LoadLevel("easy");
		}else {
			// A tile with both or neither of isNormal and isHard set reaches no load call, so the
			// fade plays and the scene stays the same.
			if(isNormal && !isHard) {
				StartCoroutine(tweenFilter.GetComponent<Loading>().DisplayLoading("normal"));
			}
			if(!isNormal && isHard) {
				StartCoroutine(tweenFilter.GetComponent<Loading>().DisplayLoading("hard"));
			}
		}
	}

	/// <summary>
	/// Runs on every entry, easy included, and writes static fields that keep their values across
	/// the scene load.
	/// </summary>
	void Set() {
			MainControlHard.levelValue = levelValue;
			MainControlHard.normalBool = isNormal;
			MainControlHard.hardBool = isHard;
		
			MainControlHard.isRandom = isRandom;

			MainControlHard.isnormalPractice = isnormalPractice;
			MainControlHard.ishardPractice = ishardPractice;
			
			MainControlHard.speedLevel = speedLevel;
			// Worked example: bonustimeLevel 2 gives 2*0.5+0.5 = 1.5, and punishtimeLevel 2 gives
			// 2*0.3+0.5 = 1.1.
			MainControlHard.bonusTime = bonustimeLevel*0.5f+0.5f;
			MainControlHard.failedTime = punishtimeLevel*0.3f+0.5f;
			MainControlHard.minlistenAmount = minListen;
			MainControlHard.maxlistenAmount = maxListen;
			MainControlHard.minLength = minLength;
			MainControlHard.maxLength = maxLength;
			if(isnormalPractice || ishardPractice) {
				MainControlHard.groupNumber = 35;
			}else {
				// levelValue/10 is integer division, so Floor adds nothing; levelValue 25 gives
				// 2*3+35 = 41, and levels 0 to 9 give 35, the same as practice.
				MainControlHard.groupNumber = (int)(Mathf.Floor(levelValue/10)*3+35);
			}
	}

	public int isPass {get {
			int passValue = 0;
			// For example, level 12 reads levelPass12; a missing key counts as 0.
			string passKey = "levelPass"+levelValue.ToString();
			if(PlayerPrefs.HasKey(passKey)) {
				passValue = PlayerPrefs.GetInt(passKey);
			}else {
				passValue = 0;
			}
			// For level 0 with exactly one practice flag set, a stored practice-specific key
			// overrides the general value; otherwise the general value stands.
			if(levelValue == 0){
				string practiceKey = string.Empty;
				if(isnormalPractice && !ishardPractice){
					practiceKey = "levelPass0normal";
					if(PlayerPrefs.HasKey(practiceKey)) {
						passValue = PlayerPrefs.GetInt(practiceKey);
					}
				}
				if(!isnormalPractice && ishardPractice){
					practiceKey = "levelPass0hard";
					if(PlayerPrefs.HasKey(practiceKey)) {
						passValue = PlayerPrefs.GetInt(practiceKey);
					}
				}
			}
			return passValue;
		}
	}
	
	public int isOpen {get {
			int openValue = 0;
			// The -5 level is open unless a saved levelOpen-5 key says otherwise.
			if(levelValue == -5){
				openValue = 1;
			}
			// For example, levelValue 3 reads levelOpen3; a missing key leaves 0, meaning closed,
			// except for -5.
			string openKey = "levelOpen"+levelValue.ToString();
			if(PlayerPrefs.HasKey(openKey)) {
				openValue = PlayerPrefs.GetInt(openKey);
			}
			return openValue;
		}
	}
}
