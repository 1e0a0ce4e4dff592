using UnityEngine;

public class TouchWrap : MonoBehaviour {
	public enum EDisplayArea {
		EDA_IPhone,
		EDA_IPad
	}
	public LayerMask mask;
	private TouchZone lastZone;
	private bool bSameFrame;
	public EDisplayArea displayArea = EDisplayArea.EDA_IPad;
	Vector3 newSize = Vector3.zero;
	
	
	
	// Update is called once per frame
	void Update () {
		// Input is read through the mouse API, so a tap arrives as mouse button 0.
		RaycastHit hit = new RaycastHit();
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 1000, mask)) {
				TouchZone z = hit.collider.GetComponent(typeof(TouchZone)) as TouchZone;
				if(z != null) {
					z.SetTouchPos(Input.mousePosition);
					lastZone = z;
					// Marks the press frame so the release check below skips it; a zone is never
					// ended on the frame it began.
					bSameFrame = true;
					if(z.onTouchBegin != null) {
						z.onTouchBegin(z);
					}
				}
			}
		}
		
		if(lastZone != null && !bSameFrame && Input.GetMouseButtonUp(0)) {
			if(lastZone.onTouchEnd != null) {
				lastZone.onTouchEnd(lastZone);
			}
			lastZone = null;
		}
		bSameFrame = false;
		
	}
	/// <summary>
	/// Draws only an editor gizmo: the chosen device's screen, scaled to the camera's orthographic
	/// height.
	/// </summary>
	private void DrawArea(EDisplayArea area) {
		
		Vector3 size = Vector3.zero;
		switch(area) {
		case EDisplayArea.EDA_IPad:
			size.x = 1024;
			size.y = 768;
			break;
		case EDisplayArea.EDA_IPhone:
			size.x = 960;
			size.y = 640;
			break;
		}
		size.z = 1000;
		Gizmos.matrix = this.transform.localToWorldMatrix;
		// this is the orthographic size of the camera in world units * 2
		float camSize = camera.orthographicSize * 2;
		// find a ratio between your pixel size and the orthographic size
		float ratio = camSize/size.y;
		// multiply it by the pixel size use this as your scale
		newSize.x = size.x*ratio;
		newSize.y = size.y*ratio;
		newSize.z = camera.far;
		Gizmos.color = Color.white;
		// The box is offset by half its depth so it runs from the camera out to the far plane.
		Gizmos.DrawWireCube(Vector3.forward *  newSize.z * 0.5f, newSize);
	}
	
	void OnDrawGizmos () {
		DrawArea(displayArea);
	}
}
