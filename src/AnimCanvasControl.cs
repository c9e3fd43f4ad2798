/*
 * Plays the countdown animation on a UI image. Awake finds the Main component on the "GameMain"
 * object, registers itself there as animCC and caches the Image under UiPanel's "ImageObject"
 * child. SetImage swaps in a sprite and starts an iTween scale-down. That tween calls back into
 * this object on every update to fade the image in, and on completion to play a sound chosen by
 * the count.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;
using LitJson;

 
public class AnimCanvasControl : MonoBehaviour {
	public RectTransform UiPanel; 
	private Main main; 
	private Image spriteImage;
	private Text DebugText; 

	void Awake () {
		main = GameObject.Find ("GameMain").GetComponent<Main> ();
		main.animCC = this;
		// UiPanel must have a direct child named "ImageObject" with an Image component, or this
		// line throws.
		spriteImage =  (UiPanel.GetComponent<RectTransform> ().FindChild ("ImageObject") as RectTransform).GetComponent<Image> ();
	}
	
	public void SetImage(Sprite sp, int readyCount){ 
		spriteImage.sprite = sp; 
		PlayReadyAnim (spriteImage.gameObject, readyCount);
	}
	 

	private void PlayReadyAnim(GameObject go, int readyCount){
		go.transform.localScale = new Vector3 (5.0f, 5.0f, 1);

		Hashtable ht = new Hashtable ();
		// Together with the 5x start scale set above, the image shrinks from 5 to 0.8 in 0.4 s;
		// easeInBack makes it pull back slightly before it shrinks.
		ht.Add ("x", 0.80);
		ht.Add ("y", 0.80);
		ht.Add ("time", 0.40f);
		ht.Add ("easeType", iTween.EaseType.easeInBack);
		// iTween calls these by method name on this gameObject, so renaming ReadyAnimUpdate or
		// ReadyAnimComplete breaks the callbacks silently.
		ht.Add ("onupdate", "ReadyAnimUpdate");
		ht.Add ("onupdatetarget", this.gameObject);
		ht.Add ("onupdateparams", go);
		ht.Add ("oncomplete", "ReadyAnimComplete");
		ht.Add ("oncompletetarget", this.gameObject);
		ht.Add ("oncompleteparams", readyCount);

		iTween.ScaleTo (go, ht);
		go.GetComponent<CanvasGroup> ().alpha = -1;
	}

	public void ReadyAnimUpdate(GameObject go){
		go.GetComponent<CanvasGroup> ().alpha += 0.04f;
	}

	public void ReadyAnimComplete(int readyCount){
		// A positive count plays the ready sound; zero or below plays the go sound.
		if (readyCount > 0) {
			SoundManager.instance.ReadySound (); 
		} else {
			SoundManager.instance.GoSound (); 
		}
	}

	public void DebugTxt(string str){
		DebugText.text = str;		 
	} 
}
