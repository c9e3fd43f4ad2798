/*
 * Spins its object about local Z every frame; subclasses override OnRotate to change this.
 */
using UnityEngine;

public class BaseRoateObject : MonoBehaviour {
	
	public float rotateSpeed = 5.0f;

	public virtual void Start () {
	 
	} 
	
	void Update () {
		OnRotate ();
	} 

	public virtual void OnRotate(){ 
		// The step is per frame, not per second, so the spin speed follows the frame rate.
		transform.Rotate (new Vector3 (0, 0, rotateSpeed));
	}
}
