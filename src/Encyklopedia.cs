/*
 * Subscribes in Start to touch begin and end on the first touch zone and writes a debug log line
 * for each.
 */
using UnityEngine;

public class Encyklopedia : MonoBehaviour {
	
	
	public TouchZone _t1;
	public TouchZone _t2;
	
	
	
	
	// Use this for initialization
	void Start () {
	
		_t1.onTouchBegin += On1Down;
		_t1.onTouchEnd += On1Up;
	
		Debug.Log("niga");
		
		
	}
	
	void On1Down(TouchZone z)
	{
		
		Debug.Log("enck1");
	}
	void On1Up(TouchZone z)
	{
		
		Debug.Log("enck2");
		
	}
	
}
