/*
 * Drives the pop-up tower menu that sits over a tower socket. SetSocket moves the menu onto a
 * socket, and ShowSelector picks build mode for an empty socket or select mode for an occupied
 * one. SetSocketView binds each TouchZone's touch-end handler and swaps its tk2dSprite icon
 * according to what the player can afford. While the menu is shown, Update reruns it every frame,
 * so the icons follow the player's money. Every action takes two taps on the same button: the
 * first arms it in lastButton, fills the shared SelectorInfoPanel and scales rangeView, and the
 * second spends or earns money through MoneyController and tells the socket to build, sell or
 * upgrade. HideSelector sets mode None, so Update shrinks the menu and then parks it 1000 units to
 * the left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Needs the five TouchZones assigned in the inspector, each with a tk2dSprite child, plus a child
/// named Selector; rangeView, the played clip lists and the info panel are used without checks.
/// </summary>
public class SelectorController : MonoBehaviour
{
	/// <summary>
	/// The socket every handler acts on, stored by SetSocket; the handlers and select-mode drawing
	/// dereference it directly.
	/// </summary>
	private TowerSocketController currentSocket;
	
	/// <summary>
	/// Clips for opening and closing the menu and for every button tap.
	/// </summary>
	public AudioClip clip_show, clip_hide, clip_click;
	
	/// <summary>
	/// In build mode Left is Scout, LCenter Rifle, Center Mortar, RCenter Flamer and Right Hammer;
	/// in select mode only Left (sell) and Right (upgrade or uber) stay visible.
	/// </summary>
	public TouchZone _bLeft;
	public TouchZone _bCenter;
	public TouchZone _bRight;
	public TouchZone _bLCenter;
	public TouchZone _bRCenter;
	
	/// <summary>
	/// Icon sprites taken from each zone's children in Start; an icon is changed by setting its
	/// spriteId.
	/// </summary>
	tk2dSprite _sLeft;
	tk2dSprite _sCenter;
	tk2dSprite _sRight;
	tk2dSprite _sLCenter;
	tk2dSprite _sRCenter;

    /// <summary>
    /// Scaled on x and y to range times 1.8 to preview a tower's reach, and back to 1 when the menu
    /// hides.
    /// </summary>
    public GameObject rangeView;
	
	/// <summary>
	/// Sprite ids resolved by name in SetSpriteIDs. Being static, they are shared by every instance
	/// and set by whichever Start runs last. The "Des" ids are the icons for actions the player
	/// can't afford, and _idBtOk marks the button waiting for its confirming tap.
	/// </summary>
	private static int _idBtUpgrade;
	private static int _idBtUpgradeDes;
	private static int _idBtSell;
	private static int _idBtOk;
	
	private static int _idBtScout;
	private static int _idBtScoutDes;
	private static int _idBtMortar;
	private static int _idBtMortarDes;
	private static int _idBtHammer;
	private static int _idBtHammerDes;
	private static int _idBtFlamers;
	private static int _idBtFlamersDes;
	private static int _idBtRifles;
	private static int _idBtRiflesDes;
	private static int _idBtUber;
	private static int _idBtUberDes;
	
	/// <summary>
	/// Names looked up in the center sprite's collection to fill the ids above.
	/// </summary>
	private static string _nBtUpgrade = "Upgrade_icon";
	private static string _nBtUpgradeDes = "Upgrade_icon_des";
	private static string _nBtSell = "Sell_icon";
	private static string _nBtOk = "icon_ok";
	
	private static string _nBtTowScout = "Rangers_icon";
	private static string _nBtTowScoutDes = "Rangers_icon_des";
	private static string _nBtTowMortar = "Cannon_icon";
	private static string _nBtTowMortarDes = "Cannon_icon_des";
	private static string _nBtHammer = "Hammer_icon";
	private static string _nBtHammerDes = "Hammer_icon_des";
	private static string _nBtTowFlamers = "Flamers_icon";
	private static string _nBtTowFlamersDes = "Flamers_icon_des";
	private static string _nBtTowRifles = "Rifles_icon";
	private static string _nBtTowRiflesDes = "Rifles_icon_des";
	private static string _nBtUber = "Uber_icon";
	private static string _nBtUberDes = "Uber_icon_des";
	
	private SelectorInfoPanel infoPanel;
	
	
	/// <summary>
	/// Groups a value, the normal and "Des" sprite ids, and the sprite they apply to.
	/// </summary>
	public class ButtonTracker
	{
		public int val;
		public int id_normal;
		public int id_des;
		public tk2dSprite sprite;
	}
	
	/// <summary>
	/// Each tracker is held twice: in insertion order in the list, and keyed by its sprite in the
	/// dictionary.
	/// </summary>
	private List<ButtonTracker> buttonsToTrack = new List<ButtonTracker>();
	private Dictionary<tk2dSprite, ButtonTracker> dictOfBTracks = new Dictionary<tk2dSprite, ButtonTracker>();
	
	/// <summary>
	/// A sprite can be tracked only once; a second Add with the same sprite throws
	/// ArgumentException from the dictionary after the list has already taken the tracker.
	/// </summary>
	private void AddButtonToTrack(ButtonTracker t)
	{
		buttonsToTrack.Add(t);
		dictOfBTracks.Add(t.sprite, t);
	}
	
	/// <summary>
	/// Indexer lookup, so it throws KeyNotFoundException for a sprite never passed to
	/// AddButtonToTrack.
	/// </summary>
	private ButtonTracker GetButtonTracker(tk2dSprite s)
	{
		return dictOfBTracks[s];
	}
	
	/// <summary>
	/// Pop animation state: bScale is true while animating, bScaleUp gives the direction, and
	/// weight runs from 0 to 1 as the multiplier on selectorScale.
	/// </summary>
	private bool bScale = false;
	private bool bScaleUp = true;
	private float weight;
	
	/// <summary>
	/// Whether the info scroll opens when growing finishes; it is false for an empty socket until a
	/// build button is tapped.
	/// </summary>
	bool bShowScroll = false;
	
	Transform _transform;
	
	/// <summary>
	/// True from the first growing frame until shrinking starts; while it is true, Update redraws
	/// the buttons each frame.
	/// </summary>
	bool bVisible = false;
	

	/// <summary>
	/// Runs before Start, so selectorScale is already 0.6 instead of the field's 1 when Start
	/// applies it. The BuildHere hint is searched for only if isBuildHere was set in the inspector.
	/// </summary>
	void Awake()
	{
		if (isBuildHere)
		{
			buildHere = GameObject.Find("BuildHere");
		}
		selector = transform.Find("Selector");
		selectorScale = 0.6f;
	}
	
	

	void Start ()
	{
		_transform = transform;
		
		_sCenter = _bCenter.GetComponentInChildren<tk2dSprite>();
		_sLeft = _bLeft.GetComponentInChildren<tk2dSprite>();
		_sRight = _bRight.GetComponentInChildren<tk2dSprite>();
		_sLCenter = _bLCenter.GetComponentInChildren<tk2dSprite>();
		_sRCenter = _bRCenter.GetComponentInChildren<tk2dSprite>();
		
		// Must follow the sprite lookups above, because every id is resolved through _sCenter.
		SetSpriteIDs();

		selector.transform.localScale = new Vector3(selectorScale, selectorScale, selectorScale);

		infoPanel = SelectorInfoPanel.Instance();
	
	}
	
	/// <summary>
	/// Each id comes from the center sprite's collection but is applied to all five sprites, so all
	/// five need to use that same collection.
	/// </summary>
	private void SetSpriteIDs()
	{
		_idBtUpgrade = _sCenter.GetSpriteIdByName(_nBtUpgrade);
		_idBtUpgradeDes = _sCenter.GetSpriteIdByName(_nBtUpgradeDes);
		_idBtSell = _sCenter.GetSpriteIdByName(_nBtSell);
		
		_idBtScout = _sCenter.GetSpriteIdByName(_nBtTowScout);
		_idBtScoutDes = _sCenter.GetSpriteIdByName(_nBtTowScoutDes);
		
		
		_idBtHammer = _sCenter.GetSpriteIdByName(_nBtHammer);
		_idBtHammerDes = _sCenter.GetSpriteIdByName(_nBtHammerDes);
		
		_idBtMortar = _sCenter.GetSpriteIdByName(_nBtTowMortar);
		_idBtMortarDes = _sCenter.GetSpriteIdByName(_nBtTowMortarDes);
		
		
		_idBtFlamers = _sCenter.GetSpriteIdByName(_nBtTowFlamers);
		_idBtFlamersDes = _sCenter.GetSpriteIdByName(_nBtTowFlamersDes);
		
		
		_idBtRifles = _sCenter.GetSpriteIdByName(_nBtTowRifles);
		_idBtRiflesDes = _sCenter.GetSpriteIdByName(_nBtTowRiflesDes);
		
		_idBtOk = _sCenter.GetSpriteIdByName(_nBtOk);
		
		_idBtUber = _sCenter.GetSpriteIdByName(_nBtUber);
		_idBtUberDes = _sCenter.GetSpriteIdByName(_nBtUberDes);
		
		
	}
	
	/// <summary>
	/// weight changes by 7.5 per second, so a full grow or shrink lasts about 0.13 s; at 60 fps
	/// that is 0.125 per frame, reaching 1 after 8 frames. Growing clamps at 1 and opens the scroll
	/// if bShowScroll is set. Shrinking clamps at 0 and pushes the whole object 1000 units left,
	/// where it stays until SetSocket moves it again.
	/// </summary>
	void Update ()
	{
		if (bScale)
		{
			if (bScaleUp)
			{
				weight += 7.5f * Time.deltaTime;
				bVisible = true;
				if (weight >= 1)
				{
					weight = 1;
					bScale = false;
					if (bShowScroll)
					{
						infoPanel.ShowScroll(GetInfoPanelPos());
					}
				}
			}
			else
			{
				weight -= 7.5f * Time.deltaTime;
				bVisible = false;
				if (weight <=0)
				{
					weight = 0;
					bScale = false;
					_transform.position += Vector3.left * 1000;
				}
			}
			
			// Only the Selector child is scaled; for example, halfway through it is 0.6 × 0.5 =
			// 0.3.
			selector.transform.localScale = new Vector3(selectorScale, selectorScale, selectorScale) * weight;
			
		}
		
		// Redrawing every visible frame keeps the normal, "Des" and OK icons in step with money
		// that changes elsewhere.
		if (bVisible)
		{
			SetSocketView();
		}
	}

	public AudioClip clip_Sell;
    public List<AudioClip> clips_Build;

    // ================== SPESHAL SOUNDS
    public List<AudioClip> clips_BuildMortal;
    /// <summary>
    /// Each list in this block is played by picking Random.Range(0, Count), whose upper bound is
    /// exclusive, so any list that gets played must hold at least one clip or the indexing throws.
    /// </summary>
    public List<AudioClip> clips_SellMortal;
    public List<AudioClip> clips_UpdateMortal;

    public List<AudioClip> clips_BuildScout;
    public List<AudioClip> clips_SellScout;
    public List<AudioClip> clips_UpdateScout;

    public List<AudioClip> clips_BuildFire;
    public List<AudioClip> clips_SellFire;
    public List<AudioClip> clips_UpdateFire;

    public List<AudioClip> clips_BuildHammer;
    public List<AudioClip> clips_SellHammer;
    public List<AudioClip> clips_UpdateHammer;

    public List<AudioClip> clips_BuildRifle;
    public List<AudioClip> clips_SellRifle;
    public List<AudioClip> clips_UpdateRifle;
	// ===================== ====================


	public void SetSocket(TowerSocketController t)
	{
		// Places the menu on the socket, offset 5 units toward negative z, then starts showing it.
		currentSocket = t;
		transform.position = currentSocket.transform.position + Vector3.back * 5;
		
		ShowSelector();
	}
	
	/// <summary>
	/// Shrinks rangeView back to 1 over 0.5 s and disarms any button, so the next opening starts
	/// fresh. Setting mode None and calling SetSocketView is what starts the shrink animation.
	/// </summary>
	public void HideSelector()
	{
        iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(1, 1, 0), "time", 0.5f));
		LevelController.Deselect();
		lastButton = null;
		SoundController.PlayAudioClip(clip_hide);
		infoPanel.HideScroll();
		socketMode = ESocketMode.None;
		SetSocketView();
	}
	
	private void ShowSelector()
	{
		// Starts the grow animation and plays the show clip, then picks the mode from whether the
		// socket holds a tower.
		bool bHere = true;
		// The hint object is destroyed on the first show.
		if (isBuildHere)
		{
			Destroy(buildHere.gameObject);
			isBuildHere = false;
		}
		bScale = true;
		bScaleUp = true;
		SoundController.PlayAudioClip(clip_show);
		// bHere is assigned inside the condition, so the else-if below always holds when it is
		// reached.
		if (!(bHere = currentSocket.IsHereTower() ) )
		{
			 socketMode = ESocketMode.Tower_Build; 
			 bShowScroll = false;
			
		}
		else if(bHere)
		{
			// Loads the existing tower's own stats into the panel, passing false as the last
			// argument where the button previews pass true; the scroll opens only once Update
			// finishes growing.
			socketMode = ESocketMode.Tower_Select;		
			ITower t = currentSocket.GetTower();
			string name = t.towerName;
			string powerName = t.internalData.powerName;
			int cost = t.internalData.cost;
			int dmg = (int)t.internalData.valueDamage;
			int range = (int)t.internalData.valueRange;
			int aspd = (int)t.internalData.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, false);
			bShowScroll = true;

            // For example, range 3 scales the preview to 5.4 × 5.4 over 2 s.
            iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2f));
            Debug.Log(range);
			
		}
		
		SetSocketView();
	}
	
	
	/// <summary>
	/// Drives both SetSocketView's drawing and the hide animation; it changes only in ShowSelector,
	/// HideSelector and the tap handlers.
	/// </summary>
	ESocketMode socketMode = ESocketMode.None;
	
	/// <summary>
	/// Redraws the ring for the current mode. In build mode each tower's level-0 cost is checked
	/// (Scout through ScoutCost, so its discount counts). An armed, affordable button shows OK,
	/// other affordable buttons show their icon, and unaffordable ones show "Des". Handlers stay
	/// bound on "Des" buttons, so a tap still previews the tower, and only the purchase is refused.
	/// </summary>
	private void SetSocketView()
	{
		switch(socketMode)
		{
		case ESocketMode.Tower_Build:
		{
			
			if (MoneyController.CanBuyWith(ScoutCost()))
			{
				if (lastButton == _bLeft)
				{
                    SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildScout_Base), _bLeft, _sLeft, _idBtOk);
                }
                else
                {
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildScout_Base), _bLeft, _sLeft, _idBtScout);
                }
			}
			else
			{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildScout_Base), _bLeft, _sLeft, _idBtScoutDes);
			}
			
			if (MoneyController.CanBuyWith(GameData.GetTowerCost(ETowerType.Hammer_Base, 0)))
			{
				if (lastButton == _bRight)
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildHammer_Base), _bRight, _sRight, _idBtOk);
				}
				else
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildHammer_Base), _bRight, _sRight,  _idBtHammer);
				}
			}
			else
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildHammer_Base), _bRight, _sRight,  _idBtHammerDes);
			}
			
			if (MoneyController.CanBuyWith(GameData.GetTowerCost(ETowerType.Mortar_Base, 0)))
			{
				if (lastButton == _bCenter)
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildMortar_Base), _bCenter, _sCenter, _idBtOk);
				}
				else
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildMortar_Base), _bCenter, _sCenter,  _idBtMortar);
				}
			}
			else
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildMortar_Base), _bCenter, _sCenter,  _idBtMortarDes);
			}
			
			if (MoneyController.CanBuyWith(GameData.GetTowerCost(ETowerType.Machinery_Forge, 0)))
			{
				if (lastButton == _bRCenter)
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildFlamer_Base), _bRCenter, _sRCenter, _idBtOk);
				}
				else
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildFlamer_Base), _bRCenter, _sRCenter,  _idBtFlamers);
				}
			}
			else
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildFlamer_Base), _bRCenter, _sRCenter,  _idBtFlamersDes);
			}
			
			if (MoneyController.CanBuyWith(GameData.GetTowerCost(ETowerType.Rifle_Bunker, 0)))
			{
				if (lastButton == _bLCenter)
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildRifle_Base), _bLCenter, _sLCenter, _idBtOk);
				}
				else
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildRifle_Base), _bLCenter, _sLCenter,  _idBtRifles);
				}
			}
			else
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildRifle_Base), _bLCenter, _sLCenter,  _idBtRiflesDes);
			}

			break;
		}
		case ESocketMode.Tower_Select:
		{

			// Select mode keeps only Left for sell and Right for upgrade or uber.
			HideButton(_bCenter, _sCenter);
			HideButton(_bLCenter, _sLCenter);
			HideButton(_bRCenter, _sRCenter);
			int nCost = 0;
			if (lastButton == _bLeft)
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonSell), _bLeft, _sLeft, _idBtOk);
				 nCost = GameData.GetRawTowerCost(currentSocket.GetTower().towerType, (int)currentSocket.GetTower().currentLevel);
				// The sell preview shows what the sale pays: 75% of the raw cost at the current
				// level, 10% less for scout types with skill 2, truncated toward zero. For example,
				// a raw cost of 150 shows 112.
				nCost = (int)SellRefund(nCost);
				infoPanel.SetMoneyPanelValue(nCost);
			}
			else
			{
				// With sell not armed, the panel shows the next level's price, which the upgrade
				// and uber branches below may overwrite.
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonSell), _bLeft, _sLeft, _idBtSell);
				nCost = GameData.GetTowerCost(currentSocket.GetTower().towerType, ((int)currentSocket.GetTower().currentLevel +1));
				infoPanel.SetMoneyPanelValue(nCost);
			}
			
			// Below Master, the right button upgrades the same type at currentLevel + 1. At
			// Master, only the five base types map to an uber type, and any other type loses the
			// right button.
			if (currentSocket.GetTower().currentLevel != ITower.ETowerLevel.Master)
			{
				nCost = GameData.GetTowerCost(currentSocket.GetTower().towerType, ((int)currentSocket.GetTower().currentLevel +1));
				if (MoneyController.CanBuyWith(nCost))
				{
					if (lastButton == _bRight)
					{
						infoPanel.SetMoneyPanelValue(nCost);
						SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUpgrade), _bRight, _sRight, _idBtOk);
					}
					else
					{
						SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUpgrade), _bRight, _sRight, _idBtUpgrade);
					}
				}
				else
				{
					SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUpgrade), _bRight, _sRight, _idBtUpgradeDes);
				}
			}
			else
			{
				ETowerType tType = currentSocket.GetTower().towerType;
				if (tType == ETowerType.Hammer_Base || tType == ETowerType.Machinery_Forge || tType == ETowerType.Rifle_Bunker || tType == ETowerType.Scout_Axe || tType == ETowerType.Mortar_Base)
				{
					// Hammer_Base is only a starting value; the enclosing if admits just the five
					// types the switch covers.
					ETowerType newTowerTypeToBuild = ETowerType.Hammer_Base;
					switch(currentSocket.GetTower().towerType)
					{
					case ETowerType.Hammer_Base:
						newTowerTypeToBuild = ETowerType.Hammer_Big;
						break;
					case ETowerType.Machinery_Forge:
						newTowerTypeToBuild = ETowerType.Machinery_Flamer;
						break;
					case ETowerType.Mortar_Base:
						newTowerTypeToBuild = ETowerType.Mortar_Reapeter;
						break;
					case ETowerType.Rifle_Bunker:
						newTowerTypeToBuild = ETowerType.Rifle_Sniper;
						break;
					case ETowerType.Scout_Axe:
						newTowerTypeToBuild = ETowerType.Scout_Streamer;
						break;
					}
				
					nCost = GameData.GetTowerCost(newTowerTypeToBuild, 0);
					// While sell is armed its refund stays in the panel; otherwise the uber price
					// replaces the earlier text.
					if (lastButton != _bLeft)
					{
						infoPanel.SetMoneyPanelValue(nCost);
					}
					if (MoneyController.CanBuyWith(nCost))
					{
						if (lastButton == _bRight)
						{
							infoPanel.SetMoneyPanelValue(nCost);
							SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUber), _bRight, _sRight, _idBtOk);
						}
						else
						{
							SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUber), _bRight, _sRight, _idBtUber);
						}
					}
					else
					{
						SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUber), _bRight, _sRight, _idBtUberDes);
					}
	
					
				}
				else
				{
					HideButton(_bRight, _sRight);
				}
			}
			break;
		}
			// None is the hide request: it flips the animation to shrink, and Update clears
			// bVisible on its next frame, so this branch is not re-entered every frame.
			case ESocketMode.None:
				bScale = true;
				bScaleUp = false;
				break;
		}
	}
	
	//========= SCOUT
	
	private int ScoutCost()
	{
		int nCost = GameData.GetTowerCost(ETowerType.Scout_Axe, 0);
		if (GameData.GetSkillByID(2).bUnlocked)	
		{
			// Skill 2 gives a 10% discount on the Scout, truncated toward zero. For example, 125
			// becomes 112. The scout button's icon and its build charge both use it.
			nCost = (int)(nCost * 0.9f);
		}
		return nCost;
	}
	
	/// <summary>
	/// Scout button handler and the pattern all five build handlers share. A tap on a different
	/// button from the armed one disarms it, and SetSocketView redraws with that selection cleared.
	/// With nothing armed, the tap arms this button, shows OK if affordable, fills the panel with
	/// level-0 stats and previews the range. A tap on the already-armed button buys if affordable;
	/// otherwise nothing happens and the button stays armed.
	/// </summary>
	private void OnButtonBuildScout_Base(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Build;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		
		int nCost = ScoutCost();
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				Debug.Log("Mozesz kupic");
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildScout_Base), _bLeft, _sLeft, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(ETowerType.Scout_Axe, 0);
			string name = GameData.GetTowerFullData(ETowerType.Scout_Axe).name;
			string powerName = t.powerName;
			// The panel gets the discounted ScoutCost, the same amount charged on confirm, whereas
			// the other build handlers show the table value t.cost.
			int cost = nCost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			Debug.Log("INFO PANEL " + cost );
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
            Debug.Log(range);
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				// Money is taken before BuildTower runs; lastButton is already cleared, so
				// HideSelector closes with no armed button.
				MoneyController.MoneySpend(nCost);
					SoundController.PlayAudioClip(clips_BuildScout[UnityEngine.Random.Range(0, clips_BuildScout.Count)]);
				currentSocket.BuildTower("Towerz/Tower_Scout");
				HideSelector();
				print("HIDE");
			}
		}
	}

	/// <summary>
	/// Same two-tap flow for Machinery_Forge on the RCenter button, with no discount.
	/// </summary>
	private void OnButtonBuildFlamer_Base(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Build;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		int nCost = GameData.GetTowerCost(ETowerType.Machinery_Forge, 0);
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildFlamer_Base), _bRCenter, _sRCenter, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(ETowerType.Machinery_Forge, 0);
			string name = GameData.GetTowerFullData(ETowerType.Machinery_Forge).name;
			string powerName = t.powerName;
			int cost = t.cost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			Debug.Log("Flamer Base");
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
                    Debug.Log("BBBBBBBBB");
				lastButton = null;
				MoneyController.MoneySpend(nCost);
					SoundController.PlayAudioClip(clips_BuildFire[UnityEngine.Random.Range(0, clips_BuildFire.Count)]);
				currentSocket.BuildTower("Towerz/Tower_Forge");
				HideSelector();
			}
		}
	}
	
	/// <summary>
	/// Same two-tap flow for Rifle_Bunker on the LCenter button.
	/// </summary>
	private void OnButtonBuildRifle_Base(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Build;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		
		int nCost = GameData.GetTowerCost(ETowerType.Rifle_Bunker, 0);
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildRifle_Base), _bLCenter, _sLCenter, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(ETowerType.Rifle_Bunker, 0);
			string name = GameData.GetTowerFullData(ETowerType.Rifle_Bunker).name;
			string powerName = t.powerName;
			int cost = t.cost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			Debug.Log("Rifle Base");
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				MoneyController.MoneySpend(nCost);
					SoundController.PlayAudioClip(clips_BuildRifle[UnityEngine.Random.Range(0, clips_BuildRifle.Count)]);
				currentSocket.BuildTower("Towerz/Tower_Bunker");
				HideSelector();
			}
		}
	}
	
	/// <summary>
	/// Same two-tap flow for Hammer_Base on the Right button.
	/// </summary>
	private void OnButtonBuildHammer_Base(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Build;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		
		int nCost = GameData.GetTowerCost(ETowerType.Hammer_Base, 0);
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildHammer_Base), _bRight, _sRight, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(ETowerType.Hammer_Base, 0);
			string name = GameData.GetTowerFullData(ETowerType.Hammer_Base).name;
			string powerName = t.powerName;
			int cost = t.cost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				MoneyController.MoneySpend(nCost);
					SoundController.PlayAudioClip(clips_BuildHammer[UnityEngine.Random.Range(0, clips_BuildHammer.Count)]);
				currentSocket.BuildTower("Towerz/Tower_Hammer");
				HideSelector();
			}
		}
	}
	
	/// <summary>
	/// Same two-tap flow for Mortar_Base on the Center button.
	/// </summary>
	private void OnButtonBuildMortar_Base(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Build;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		
		int nCost = GameData.GetTowerCost(ETowerType.Mortar_Base, 0);
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonBuildMortar_Base), _bCenter, _sCenter, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(ETowerType.Mortar_Base, 0);
			string name = GameData.GetTowerFullData(ETowerType.Mortar_Base).name;
			string powerName = t.powerName;
			int cost = t.cost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				MoneyController.MoneySpend(nCost);
                    SoundController.PlayAudioClip(clips_BuildMortal[UnityEngine.Random.Range(0, clips_BuildMortal.Count)]);
				currentSocket.BuildTower("Towerz/Tower_Mortar");
				HideSelector();
			}
		}
	}
	
	/// <summary>
	/// Refund for the current socket's tower: 75% of nCost, then another 10% off when the tower is
	/// Scout_Axe or Scout_Streamer and skill 2 is unlocked (the two ifs nest, so both must hold).
	/// For example, 200 gives 150, or 135 for a scout with the skill. The result stays an unrounded
	/// float, and callers truncate it with an int cast.
	/// </summary>
	private float SellRefund(int nCost)
	{
		//75 procent
		float nCostToSend = 0.75f * nCost;
		if (currentSocket.GetTower().towerType == ETowerType.Scout_Streamer || currentSocket.GetTower().towerType ==ETowerType.Scout_Axe)
		if (GameData.GetSkillByID(2).bUnlocked)	
		{
			nCostToSend = nCostToSend * 0.9f;
		}
		return nCostToSend;
	}
	
	/// <summary>
	/// The first tap arms sell and writes the raw cost to the panel, but while the menu is visible,
	/// Update's next SetSocketView replaces it with the refund. The confirming tap needs no funds:
	/// it pays the truncated refund, plays a clip for the tower's family, then sells the tower and
	/// hides the menu.
	/// </summary>
	private void OnButtonSell(TouchZone z)
	{
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Select;
		SetSocketView();
		// The tower's raw cost at its current level is the base that SellRefund scales.
		int nCost = GameData.GetRawTowerCost(currentSocket.GetTower().towerType, (int)currentSocket.GetTower().currentLevel);
		float nCostToSend = SellRefund(nCost);
		
		SoundController.PlayAudioClip(clip_click);
		
		if (lastButton == null)
		{
			lastButton = z;
			infoPanel.SetMoneyPanelValue(nCost);
			SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonSell), _bLeft, _sLeft, _idBtOk);
		}
		else
		{
			lastButton = null;
			MoneyController.MoneyEarn((int)nCostToSend);
			// The clip is chosen from the tower type read before SellTower runs; a type outside
			// these five pairs plays no sell clip.
			if (currentSocket.GetTower().towerType == ETowerType.Mortar_Base || currentSocket.GetTower().towerType == ETowerType.Mortar_Reapeter)
			{
				SoundController.PlayAudioClip(clips_SellMortal[UnityEngine.Random.Range(0, clips_SellMortal.Count)]);
			}

			if (currentSocket.GetTower().towerType == ETowerType.Hammer_Base || currentSocket.GetTower().towerType == ETowerType.Hammer_Big)
			{
				SoundController.PlayAudioClip(clips_SellHammer[UnityEngine.Random.Range(0, clips_SellHammer.Count)]);
			}

			if (currentSocket.GetTower().towerType == ETowerType.Machinery_Flamer || currentSocket.GetTower().towerType == ETowerType.Machinery_Forge)
			{
				SoundController.PlayAudioClip(clips_SellFire[UnityEngine.Random.Range(0, clips_SellFire.Count)]);
			}

			if (currentSocket.GetTower().towerType == ETowerType.Rifle_Bunker || currentSocket.GetTower().towerType == ETowerType.Rifle_Sniper)
			{
				SoundController.PlayAudioClip(clips_SellRifle[UnityEngine.Random.Range(0, clips_SellRifle.Count)]);
			}


			if (currentSocket.GetTower().towerType == ETowerType.Scout_Axe || currentSocket.GetTower().towerType == ETowerType.Scout_Streamer)
			{
				SoundController.PlayAudioClip(clips_SellScout[UnityEngine.Random.Range(0, clips_SellScout.Count)]);
			}
			else
			{
				Debug.Log("Inny dziwiek");
			}


			currentSocket.SellTower();
			HideSelector();
		}
	}
	
	//======== ÜBERRRRR

	private void OnButtonUber(TouchZone z)
	{

		// Right-button handler for Master-level towers. It maps the base type to its uber path and
		// type and prices the change at the uber type's level-0 cost. SetSocketView binds it only
		// for the five mapped base types, so the empty path and Hammer_Big default are not reached
		// through the ring.
		Debug.Log("Uber");
		ETowerType tType = currentSocket.GetTower().towerType;
		ETowerType newTType = ETowerType.Hammer_Big;
		string newTowerPath = string.Empty;
		switch(tType)
		{
		case ETowerType.Hammer_Base:
			newTowerPath = "Towerz/Tower_HammerBig";
			 newTType = ETowerType.Hammer_Big;
			break;
		case ETowerType.Machinery_Forge:
			newTowerPath = "Towerz/Tower_Flamer";
			newTType = ETowerType.Machinery_Flamer;
			break;
		case ETowerType.Mortar_Base:
			newTowerPath = "Towerz/Tower_RepeaterMortar";
			newTType = ETowerType.Mortar_Reapeter;
			break;
		case ETowerType.Rifle_Bunker:
			newTowerPath = "Towerz/Tower_Sniper";
			newTType = ETowerType.Rifle_Sniper;
			break;
		case ETowerType.Scout_Axe:
			newTowerPath = "Towerz/Tower_Streamer";
			newTType = ETowerType.Scout_Streamer;
			break;
		}
		
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		
		socketMode = ESocketMode.Tower_Select;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		int nCost = GameData.GetTowerCost(newTType, 0);
		if (newTType == ETowerType.Scout_Streamer)
			if (GameData.GetSkillByID(2).bUnlocked)	
		{
			nCost = (int)(nCost * 1f);
		}
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUber), _bRight, _sRight, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(newTType, 0);
			string name = GameData.GetTowerFullData(newTType).name;
			string powerName = t.powerName;
			int cost = nCost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			Debug.Log("INFO PaNeL " + cost);
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			Debug.Log(name);
            Debug.Log("uber " + range);
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				MoneyController.MoneySpend(nCost);
				// The old tower is removed with SellTower and the uber tower built in its place;
				// this method makes no MoneyEarn call, so the full uber price is charged.
				currentSocket.SellTower();
				currentSocket.BuildTower(newTowerPath);

				// These checks read the socket's tower after BuildTower, so the clip follows the
				// type the socket reports once the uber tower is built.
				if (currentSocket.GetTower().towerType == ETowerType.Mortar_Base || currentSocket.GetTower().towerType == ETowerType.Mortar_Reapeter)
				{
					SoundController.PlayAudioClip(clips_UpdateMortal[UnityEngine.Random.Range(0, clips_UpdateMortal.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Hammer_Base || currentSocket.GetTower().towerType == ETowerType.Hammer_Big)
				{
					SoundController.PlayAudioClip(clips_UpdateHammer[UnityEngine.Random.Range(0, clips_UpdateHammer.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Machinery_Flamer || currentSocket.GetTower().towerType == ETowerType.Machinery_Forge)
				{
                        Debug.Log("FIREEEEE");
					SoundController.PlayAudioClip(clips_UpdateFire[UnityEngine.Random.Range(0, clips_UpdateFire.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Rifle_Bunker || currentSocket.GetTower().towerType == ETowerType.Rifle_Sniper)
				{
					SoundController.PlayAudioClip(clips_UpdateRifle[UnityEngine.Random.Range(0, clips_UpdateRifle.Count)]);
				}


				if (currentSocket.GetTower().towerType == ETowerType.Scout_Axe || currentSocket.GetTower().towerType == ETowerType.Scout_Streamer)
				{
					SoundController.PlayAudioClip(clips_UpdateScout[UnityEngine.Random.Range(0, clips_UpdateScout.Count)]);
				}
				else
				{
					Debug.Log("Nie ma nic");
				}
				HideSelector();
			}
		}
	}
	
	//======= UPGRADE
	private void OnButtonUpgrade(TouchZone z)
	{
		// Same-type upgrade using the same two-tap flow; price and preview stats come from the
		// level after currentLevel. On confirm it charges, plays a family clip, then calls
		// UpgradeTower and hides the menu.
		if (lastButton != null && lastButton != z)
		{
			lastButton = null;
		}
		socketMode = ESocketMode.Tower_Select;
		SetSocketView();
		SoundController.PlayAudioClip(clip_click);
		// currentLevel + 1 is the next ETowerLevel value, cast to the int level index GameData
		// expects; for example, a level-0 tower is priced at index 1.
		int nCost = GameData.GetTowerCost(currentSocket.GetTower().towerType, (int)(currentSocket.GetTower().currentLevel +1));
		if (currentSocket.GetTower().towerType == ETowerType.Scout_Streamer || currentSocket.GetTower().towerType == ETowerType.Scout_Axe)
		if (GameData.GetSkillByID(2).bUnlocked)	
		{
			nCost = (int)(nCost * 1f);
		}
		if (lastButton == null)
		{
			lastButton = z;
			if (MoneyController.CanBuyWith(nCost))
			{
				SetButton(null, new TouchZone.OnTouchEventDelegate(OnButtonUpgrade), _bRight, _sRight, _idBtOk);
			}
			CTowerData t = GameData.GetTowerData(currentSocket.GetTower().towerType, ((int)currentSocket.GetTower().currentLevel +1));
			string name = GameData.GetTowerFullData(currentSocket.GetTower().towerType).name;
			string powerName = t.powerName;
			int cost = nCost;
			int dmg = (int)t.valueDamage;
			int range = (int)t.valueRange;
			int aspd = (int)t.valueAttSpeed;
			infoPanel.SetValues(name, dmg, range, aspd, powerName, cost, true);
			bShowScroll = true;
			infoPanel.ShowScroll(GetInfoPanelPos());
			iTween.ScaleTo(rangeView, iTween.Hash("scale", new Vector3(range * 1.8f, range * 1.8f, 0), "time", 2));
		}
		else
		{
			if (MoneyController.CanBuyWith(nCost))
			{
				lastButton = null;
				MoneyController.MoneySpend(nCost);
				if (currentSocket.GetTower().towerType == ETowerType.Mortar_Base || currentSocket.GetTower().towerType == ETowerType.Mortar_Reapeter)
				{
					SoundController.PlayAudioClip(clips_UpdateMortal[UnityEngine.Random.Range(0, clips_UpdateMortal.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Hammer_Base || currentSocket.GetTower().towerType == ETowerType.Hammer_Big)
				{
					SoundController.PlayAudioClip(clips_UpdateHammer[UnityEngine.Random.Range(0, clips_UpdateHammer.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Machinery_Flamer || currentSocket.GetTower().towerType == ETowerType.Machinery_Forge)
				{
					SoundController.PlayAudioClip(clips_UpdateFire[UnityEngine.Random.Range(0, clips_UpdateFire.Count)]);
				}

				if (currentSocket.GetTower().towerType == ETowerType.Rifle_Bunker || currentSocket.GetTower().towerType == ETowerType.Rifle_Sniper)
				{
					SoundController.PlayAudioClip(clips_UpdateRifle[UnityEngine.Random.Range(0, clips_UpdateRifle.Count)]);
				}


				if (currentSocket.GetTower().towerType == ETowerType.Scout_Axe || currentSocket.GetTower().towerType == ETowerType.Scout_Streamer)
				{
					SoundController.PlayAudioClip(clips_UpdateScout[UnityEngine.Random.Range(0, clips_UpdateScout.Count)]);
				}
				else
				{
					Debug.Log("Inny dziwiek");
				}
				currentSocket.UpgradeTower();
				HideSelector();
			}
		}
	}
	
	/// <summary>
	/// Shows the sprite, replaces both touch handlers by assignment (any earlier handler is
	/// dropped) and sets the icon. Every caller passes null for touch begin, so actions fire on
	/// touch end.
	/// </summary>
	private void SetButton(TouchZone.OnTouchEventDelegate evtBegin, TouchZone.OnTouchEventDelegate evtEnd, TouchZone z, tk2dSprite sprite, int id)
	{
		sprite.renderer.enabled = true;
		z.onTouchBegin = evtBegin;
		z.onTouchEnd = evtEnd;
		
		
		sprite.spriteId = id;
	}
	
	/// <summary>
	/// The armed button waiting for its confirming tap, or null when none; it is compared by
	/// reference with the five zones and cleared on hide and after each completed action.
	/// </summary>
	private TouchZone lastButton;
	
	/// <summary>
	/// Unbinds both handlers before hiding the sprite, so a hidden button triggers nothing from
	/// this class.
	/// </summary>
	private void HideButton(TouchZone z, tk2dSprite sprite)
	{
		z.onTouchEnd = null;
		z.onTouchBegin = null;
	
		sprite.renderer.enabled = false;
	}
	
	/// <summary>
	/// Positions the info scroll relative to the menu. Below world y 4.5 it goes 2.6 up; otherwise
	/// it goes 5.5 down (4.5 plus offsetYNormal's 1). It always moves 2 units toward negative z.
	/// For example, y 3 gives 5.6 and y 6 gives 0.5.
	/// </summary>
	private Vector3 GetInfoPanelPos()
	{
		
		Vector3 pos = this.transform.position;
		
		Vector3 offsetYNormal= new Vector3(0,1,0);
		if (pos.y < 4.5)
		{
			pos = pos + Vector3.up * 2.6f;
		}
		else
		{
			pos = pos + Vector3.down * 4.5f - offsetYNormal;
		}
		
		
		pos = pos + Vector3.back * 2;
		
		return pos;
		
	}
	/// <summary>
	/// Hint object found by name in Awake when isBuildHere is set; the first ShowSelector destroys
	/// it and clears the flag, so this happens only once.
	/// </summary>
	private GameObject buildHere;
	public bool isBuildHere = false;
	
	ETowerType socketTower;
	
	
	/// <summary>
	/// None means hidden or shrinking, Tower_Select means the socket holds a tower (sell and
	/// upgrade), and Tower_Build means an empty socket (five build buttons).
	/// </summary>
	private enum ESocketMode
	{
		None,
		Tower_Select,
		Tower_Build
	}
	
	/// <summary>
	/// Child named Selector, found in Awake; only it is scaled by the pop animation, while moves
	/// apply to this object.
	/// </summary>
	Transform selector;
	
	/// <summary>
	/// Full-size scale reached when weight is 1; Awake replaces the initial 1 with 0.6.
	/// </summary>
	private float selectorScale = 1;
	
}
