/*
 * Draws editor gizmos: a small red wire sphere at the object's position and, unless bNoBoxGizmo is
 * set or bRectangle is cleared, a yellow unit cube with a faint filled copy.
 */
using UnityEngine;

public class DrawCollider : MonoBehaviour 
{
	
	public bool bNoBoxGizmo;
	public bool bSphere;
	public bool bRectangle = true;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1,0,0,1);
		Gizmos.DrawWireSphere(transform.position, 0.1f);
		
		Gizmos.color = Color.yellow;
		// The sphere is drawn before this matrix is set, so it stays in world space; the cubes
		// follow the object's position, rotation and scale.
		Gizmos.matrix = transform.localToWorldMatrix;
		
		if(!bNoBoxGizmo && bRectangle)
		{
			
			Gizmos.DrawWireCube(Vector3.zero, Vector3.one);
			Color c = Color.yellow;
			c.a = 0.1f;
			Gizmos.color = c;
			Gizmos.DrawCube(Vector3.zero, Vector3.one);
			
		}
	}
}
