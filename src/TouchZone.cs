/*
 * Touchable area that reports begin and end through delegates and records the touch position. With
 * isScaleTrue it grows 15% while hovered and tweens back on exit. Callers either pass a Touch to
 * OnTouchBegin/OnTouchEnd or set the position and call the delegates directly.
 */
using UnityEngine;

public class TouchZone : MonoBehaviour {
	
	public delegate void OnTouchEventDelegate(TouchZone z);
	[System.NonSerialized]
	public bool bDown;
	private int fingerID = -1;
	public bool isScaleTrue;
	private Vector3 orgScale;
	public OnTouchEventDelegate onTouchBegin;
	public OnTouchEventDelegate onTouchStay;
	public OnTouchEventDelegate onTouchEnd;
	
	private Vector2 clickPos;
	private Transform glow;
	private bool scaleTrue;
	
	void Awake(){
		orgScale = transform.localScale;
	}
	
	public Vector3 GetClickPos() {
		return clickPos;
	}
	public void SetTouchPos(Vector3 p) {
		clickPos = p;
	}
	
	void OnMouseEnter () {
		if(isScaleTrue){
			transform.localScale = new Vector3(orgScale.x * 1.15f, orgScale.y * 1.15f, orgScale.z);
		}
	}
	
	void OnMouseExit () {
		if(isScaleTrue){
			// ignoretimescale lets the shrink finish even when timeScale is 0.
			iTween.ScaleTo(gameObject, iTween.Hash("scale", orgScale, "time", 0.1f, "ignoretimescale", true));
		}
	}
	
	public void OnTouchBegin(Touch t) {
		if(t.fingerId != -1){
			fingerID = t.fingerId;
		}
		bDown = true;
		clickPos = t.position;
		if(onTouchBegin != null) {
			onTouchBegin(this);
		}
	}
	
	public void OnTouchEnd(Touch t) {
		// An end with no matching begin is ignored, so this path fires onTouchEnd at most once per
		// press.
		if(bDown)
		{
			if(t.fingerId != -1){
				fingerID = -1;
			}
			bDown = false;
			if(onTouchEnd != null) {
				onTouchEnd(this);
			}
		}
	}
	
	void Update() {
		if(isScaleTrue){
			if(transform.localScale.x == orgScale.x){
				scaleTrue = true;
			}
		}
	}
	
	private void Release() {
		bDown = false;
		if(onTouchEnd != null) {
			onTouchEnd(this);
		}
	}
	
}
