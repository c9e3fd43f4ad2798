/*
 * Drives the camera. On the title screen it loops between two automatic animations. In a finished
 * single or multiplayer game it eases the camera toward a ceremony point. Start picks the first
 * animation at random. Init stores Main, finds "pyramid0" and "pyramid1" and places the camera for
 * that animation. Update advances whichever animation animType selects, and ChangeAnim swaps to
 * the other one. animEnable gates everything. AnimStart and AnimEnd set it, and TitleAnimStart
 * resets the camera, flips the animation and re-enables it.
 */
using UnityEngine;

public class CameraMoveMent : MonoBehaviour {

	private CarmeraState _state;
	[SerializeField]
	private int aniIndex;
	[SerializeField]
	private float speed = 10.0f;
	[SerializeField]
	private float Distance = 5.0f;
	[SerializeField]
	private Vector3[] titleCameraPosition;
	[SerializeField]
	private Quaternion titleCameraRotation = Quaternion.identity;
	private Vector3 velocity = Vector3.zero;
	/// <summary>
	/// The title Move animation heads first here, 1.5 units above the world origin, and then to the
	/// pyramid point.
	/// </summary>
	private Vector3 targetZeroPosition = Vector3.zero + new Vector3(0,1.5f,0);
	[SerializeField]
	private CameraAnimType animType;

	private Vector3 OrijinRotationPosition = new Vector3(20,10,0);
	private Vector3 OrijinMovePosition; 

	private Transform myTransform;
	private Transform player;
	private Transform orijinParent;
	private Vector3 targetPosition;
	private Vector3 targetPyramidPosition;  
	private int animCount;  
	private int moveAnimTime = 500;
	private int rotationAnimTime = 500; 

	public bool animEnable; 
	private Main main; 

	private float CeremonyCameraSpeed = 5.0f;
	private Vector3 ceremonyTargetPosition = Vector3.zero;
	private Vector3 ceremonyTargetLookPosition;
	 
	void Awake () {
		myTransform = this.transform;
		orijinParent = myTransform.parent;
	} 

	// Use this for initialization
	void Start () {
		titleCameraPosition = new Vector3[5];
		titleCameraPosition [0] = new Vector3 (0, 20, -120);
		titleCameraPosition [1] = new Vector3 (0, 20, 100);
		titleCameraPosition [2] = new Vector3 (0, 5, 0);
		titleCameraPosition [3] = new Vector3 (0, 20, -120);
		titleCameraPosition [4] = new Vector3 (0, 20, 100);

		// The int overload of Random.Range excludes its upper bound, so only the first two
		// CameraAnimType values can be picked.
		animType = (CameraAnimType)Random.Range (0, 2);  
	}

	public void Init(Main main) {
		this.main = main;
		animEnable = true; 
		animCount = 0; 

		GameObject pyramid0 = GameObject.Find ("pyramid0");
		GameObject pyramid1 = GameObject.Find ("pyramid1"); 
		// Both pyramid objects must exist in the scene, or Find returns null and these lines
		// throw.
		targetPyramidPosition = pyramid1.transform.position + new Vector3 (0, 7, 0);
		if (animType == CameraAnimType.Move) {
			speed = 300;
			OrijinMovePosition = pyramid0.transform.position + new Vector3 (0, 7, 0);
			myTransform.position = OrijinMovePosition;
			targetPosition = targetZeroPosition;
		} else {
			speed = 20;
			myTransform.position = OrijinRotationPosition;
		}
	} 

	void ChangeAnim(){
		animCount = 0;
		if (animType == CameraAnimType.Move) {
			animType = CameraAnimType.Rotate;
			myTransform.position = OrijinRotationPosition;
			speed = 20;
		} else {
			animType = CameraAnimType.Move;
			myTransform.position = OrijinRotationPosition;
			targetPosition = targetZeroPosition;
			speed = 300; 
		}
	}

	void Update () { 
		if(!animEnable) return;
		if(StateManager.instance.ViewState == ViewState.SingleGame || StateManager.instance.ViewState == ViewState.MultiGame){
			if (GameData.instance.IsGameOver) {
				speed = CeremonyCameraSpeed;  
				// The Lerp factor is deltaTime times 5. At 60 fps that is about 0.083, so each
				// frame covers roughly 8% of the remaining distance and the camera slows as it
				// nears the target.
				myTransform.localPosition = Vector3.Lerp(myTransform.localPosition, ceremonyTargetPosition, Time.deltaTime * speed); 
				myTransform.LookAt (ceremonyTargetLookPosition);
			} 
		}else if(StateManager.instance.ViewState == ViewState.Title){
			// animCount counts frames, not seconds, so the 500-frame rotation lasts longer at
			// lower frame rates.
			animCount++; 
			if (animType == CameraAnimType.Move) { 
				// Once within Distance of the origin waypoint, the target switches to the pyramid
				// point. Reaching the pyramid point switches to the Rotate animation.
				if (Vector3.Distance (targetPosition, myTransform.position) < Distance) {
					if (targetPosition == targetZeroPosition) {
						targetPosition = targetPyramidPosition; 
					} else { 
						ChangeAnim (); 
					} 
				}   
				// The smoothTime argument is deltaTime times 300, about 5 s at 60 fps, which gives
				// a slow glide.
				myTransform.position = Vector3.SmoothDamp (myTransform.position, targetPosition, ref velocity, Time.deltaTime * speed); 
				// The camera looks at the pyramid's own position, because the 7-unit lift added in
				// Init is subtracted again here.
				myTransform.LookAt (targetPyramidPosition + new Vector3(0,-7,0));  
			} else {
				// Orbits the world origin about the Y axis at speed degrees per second while
				// facing it.
				myTransform.RotateAround (Vector3.zero, Vector3.up, speed * Time.deltaTime);
				myTransform.LookAt (Vector3.zero);   
				if (animCount > rotationAnimTime) { 
					ChangeAnim (); 
				}
			} 
		}else if(StateManager.instance.ViewState == ViewState.Main){
			
		}else if(StateManager.instance.ViewState == ViewState.Matching){
			 
		}
	} 


	public void Reset(){
		// Puts the camera back under the parent it had at Awake, then zeroes its position and
		// rotation.
		myTransform.SetParent (orijinParent); 
		myTransform.position = Vector3.zero;
		myTransform.rotation = Quaternion.identity;
		Camera.main.transform.rotation = Quaternion.identity;  
		animCount = 0; 
	}

	public CarmeraState State { get { return _state; } set { _state = value; } }

	public void TitleAnimStart(){ 
		Reset (); 
		ChangeAnim ();
		animEnable = true;
	} 
	public void AnimStart(){ 
		animEnable = true;
	} 
	public void AnimEnd(){
		animEnable = false; 
	}
	public void CeremonyTargetPosion(Vector3 position){
		ceremonyTargetPosition = position; 
	}
	public void CeremonyTargetLookPosition(Vector3 position){
		ceremonyTargetLookPosition = position; 
	}
}
