/*
 * Shows a health bar sprite whose width follows a health value. The bar is hidden until the first
 * positive value and again at zero or below.
 */
using UnityEngine;

public class LifeBarController : MonoBehaviour
{
	tk2dSprite sprite;
	Vector3 scale = Vector3.one;
	
	Vector3 currentScale = Vector3.one;
	
	void Start () 
	{
		sprite			= GetComponent<tk2dSprite>();
		renderer.enabled= false;
	}
	
	public void SetFactor (float f)
	{
		scale = Vector3.one * f;
		transform.localPosition = new Vector3(0, -0.2f, -0.001f);
	}
	
	public void SetHealth (float val)
	{
		if (val > 0)
		{
			renderer.enabled	= true;
			currentScale 		= scale;
			// Example: with factor 1 and health 0.5, the x scale is 0.75; at full health 1 it is
			// 1.5.
			currentScale.x		*= val * 1.5f;
			sprite.scale		= currentScale;
		}
		else
		{
			renderer.enabled	= false;
		}
	}
}
