/*
 * Runs the skill menu. Start hooks up every SkillMenu_SkillController under deck, derives the
 * remaining points as AppController's total minus the cost of unlocked skills, and resets all
 * skills on a profile's first run. Touching a skill selects it, moves the highlighter and fills
 * the bottom panel, which slides in on first use. Buying spends points, unlocks the skill, seals
 * its button and saves through AppController.
 */
using UnityEngine;

public class SkillMenuController : MonoBehaviour 
{
	public GameObject greyButtonBuy;
	public Transform bottomPanel;
	
	
	public tk2dTextMesh bottomText;
	public tk2dTextMesh bottomCost;
	public tk2dSprite bottomImage;
	
	public Renderer bottomSeal;
	
	public TouchZone buttonBuy;
	public tk2dTextMesh buyText;
	
	public Transform highlighter;
	public tk2dTextMesh skillPointsText;
	
	public Transform deck;
	SkillMenu_SkillController[] skill_zones;
	GameData.CSkill selectedSkill;
	SkillMenu_SkillController selectedButton;
	
	public TouchZone buttonReset;
	int skillpoints;
	
	public UILabel curGold;
	
	
	/// <summary>
	/// Stores the points in PlayerPrefs under a key suffixed with the profile name and shows them
	/// on both the UILabel and the text mesh.
	/// </summary>
	void SetSkillPoints(int i)
	{
		PlayerPrefs.SetInt("IloscKufrow" + AppController.profileName, i);
		curGold.text = "" + i;
		skillPointsText.text = i.ToString();
        
		skillPointsText.Commit();		
	}

	void Start () 
	{
		// OnButtonReset iterates this array, so it can only run after this line.
		skill_zones = deck.GetComponentsInChildren<SkillMenu_SkillController>();
		buttonReset.onTouchEnd += delegate { OnButtonReset(); };
		
		skillpoints = AppController.Instance().skillPoints;
		
		
		
		foreach(SkillMenu_SkillController z in skill_zones)
		{
			z.zone.onTouchEnd += OnSkillButtonUP;
			
			GameData.CSkill skill = GameData.GetSkillByID(z.skillID);
			z.SetSeal(skill.bUnlocked);
			// Example: a total of 10 with unlocked skills costing 3 and 2 leaves 5 points.
			if(skill.bUnlocked) skillpoints -= skill.cost;
		}
		
		SetSkillPoints(skillpoints);
		
		// On a profile's first run every skill is locked and all points are refunded, then the
		// flag is set so this happens once.
		if(PlayerPrefs.GetInt("isFirstRun" + AppController.profileName, 0) == 0)
		{
			Debug.Log("isFirstRunTRue");
			
			OnButtonReset();
			
			PlayerPrefs.SetInt("isFirstRun" + AppController.profileName, 1);
		}
	}
	
	
	/// <summary>
	/// Reads selectedButton, so that must be set first. The buy button is greyed with --- when this
	/// skill is sealed or its prevButton is not sealed, otherwise it shows BUY.
	/// </summary>
	void SetBottomPanelView(GameObject label, int imageID, bool bBought, int cost)
	{
		if(!bPanelShown) 
			ShowPanel();
		
		Debug.Log("aznaczone");
		
		
		
		bottomImage.spriteId = imageID;
	    // Replaces the previous description object with a fresh copy of label placed under
	    // descriptionPosition.
	    Destroy(curlabel);
		curlabel = Instantiate(label, descriptionPosition.transform.position, Quaternion.identity) as GameObject;
		curlabel.transform.parent = descriptionPosition.transform;
		
        if(selectedButton.r_seal.enabled)
        {
            Debug.Log("Test");
            greyButtonBuy.active = true;
		    buyText.text = "---";
		    buyText.Commit();
        }
        else
        {
            if(selectedButton.prevButton != null)
            {
                if(selectedButton.prevButton.r_seal.enabled)
                {
                    greyButtonBuy.active = false;
		            buyText.text = "BUY";
		            buyText.Commit();
                }
                else
                {
                    greyButtonBuy.active = true;
		            buyText.text = "---";
		            buyText.Commit();
                }
            }
            else
            {
                greyButtonBuy.active = false;
		        buyText.text = "BUY";
		        buyText.Commit();
            }
        }
		
		
		
		
		if(!bBought)
		{
			Debug.Log("!bBought");
			bottomSeal.enabled = false;
			bottomCost.text = cost.ToString();
			bottomCost.Commit();
			
			
			// Assignment replaces any earlier handler, so the buy button acts only while an
			// unbought skill is shown.
			buttonBuy.onTouchEnd = OnButtonBuy;
		}
		else
		{
			Debug.Log("bBought");
			bottomSeal.enabled = true;
			bottomCost.text = cost.ToString();
			bottomCost.Commit();
			
			buttonBuy.onTouchEnd = null;
		}
	}
	
	
	/// <summary>
	/// Tracks whether the bottom panel is slid in, so each 3.85-unit slide is paired with its
	/// reverse.
	/// </summary>
	bool bPanelShown;
	public Transform descriptionPosition;
	GameObject curlabel;
	
	public void ShowPanel()
	{
		if(!bPanelShown)
		{
			// Vector3.back makes this a 0.5 s slide of 3.85 units along -z after a 0.15 s delay.
			iTween.MoveBy(bottomPanel.gameObject, iTween.Hash("time", 0.5f, "delay", 0.15f, "amount", Vector3.back*3.85f));
			bPanelShown = true;		
		}
			
	}
	
	/// <summary>
	/// Also removes the description copy and moves the highlighter 100 units up.
	/// </summary>
	public void HidePanel()
	{
		if(bPanelShown)
		{
            Destroy(curlabel);
			iTween.MoveBy(bottomPanel.gameObject, iTween.Hash("time", 0.5f, "amount", -Vector3.back*3.85f));
			highlighter.position +=Vector3.up*100f;
			bPanelShown = false;
		}
	}
	
	
	/// <summary>
	/// Locks every skill in GameData, refunds to AppController's total, clears every seal and
	/// saves.
	/// </summary>
	void OnButtonReset()
	{
		skillpoints = AppController.Instance().skillPoints;
		
		foreach(GameData.CSkill k in GameData.Instance().skills)
			k.bUnlocked = false;
		
		
		HidePanel();
		
		foreach(SkillMenu_SkillController z in skill_zones)
		{
			z.SetSeal(false);
		}
		
		SetSkillPoints(skillpoints);
		AppController.Save();
	}
	
	void OnButtonBuy(TouchZone z)
	{
		// Buys only when points cover the cost and the skill has no prevButton or its prevButton
		// is sealed; otherwise nothing changes. Both branches run the same steps.
		if(selectedSkill.cost <= skillpoints)
		{
            if(selectedButton.prevButton == null)
            {
                skillpoints -= selectedSkill.cost;
                selectedSkill.bUnlocked = true;
                SetSkillPoints(skillpoints);

                selectedButton.SetSeal(true);

                // Clearing the handler stops a repeated touch from buying again until another
                // unbought skill is selected.
                z.onTouchEnd = null;

                greyButtonBuy.active = true;

                bottomSeal.renderer.enabled = true;
                buyText.text = "---";
                buyText.Commit();

                SetBottomPanelView(selectedSkill.label, selectedButton.GetSkillSpriteID(), selectedSkill.bUnlocked, selectedSkill.cost);
                AppController.Save();
            }
            else if(selectedButton.prevButton.r_seal.enabled)
            {
                 skillpoints -= selectedSkill.cost;
                selectedSkill.bUnlocked = true;
                SetSkillPoints(skillpoints);

                selectedButton.SetSeal(true);

                z.onTouchEnd = null;

                greyButtonBuy.active = true;

                bottomSeal.renderer.enabled = true;
                buyText.text = "---";
                buyText.Commit();

                SetBottomPanelView(selectedSkill.label, selectedButton.GetSkillSpriteID(), selectedSkill.bUnlocked, selectedSkill.cost);
                AppController.Save();
            }
		}
	}
	
	void OnSkillButtonUP(TouchZone z)
	{	
		// The touched zone must carry a SkillMenu_SkillController, since the following lines use
		// it without a null check.
		selectedButton = z.GetComponent<SkillMenu_SkillController>();
		
		selectedSkill = GameData.GetSkillByID(selectedButton.skillID);
		SetBottomPanelView(selectedSkill.label, selectedButton.GetSkillSpriteID(), selectedSkill.bUnlocked, selectedSkill.cost);
	
		highlighter.transform.position = z.transform.position;
	}
}
