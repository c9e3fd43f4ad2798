/*
 * Runs one skill button's cooldown and active-effect display. Awake caches the child images, the
 * time text and two overlay objects under UiPanel. Init looks up the skill by name in PlayerData
 * to get its cooldown and whether it is usable, then resets every fill and timer. After a use,
 * ResetCoolTime starts the cooldown and CheckCoolTime reports when it has run out.
 * SetSkillDuringTime starts a second timer that shows the overlays. Update counts both timers down
 * each frame and refreshes the fills and the countdown text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolTimeButton : MonoBehaviour {
  
	public RectTransform UiPanel; 
	string skillName;
	bool Usable;
	GameObject imageObject;
	Image imageBg;
	Image image;
	public Button btn;
	public float coolTime; // 스킬 최대시간
	float leftTime; // 스킬 남은시간 
	public bool disableOnStart; 
	Text timeText;

	float skillDuringTime;
	float skillDuringLeftTime;

	GameObject imageObjectDuring;
	GameObject imageObjectDuring_dim;
	Image imageDuring_dim;

	void Awake(){  
		if (image == null) {  
			imageObject = transform.FindChild ("Image").gameObject;
			image = imageObject.GetComponent<Image> (); 
			GameObject bgObject = transform.FindChild ("btn_bg").gameObject;
			imageBg = bgObject.GetComponent<Image> ();
			timeText =  (transform.FindChild ("Text") as RectTransform).GetComponent<Text> ();  
			// UiPanel must contain children named after this button's GameObject plus
			// "ImageObjectDuring" and "ImageObjectDuring_dim". For example, a button named "Bomb"
			// needs "BombImageObjectDuring".
			imageObjectDuring = (UiPanel.gameObject.GetComponent<RectTransform> ().FindChild (this.gameObject.name + "ImageObjectDuring") as RectTransform).gameObject;
			imageObjectDuring_dim = (UiPanel.gameObject.GetComponent<RectTransform> ().FindChild (this.gameObject.name + "ImageObjectDuring_dim") as RectTransform).gameObject;
			imageDuring_dim = imageObjectDuring_dim.GetComponent<Image> ();  
		}  

		if (btn == null) {
			btn = GetComponent<Button> (); 
		}
	} 
	 

	void Start() {
 
	} 

	public void Init(string type){
		skillName = type;
		string[] names = PlayerData.instance.GetSkillNames ();
		int index = 0;
		// An unmatched name keeps index 0, so the first skill's settings apply. With duplicate
		// names, the last match wins.
		for (int i = 0; i < names.Length; i++) {
			if (skillName == names [i]) {
				index = i;
			}
		}
		// SkillCoolTimes and GetMySkillUsable are read with the same index, so their order must
		// follow GetSkillNames.
		coolTime = PlayerData.instance.SkillCoolTimes [index];

		bool[] skillUsable = PlayerData.instance.GetMySkillUsable ();
		Usable = skillUsable [index]; 
		if (Usable) {
			imageObject.SetActive (true); 
			imageBg.transform.gameObject.SetActive (true);
			btn.enabled = true; 
		} else {
			imageObject.SetActive (false);  
			imageBg.transform.gameObject.SetActive (false);
			btn.enabled = false; 
		}

		if(image){ 
			image.fillAmount = 1;
		}
		if(imageBg){ 
			imageBg.fillAmount = 1;
		}
		leftTime = 0;
		skillDuringTime = 0;
		timeText.enabled = false; 

		SetSkillDuringImage (false); 
	} 

	void Update() { 
		// When the countdown reaches zero it re-enables the button; fill goes from 0 to 1 as the
		// cooldown runs out.
		if(leftTime > 0){ 
			leftTime -= Time.deltaTime;
			if(leftTime <= 0) { 
				leftTime = 0;
				if(btn){
					btn.enabled = true;
				}
				timeText.enabled = false; 
			}
			// For example, coolTime 10 with 7.5 s left gives a fill of 0.25, and the text shows
			// Ceil(7.5) = 8.
			float per = 1 - leftTime / coolTime;
			if(image){
				image.fillAmount = per;
			}
			if(imageBg){
				imageBg.fillAmount = per;
			}
			timeText.text = Mathf.Ceil (leftTime).ToString (); 
		}

		if(skillDuringLeftTime > 0){
			skillDuringLeftTime -= Time.deltaTime;
			if(skillDuringLeftTime <= 0){
				skillDuringLeftTime = 0;
				SetSkillDuringImage (false);  
			}
			// skillDuringTime is the divisor here, so it must be non-zero whenever a countdown is
			// running. Init sets it to 0 but leaves skillDuringLeftTime unchanged.
			float per = 1 - skillDuringLeftTime / skillDuringTime;
			if(imageDuring_dim) {
				imageDuring_dim.fillAmount = per;
			}
		}
	}

	public bool CheckCoolTime() {
		if(leftTime > 0){ 
			return false;
		} 
		return true; 
	} 

	public void ResetCoolTime(){
		// The button stays disabled until Update brings leftTime back to zero.
		leftTime = coolTime;
		if(btn){
			btn.enabled = false;
		} 
		if(!timeText.enabled){
		timeText.enabled = true; 
		} 
		timeText.color = Color.white; 
	}   

	public void SetSkillDuringTime(float time){
		skillDuringTime = time;
		skillDuringLeftTime = skillDuringTime;
		SetSkillDuringImage (true); 
	}
	public void SetSkillDuringImage(bool value){
		imageObjectDuring.SetActive (value);
		imageObjectDuring_dim.SetActive (value); 
	}
} 
