using UnityEngine;

public class CameraShake : MonoBehaviour {

	public float shakeAmount = 0.7f;	// Amplitude of the shake.
	public float shake = 0;				// Time left to shake.
	public float decreaseFactor = 1.0f;	// Rate at which the shake time decreases per second.
	public Transform camTransform;
	Vector3 originalPos;

	void Awake() {
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	/// <summary>
	/// Captures the rest position each time the component is enabled, and every shake returns to
	/// it.
	/// </summary>
	void OnEnable() {
		originalPos = camTransform.localPosition;
	}

	void Update() {
		// shake counts down in seconds scaled by decreaseFactor; each frame offsets the camera by
		// up to shakeAmount in any direction.
		if (shake > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else {
			shake = 0f;
			camTransform.localPosition = originalPos;
		}
	}
}
