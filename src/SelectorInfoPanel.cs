/*
 * Drives an information scroll for a selected unit. SetValues fills a localized name, the cost,
 * three stat labels and two five-segment bars, while ShowScroll and HideScroll start an open or
 * close animation that Update plays frame by frame. Names come from inspector string fields chosen
 * by a key and by the language read from PlayerPrefs in Start. A money plate is shown or hidden by
 * shifting it 100 units, and other code reaches the panel through the static Instance lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectorInfoPanel : MonoBehaviour 
{
	public Transform scroll_left;
	public Transform scroll_right;
	public Transform scroll_body;
	/// <summary>
	/// bScale is true while the open or close animation runs; weight is its progress, from 0 closed
	/// to 1 open.
	/// </summary>
	bool bScale;
	float weight;
	
	public Transform moneyPlate;
	/// <summary>
	/// Tracks whether moneyPlate is currently shifted up, so each show or hide moves it at most
	/// once and the plate never drifts.
	/// </summary>
	bool bPriceHidden;
	
	static SelectorInfoPanel _instance;
	
	public tk2dTextMesh _tmDam;
	public tk2dTextMesh _tmRan;
	public tk2dTextMesh _tmFire;
	public tk2dTextMesh _tmSpecial;
	public tk2dTextMesh _tmName;
	public tk2dTextMesh _tmCost;

    public UILabel _name; 

    /// <summary>
    /// Working vectors reused by Update for the body scale and the two end positions; only their x
    /// is changed.
    /// </summary>
    Vector3 localScale = Vector3.one;
	Vector3 localPosRight = Vector3.zero;
	Vector3 localPosLeft = Vector3.zero;
	
	/// <summary>
	/// Indexed by stat value minus one, so values 1 to 5 need at least five entries.
	/// </summary>
	public Color[] colors;
	/// <summary>
	/// Bars driven by SetProgresBar, which every GetValueAsText call redraws.
	/// </summary>
	public GameObject prog1dam;
	public GameObject prog2dam;
	public GameObject prog3dam;
	public GameObject prog4dam;
	public GameObject prog5dam;
	
	
	/// <summary>
	/// Bars driven by SetProgresBar2 from the damage value alone.
	/// </summary>
	public GameObject prog1;
	public GameObject prog2;
	public GameObject prog3;
	public GameObject prog4;
	public GameObject prog5;
	
	
	/// <summary>
	/// Names picked by SetName: the prefix matches a curLang value and each group of six serves one
	/// name key.
	/// </summary>
	public string plRan;
	public string esRan;
	public string engRan;
    public string ruRan;
    public string frRan;
    public string gerRan;
	public string plURan;
	public string esURan;
	public string engURan;
    public string ruURan;
    public string frURan;
    public string gerURan;
	public string plRif;
	public string esRif;
	public string engRif;
    public string ruRif;
    public string frRif;
    public string gerRif;
	public string plURif;
	public string esURif;
	public string engURif;
    public string ruURif;
    public string frURif;
    public string gerURif;
	public string plFlam;
	public string esFlam;
	public string engFlam;
    public string ruFlam;
    public string frFlam;
    public string gerFlam;
	public string plUFlam;
	public string esUFlam;
	public string engUFlam;
    public string ruUFlam;
    public string frUFlam;
    public string gerUFlam;
	public string plMor;
	public string esMor;
	public string engMor;
    public string ruMor;
    public string frMor;
    public string gerMor;
	public string plUMor;
	public string esUMor;
	public string engUMor;
    public string ruUMor;
    public string frUMor;
    public string gerUMor;
	public string plHam;
	public string esHam;
	public string engHam;
    public string ruHam;
    public string frHam;
    public string gerHam;
	public string plUHam;
	public string esUHam;
	public string engUHam;
    public string ruUHam;
    public string frUHam;
    public string gerUHam;
	
	/// <summary>
	/// Read once in Start, so a language changed later in PlayerPrefs is not picked up by this
	/// panel.
	/// </summary>
	string curLang;
	
	/// <summary>
	/// Searches the scene with FindObjectOfType only while the cache is null, so a destroyed panel
	/// is looked up again.
	/// </summary>
	public static SelectorInfoPanel Instance()
	{
		if(_instance == null)
			_instance = (SelectorInfoPanel)FindObjectOfType(typeof(SelectorInfoPanel));
		return _instance;
	}

    /// <summary>
    /// Starts collapsed, with all bars off and the body at 0.2 width, the minimum Update allows.
    /// </summary>
    void Start() 
	{
		curLang = PlayerPrefs.GetString("curLang");	
		
		prog1dam.active = false;
		prog2dam.active = false;
		prog3dam.active = false;
		prog4dam.active = false;
		prog5dam.active = false;
		
		
		prog1.active = false;
		prog2.active = false;
		prog3.active = false;
		prog4.active = false;
		prog5.active = false;
		
		
		localScale = new Vector3(0.2f, 1, 1);
		// bPriceHidden starts false, so this first call does shift the plate up 100 units.
		HidePrice();
    }
	
	/// <summary>
	/// dam, range and fireRate are expected in 1 to 5: each picks colors[value-1], which throws for
	/// values below 1, and GetValueAsText gives an empty label outside that range.
	/// </summary>
	public void SetValues(string name, int dam, int range, int fireRate, string special, int cost, bool bShowPrice)
	{
        SetName(_name, name);
		SetTextMesh(_tmCost, cost.ToString());
		
		// GetValueAsText redraws the prog*dam bars on each call, so after the three calls those
		// bars show the fireRate level, while the prog bars show dam.
		SetTextMesh(_tmDam, GetValueAsText(dam), colors[dam-1]);
		SetProgresBar2(dam);
		SetTextMesh(_tmRan, GetValueAsText(range), colors[range-1]);
		SetTextMesh(_tmFire, GetValueAsText(fireRate), colors[fireRate-1]);
		
		if(bShowPrice) ShowPrice();
		else HidePrice();
	}
	/// <summary>
	/// Shows any amount on the money plate and always reveals it.
	/// </summary>
	public void SetMoneyPanelValue(int val)
	{
		SetTextMesh(_tmCost, val.ToString());	
		ShowPrice();
	}
	/// <summary>
	/// Moving the plate down 100 units undoes HidePrice's shift; when the plate is already shown
	/// nothing happens.
	/// </summary>
	void ShowPrice()
	{
		if(bPriceHidden)
		{
			bPriceHidden = false;
			moneyPlate.position -= Vector3.up*100f;
		}
	}
	void HidePrice()
	{
		if(!bPriceHidden)
		{
			bPriceHidden = true;
			moneyPlate.position += Vector3.up*100f;
		}
	}
	/// <summary>
	/// Commit is called once after both changes so the mesh picks up the new color and text.
	/// </summary>
	void SetTextMesh(tk2dTextMesh tm, string text, Color color)
	{
		tm.color = color;
		tm.text = text;
		tm.Commit();
	}
    /// <summary>
    /// Sets the label from the field matching key and curLang; for example key MORTAR with curLang
    /// German uses gerMor. An unknown key or language leaves the label text unchanged.
    /// </summary>
    void SetName(UILabel t, string key)
    {
        // Exact, case-sensitive keys map to field groups: RANGERS Ran, REPEATER URan, MORTAR Mor,
        // HOWITZER UMor, RIFLE SQUAD Rif, SNIPER SQUAD URif, FORGE Flam, FLAMER UFlam, RUNE SMITH
        // Ham, BIG HAMMER UHam.
        switch(key)
        {
            case "RANGERS":
                    if(curLang == "Spanish")  t.text = esRan;
                    if(curLang == "English")  t.text = engRan;
                    if(curLang == "Polish")
                        t.text = plRan;
                    if(curLang == "French")
                        t.text = frRan;
                    if(curLang == "German")
                        t.text = gerRan;
                    if(curLang == "Russian")
                        t.text = ruRan;

                break;

            case "REPEATER":
                    if(curLang == "Spanish")  t.text = esURan;
                    if(curLang == "English")  t.text = engURan;
                    if(curLang == "Polish")
                        t.text = plURan;
                     if(curLang == "French")
                        t.text = frURan;
                    if(curLang == "German")
                        t.text = gerURan;
                    if(curLang == "Russian")
                        t.text = ruURan;
                    break;

            case "MORTAR":
                    if(curLang == "Spanish")  t.text = esMor;
                    if(curLang == "English")  t.text = engMor;
                    		
					if(curLang == "Polish")
                        t.text = plMor;
                    	
				    if(curLang == "French")
                        t.text = frMor;
                    	
				    if(curLang == "German")
                        t.text = gerMor;
                    	
				    if(curLang == "Russian")
                        t.text = ruMor;
                    

                break;

            case "HOWITZER":
                    if(curLang == "Spanish")  t.text = esUMor;
                    if(curLang == "English")  t.text = engUMor;
                    	
				    if(curLang == "Polish")
                        t.text = plUMor;
                    
					if(curLang == "French")
                        t.text = frUMor;
                    	
				    if(curLang == "German")
                        t.text = gerUMor;
                    	
				    if(curLang == "Russian")
                        t.text = ruUMor;

                break;

            case "RIFLE SQUAD":
                    if(curLang == "Spanish")  t.text = esRif;
                    if(curLang == "English")  t.text = engRif;
                    
					if(curLang == "Polish")
                        t.text = plRif;

                    if(curLang == "French")
                        t.text = frRif;
                    	
				    if(curLang == "German")
                        t.text = gerRif;
                    	
				    if(curLang == "Russian")
                        t.text = ruRif;
                break;

            case "SNIPER SQUAD":
                    if(curLang == "Spanish")  t.text = esURif;
                    if(curLang == "English")  t.text = engURif;
                    	
				    if(curLang == "Polish")
                        t.text = plURif;
                    
					if(curLang == "French")
                        t.text = frURif;
                    	
				    if(curLang == "German")
                        t.text = gerURif;
                    
				    if(curLang == "Russian")
                        t.text = ruURif;
                break;

            case "FORGE":
                    if(curLang == "Spanish")  t.text = esFlam;
                    if(curLang == "English")  t.text = engFlam;
                    
					if(curLang == "Polish")
                        t.text = plFlam;
                    
					if(curLang == "French")
                        t.text = frFlam;
                    	
				    if(curLang == "German")
                        t.text = gerFlam;
                    	
				    if(curLang == "Russian")
                        t.text = ruFlam;
                    	

                break;

            case "FLAMER":
                    if(curLang == "Spanish")  t.text = esUFlam;
                    if(curLang == "English")  t.text = engUFlam;
                    	
				    if(curLang == "Polish")
                        t.text = plUFlam;
                    	
				    if(curLang == "French")
                        t.text = frUFlam;
                    	
				    if(curLang == "German")
                        t.text = gerUFlam;
                    	
				    if(curLang == "Russian")
                        t.text = ruUFlam;
                    	
                break;

            case "RUNE SMITH":
                    if(curLang == "Spanish")  t.text = esHam;
                    if(curLang == "English")  t.text = engHam;
                    	
				    if(curLang == "Polish")
                        t.text = plHam;
                    	
				    if(curLang == "French")
                        t.text = frHam;
                    	
				    if(curLang == "German")
                        t.text = gerHam;
                    
				    if(curLang == "Russian")
                        t.text = ruHam;
                    	
                break;

            case "BIG HAMMER":
                    if(curLang == "Spanish")  t.text = esUHam;
                    if(curLang == "English")  t.text = engUHam;
                    	
				    if(curLang == "Polish")
                        t.text = plUHam;
                    	
				    if(curLang == "French")
                        t.text = frUHam;
                    
				    if(curLang == "German")
                        t.text = gerUHam;
                    
				    if(curLang == "Russian")
                        t.text = ruUHam;
                    	
                break;
        }
    }

	/// <summary>
	/// Text-only overload used for the cost, leaving the mesh color as it was.
	/// </summary>
	void SetTextMesh(tk2dTextMesh tm, string text)
	{
		tm.text = text;
		tm.Commit();
	}
	/// <summary>
	/// Maps 1 to 5 onto VERY LOW through VERY HIGH and lights that many prog*dam bars; for example
	/// 4 gives HIGH and bars 1 to 4. Any other value returns an empty string and leaves the bars as
	/// they were.
	/// </summary>
	string GetValueAsText(int i)
	{
		string txt = string.Empty;
		switch(i-1)
		{
		case 0:
			txt = "VERY LOW";
			SetProgresBar(0);
			break;
		case 1:
			txt = "LOW";
			SetProgresBar(1);	
			break;
		case 2:
			txt = "NORMAL";
			SetProgresBar(2);	
			break;
		case 3:
			txt = "HIGH";
			SetProgresBar(3);
			break;
		case 4:
			txt = "VERY HIGH";
			SetProgresBar(4);
			break;
		}
		
		return txt;
	}
	
	
	
	/// <summary>
	/// Turns every prog*dam bar off, then lights the first i+1 of them for i from 0 to 4; any other
	/// i leaves all five off.
	/// </summary>
	void SetProgresBar(int i)
	{
		prog1dam.active = false;
		prog2dam.active = false;
		prog3dam.active = false;
		prog4dam.active = false;
		prog5dam.active = false;
		
		
		switch(i)
		{
		case 0:
			prog1dam.active = true;
			
			break;
		case 1:
			prog1dam.active = true;
			prog2dam.active = true;
			break;
		case 2:
			prog1dam.active = true;
			prog2dam.active = true;
			prog3dam.active = true;
			break;
		case 3:
			prog1dam.active = true;
			prog2dam.active = true;
			prog3dam.active = true;
			prog4dam.active = true;
			break;
		case 4:
			prog1dam.active = true;
			prog2dam.active = true;
			prog3dam.active = true;
			prog4dam.active = true;
			prog5dam.active = true;
			
			break;
		}
	}
	
	/// <summary>
	/// Same pattern for prog1 to prog5 but with a 1-based value: 3 lights prog1 to prog3, and a
	/// value outside 1 to 5 leaves all five off.
	/// </summary>
	void SetProgresBar2(int i)
	{
		
		prog1.active = false;
		prog2.active = false;
		prog3.active = false;
		prog4.active = false;
		prog5.active = false;
		
		
		
		switch(i-1)
		{
		case 0:
			prog1.active = true;
			
			break;
		case 1:
			prog1.active = true;
			prog2.active = true;
			break;
		case 2:
			prog1.active = true;
			prog2.active = true;
			prog3.active = true;
			break;
		case 3:
			prog1.active = true;
			prog2.active = true;
			prog3.active = true;
			prog4.active = true;
			break;
		case 4:
			prog1.active = true;
			prog2.active = true;
			prog3.active = true;
			prog4.active = true;
			prog5.active = true;
			
			break;
		}
	}
	
	void Update () 
	{
		// weight moves 7.5 per second, so a full open or close takes about 0.13 s; reaching either
		// end clamps weight and clears bScale.
		if(bScale)
		{
			if(bScaleUp)
			{
				weight += 7.5f*Time.deltaTime;
				if(weight >= 1f)
				{
					weight = 1f;
					bScale = false;
				}
				
			}
			else
			{
				weight -= 7.5f*Time.deltaTime;
				if(weight <= 0.0f)
				{
					weight = 0f;
					bScale = false;
					// Once fully closed the panel moves 1000 units up in local space; ShowScroll
					// undoes this by assigning an absolute position.
					transform.localPosition +=Vector3.up*1000f;
				}
				
			}
			
			// Body width is weight plus 0.2, capped at 1: weight 0.5 gives 0.7 and any weight from
			// 0.8 up gives full width.
			localScale.x = weight  + 0.2f;
			if(localScale.x > 1f) localScale.x = 1f;

			scroll_body.localScale = localScale;
			
			// End pieces slide with weight: at 0 the left sits at x 1.6 and the right at x -1.7,
			// and at 1 both reach x 0.
			localPosLeft.x = (1.0f-weight)*1.6f;
			scroll_left.localPosition = localPosLeft;
			
			localPosRight.x = (1.0f-weight)*-1.7f;
			scroll_right.localPosition = localPosRight;
		}
		
	}
	
	
	/// <summary>
	/// Direction of the running animation: true opens, false closes.
	/// </summary>
	bool bScaleUp = true;
	
	/// <summary>
	/// Opening resumes from the current weight, so a show during a close reverses it without a
	/// jump.
	/// </summary>
	public void ShowScroll(Vector3 pos)
	{
		transform.position = pos;
		bScale = true;
		bScaleUp = true;
	}
	/// <summary>
	/// Only the prog*dam bars are hidden at once; the prog bars and the price plate keep their
	/// state.
	/// </summary>
	public void HideScroll()
	{
		prog1dam.active = false;
		prog2dam.active = false;
		prog3dam.active = false;
		prog4dam.active = false;
		prog5dam.active = false;
		
		bScale = true;
		bScaleUp = false;
	}
	
	
	bool isReady = true;
	
	
	/// <summary>
	/// Records panel as curPanel for deselectDes and activates it; the two-second wait is the last
	/// step.
	/// </summary>
	IEnumerator callInfoEnemyPanel(Transform panel)
	{
		curPanel = panel;
		panel.gameObject.active = true;
        

		
		
		yield return new WaitForSeconds(2f);

		
	}
	
	
	Transform curPanel;
	
	
	/// <summary>
	/// Deactivates the panel last recorded by callInfoEnemyPanel, or only logs when none was
	/// recorded; curPanel is not cleared, so later calls act on the same panel.
	/// </summary>
	public void deselectDes()
	{

		if(curPanel == null)
		{
			Debug.Log("Nic nie robie");
		}
		else curPanel.gameObject.active = false;
		Debug.Log("deselected description");
	}
}
