using UnityEngine;

/// <summary>
/// Base for projectile impacts; by default a hit only destroys the projectile object.
/// </summary>
public class IAttackHit : MonoBehaviour {
	
	protected Transform target;
	protected float radius = 1;
	// Use this for initialization

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Subclasses override this to apply the damage event before or instead of self-destruction.
	/// </summary>
	public virtual void OnMissleHit(CDamageEvent evt) {
		GameObject.Destroy(gameObject);
	}
	
	public void SetTarget(Transform t) {
		target = t;
	}
	public void SetRadius(float r) {
		radius = r;
	}
}
