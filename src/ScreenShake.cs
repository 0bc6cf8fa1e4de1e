/*
 * Jitters this object's local position around a rest point for a set time. Instance is assigned in
 * Start, so Shake calls must come after that.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {
	public static ScreenShake Instance;
	private Vector3 initialPosition;

	public static bool isShaking;

	float _amplitude = 0.1f;

	void Start(){
		Instance = this;
		isShaking = false;
	}

	public void Shake(float amplitude, float duration){
		// While a shake runs, the position it started from stays the rest position.
		if(!isShaking){
			initialPosition = transform.localPosition;
		}
		_amplitude = amplitude;
		isShaking = true;
		// A new shake cancels the pending stop and restarts the timer, so overlapping shakes end
		// duration after the last call.
		CancelInvoke();
		Invoke("StopShaking", duration);
	}

	public void StopShaking(){
		isShaking = false;
		transform.localPosition = initialPosition;
	}

	void Update(){
		if (isShaking){
			transform.localPosition = initialPosition + Random.insideUnitSphere * _amplitude;
		}
		else if(!isShaking){
			if(transform.localPosition != initialPosition){
				transform.localPosition = initialPosition;
			}
		}
	}
}
