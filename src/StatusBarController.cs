/*
 * Shows money, HP and wave as text, set through static methods that reach the instance registered
 * in Awake, or one found with FindObjectOfType when none is registered.
 */
using UnityEngine;

public class StatusBarController : MonoBehaviour 
{
	static StatusBarController _instance;
	public tk2dTextMesh tm_money;
	public tk2dTextMesh tm_hp;
	public tk2dTextMesh tm_wave;
	
	public static StatusBarController Instance()
	{
		if(_instance == null)
			_instance = (StatusBarController)FindObjectOfType(typeof(StatusBarController));
		return _instance;
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	
	public static void SetMoney(int val) { Instance().SetText(Instance().tm_money, val.ToString()); }
	public static void SetHP(int val) { Instance().SetText(Instance().tm_hp, val.ToString()); }
	public static void SetWave(int wave, int maxwave) 
	{ 
		// Shown as current over maximum; wave 3 of 10 gives 3/10.
		string text = wave+"/"+maxwave;
		Instance().SetText(Instance().tm_wave, text);  
	}
	
	
	void SetText(tk2dTextMesh m, string text)
	{
		m.text = text;
		m.Commit();
	}
}
