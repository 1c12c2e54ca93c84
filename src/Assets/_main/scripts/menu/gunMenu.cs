/*
 * Runs the gun selection board. Clicks arrive as integer commands through ExecuteButtonCommand: a
 * gun index fills the card texts and, if that slot can zoom, starts ShowGuncard, which flies the
 * board sprite to the card position and enables the 3D preview; 711 asks to choose the previewed
 * gun, 777 triggers the preview animation, and 404 closes the card. for_gun_id, guncard_is_out,
 * preview_3D_is_clickable and hiding carry the card's state between calls and block input while
 * animations run. Choosing a gun goes through ShowWinnerGun, which writes the save file and marks
 * the gun with the flag and the locker sprite.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class gunMenu : MonoBehaviour
{
	public gundatInfo GI;

	public menuMaster MM;

	public gun_notificator gunNotify;

	public GameObject flagMark;

	public gpos[] gunPositions;

	public Transform panelPosition;

	public GameObject panel;

	public Animator panelAnimation;

	public Transform CARD_gun_position;

	public GameObject GUN_models_bin;

	public float CARD_speed;

	public bool guncard_is_out;

	/// <summary>
	/// Index of the gun whose card is shown; commands 711 and 404 act on this slot, not on their
	/// own command value.
	/// </summary>
	public int for_gun_id;

	public float cardFinSize;

	public TextMesh[] dataRef;

	public GameObject NAVbuttons;

	public GameObject ROOM_lights;

	public GameObject GUN_lights;

	public gunPreviewControl GPC;

	public TextMesh pricetag;

	public SpriteRenderer icon_buy;

	public SpriteRenderer icon_pick;

	/// <summary>
	/// True only from the end of ShowGuncard until HideGuncard starts; commands 711, 777 and 404 do
	/// nothing while it is false.
	/// </summary>
	public bool preview_3D_is_clickable;

	public SpriteRenderer gun_on_locker;

	public LED_gunLevels led_levels;

	public camMenuMessenger cam_menu;

	/// <summary>
	/// Set when a close starts and cleared at the end of HideGuncard, so a second 404 during the
	/// close is ignored.
	/// </summary>
	public bool hiding;

	private Vector3 cache_pos;

	/// <summary>
	/// Sprite scale before the fly-in; HideGuncard scales back to it, so ShowGuncard must have run
	/// for the same gun first.
	/// </summary>
	private Vector3 cache_siz;

	/// <summary>
	/// Set once a first gun has been picked, at random or by the player; after that
	/// ChooseRandomFirstGun only replays the tutorial trigger.
	/// </summary>
	public bool random_gun_generated;

	public bool first_instruction_shown;

	public bool debug;

	public gunMenu()
	{
		this.CARD_speed = 2f;
		this.cardFinSize = 0.5f;
		this.debug = true;
	}

	/// <summary>
	/// Copying each available sprite's position into its board slot gives HideGuncard the spot the
	/// card must return to.
	/// </summary>
	public virtual void Start()
	{
		this.GPC.question_visible = false;
		this.panel.SetActive(false);
		this.guncard_is_out = false;
		this.CheckGUNLights();
		this.SetGUNpositions();
	}

	public virtual void CheckGUNLights()
	{
		if (this.GUN_lights.activeSelf)
		{
			this.GUN_lights.SetActive(false);
		}
	}

	public virtual void SetGUNpositions()
	{
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			if (this.gunPositions[i].available)
			{
				this.gunPositions[i].position_onBoard.position = this.gunPositions[i].gun_sprite.transform.position;
			}
		}
	}

	public virtual void ExecuteButtonCommand(int command)
	{
		Debug.Log("EXECUTIN' button command: " + command);
		// Gun-index commands fill the card texts before the switch unless a card is already out;
		// dataRef slots 0, 2, 3 and 4 take model, length, weight and name.
		if (command != 404 && command != 711 && command != 777 && !this.guncard_is_out)
		{
			this.dataRef[0].text = this.GI.GUNS[command].model;
			this.dataRef[3].text = "weight: " + this.GI.GUNS[command].weight + " kg";
			this.dataRef[2].text = "length: " + this.GI.GUNS[command].length + " cm";
			this.dataRef[4].text = this.GI.GUNS[command].name;
			if (this.gunPositions[command].can_zoom)
			{
				this.NAVbuttons.SetActive(false);
			}
		}
		switch (command)
		{
		case 711:
		{
			string txt = null;
			if (!this.preview_3D_is_clickable)
			{
				break;
			}
			// The gun counts as choosable when its level is at most the player's level or
			// HAS_RIFLES is 1; a refused gun's tag is orange for exactly one level above the
			// player and red beyond. For player level 2, gun level 2 gives green, 3 orange and 4
			// red.
			int gun_level = this.gunPositions[this.for_gun_id].level;
			int player_level = this.MM.persist.savefile.PLAYER_LEVEL;
			if (gun_level <= player_level)
			{
				this.Dbg("gun level:[" + gun_level + "] is available for player level:[" + player_level + "]");
				txt = string.Empty + this.dataRef[4].text + ", " + this.dataRef[0].text + "\nlevel: <color=green>" + this.pricetag.text + "</color>";
				this.MM.gameObject.SendMessage("AbleBuyGunQUESTION", txt);
			}
			else if (this.MM.persist.savefile.HAS_RIFLES == 1)
			{
				this.Dbg("gun level:[" + gun_level + "] is available for player level:[" + player_level + "] BECAUSE player has purchased all rifles");
				txt = string.Empty + this.dataRef[4].text + ", " + this.dataRef[0].text + "\nlevel: <color=green>" + this.pricetag.text + "</color>";
				this.MM.gameObject.SendMessage("AbleBuyGunQUESTION", txt);
			}
			else
			{
				this.Dbg("gun level:[" + gun_level + "] is <b>NOT</b>available for player level:[" + player_level + "]");
				if (gun_level == player_level + 1)
				{
					txt = string.Empty + this.dataRef[4].text + ", " + this.dataRef[0].text + "\nlevel: <color=orange>" + this.pricetag.text + "</color>";
				}
				else
				{
					txt = string.Empty + this.dataRef[4].text + ", " + this.dataRef[0].text + "\nlevel: <color=red>" + this.pricetag.text + "</color>";
				}
				this.MM.gameObject.SendMessage("UnnableBuyGunQUESTION", txt);
			}
			break;
		}
		case 777:
			if (this.preview_3D_is_clickable)
			{
				Debug.Log("3D preview of a gun is on");
				this.panelAnimation.SetTrigger("preview");
			}
			break;
		case 404:
			// Closing restores the preview model, plays the hide animation and brings back the
			// pellet indicator.
			if (this.preview_3D_is_clickable && !this.hiding)
			{
				this.StartCoroutine(this.GPC.ReturnGunToInitialPosition(this.for_gun_id));
				this.panelAnimation.SetTrigger("hide");
				this.hiding = true;
				this.StartCoroutine(this.MM.pellet_indikator.SetVisible());
				this.MM.CheckTutorial_shootPractice();
			}
			break;
		default:
			// Any other value is used as an index into gunPositions and GI.GUNS, so it must be
			// valid for both.
			if (!this.guncard_is_out && this.gunPositions[command].can_zoom)
			{
				this.NAVbuttons.SetActive(false);
				this.StartCoroutine(this.ShowGuncard(command));
				this.Dbg("showing gun card nr." + command);
				this.StartCoroutine(this.MM.pellet_indikator.SetHidden());
			}
			break;
		}
	}

	public virtual IEnumerator ShowGuncard(int gun)
	{
		if (this.gunPositions[gun].can_zoom)
		{
			yield return this.StartCoroutine(this.cam_menu.HIDE_CircleTouches_gunmenu());
			this.for_gun_id = gun;
			float t = 0f;
			Vector3 from_pos = this.gunPositions[gun].position_onBoard.position;
			Vector3 to_pos = this.CARD_gun_position.position;
			Vector3 to_scale = this.CARD_gun_position.localScale;
			// Layer 9 is set while the card is out and reset to 0 in HideGuncard.
			this.cache_pos = this.gunPositions[gun].gun_sprite.transform.position;
			this.cache_siz = this.gunPositions[gun].gun_sprite.transform.localScale;
			this.gunPositions[gun].gun_sprite.gameObject.layer = 9;
			this.gunNotify.HideTexts();
			this.panel.SetActive(true);
			Debug.Log("setting gun price for shown card");
			this.MM.SwitchTutorialOFF();
			this.SetGunPanelPrice(gun);
			this.panelAnimation.SetTrigger("show");
			yield return this.StartCoroutine(this.GPC.RemoveSpriteAlpha(gun));
			// t grows by CARD_speed per second, so with the default 2 the move takes about half a
			// second; a final t slightly above 1 is clamped by Vector3.Lerp.
			while (t < 1f)
			{
				t += this.CARD_speed * Time.deltaTime;
				this.gunPositions[gun].gun_sprite.transform.position = Vector3.Lerp(from_pos, to_pos, t);
				this.gunPositions[gun].gun_sprite.transform.localScale = Vector3.Lerp(this.cache_siz, to_scale, t);
				yield return null;
			}
			// The card counts as out only after the move, and the preview accepts clicks only
			// after Activate3D completes.
			this.guncard_is_out = true;
			this.for_gun_id = gun;
			yield return this.StartCoroutine(this.GPC.Activate3D());
			this.preview_3D_is_clickable = true;
		}
	}

	public virtual void SetGunPanelPrice(int id)
	{
		bool gun_is_purchased = this.MM.persist.savefile.PURCHASED_GUNS[id];
		int choosen_gun = this.MM.persist.savefile.CHOOSEN_GUN;
		// The chosen gun shows "choosen" and another purchased gun "purchased"; otherwise the tag
		// shows the translated name of level (level - 1), cyan at or below the player's level,
		// yellow for exactly one above, red beyond.
		if (choosen_gun == id)
		{
			this.pricetag.text = "<color=green>choosen</color>";
		}
		else if (gun_is_purchased)
		{
			this.pricetag.text = "<color=yellow>purchased</color>";
		}
		else
		{
			string prize = SWC_LangSet.instance.GetPlayerLevelTranslate(this.gunPositions[id].level - 1);
			int gun_level = this.gunPositions[id].level;
			int player_level = this.MM.persist.savefile.PLAYER_LEVEL;
			string coloor = null;
			if (gun_level <= player_level)
			{
				this.Dbg("gun level:[" + gun_level + "] is available for player level:[" + player_level + "]");
				if (id == this.MM.persist.savefile.CHOOSEN_GUN)
				{
					coloor = "green";
				}
				else
				{
					coloor = "cyan";
				}
			}
			else if (gun_level == player_level + 1)
			{
				coloor = "yellow";
				this.Dbg("gun level:[" + gun_level + "] is <b>NOT</b>available for player level:[" + player_level + "] .. but is NEXT player level available");
			}
			else
			{
				coloor = "red";
				this.Dbg("gun level:[" + gun_level + "] is <b>NOT</b>available for player level:[" + player_level + "]");
			}
			this.pricetag.text = "<color=" + coloor + ">" + prize + "</color>";
		}
	}

	public virtual IEnumerator HideGuncard(int gun)
	{
		// Preview clicks are blocked at once; the sprite's alpha is restored in parallel and the
		// move starts after 0.33 s.
		this.preview_3D_is_clickable = false;
		float t = 0f;
		Vector3 from_pos = this.CARD_gun_position.position;
		Vector3 to_pos = this.gunPositions[gun].position_onBoard.position;
		this.StartCoroutine(this.GPC.AddSpriteAlpha(gun));
		yield return new WaitForSeconds(0.33f);
		while (t < 1f)
		{
			t += this.CARD_speed * Time.deltaTime;
			this.gunPositions[gun].gun_sprite.transform.position = Vector3.Lerp(from_pos, to_pos, t);
			this.gunPositions[gun].gun_sprite.transform.localScale = Vector3.Lerp(this.CARD_gun_position.localScale, this.cache_siz, t);
			yield return null;
		}
		// After the move the 3D model is placed on the board slot, the card state is cleared, and
		// navigation and the touch circles return.
		this.gunPositions[gun].gun_model.transform.position = this.gunPositions[gun].position_onBoard.position;
		this.gunNotify.ShowTexts();
		this.for_gun_id = gun;
		this.gunPositions[gun].gun_sprite.gameObject.layer = 0;
		this.panel.SetActive(false);
		this.guncard_is_out = false;
		this.NAVbuttons.SetActive(true);
		this.hiding = false;
		this.StartCoroutine(this.cam_menu.SHOW_CircleTouches_gunmenu());
	}

	public virtual void SetGunsZoomForLevel(int lvl)
	{
		// Level 0 is treated as level 1; slots at or below the level become zoomable, and none are
		// switched off here, so earlier true values stay.
		if (lvl == 0)
		{
			this.Dbg("availability level is set to: " + lvl + " .. setting first 3 guns free");
			lvl = 1;
		}
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			if (this.gunPositions[i].level <= lvl)
			{
				this.gunPositions[i].can_zoom = true;
			}
		}
	}

	/// <summary>
	/// Every slot becomes zoomable with price "NONE" and only level 1 or lower is available; the
	/// saved CHOOSEN_GUN must be a valid slot index.
	/// </summary>
	public virtual void SortInitialGuns()
	{
		this.Dbg("from: gun_notificator !! sorting of guns on panel has started");
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			this.gunPositions[i].can_zoom = true;
			this.gunPositions[i].price = "NONE";
			if (this.gunPositions[i].level > 1)
			{
				this.gunPositions[i].available = false;
			}
			else
			{
				this.gunPositions[i].available = true;
			}
		}
		this.gunPositions[this.gunNotify.persist.savefile.CHOOSEN_GUN].purchased = true;
	}

	public virtual void SortInitialGuns_OnLevelLoad()
	{
		this.Dbg("initial sorting of guns on panel has started");
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			this.gunPositions[i].can_zoom = true;
			this.gunPositions[i].price = SWC_LangSet.instance.GetPlayerLevelTranslate(this.gunPositions[i].level - 1);
			// Owning either rifle pack makes every slot available; otherwise slots above
			// PLAYER_LEVEL are not.
			if (this.MM.persist.savefile.HAS_RIFLES != 0 || this.MM.persist.savefile.HAS_PELLETS_RIFLES != 0)
			{
				this.gunPositions[i].available = true;
			}
			else if (this.gunPositions[i].level > this.gunNotify.persist.savefile.PLAYER_LEVEL)
			{
				this.gunPositions[i].available = false;
			}
			else
			{
				this.gunPositions[i].available = true;
			}
		}
		if (this.MM.persist.savefile.HAS_CHOOSEN_GUN != 0)
		{
			int choo = this.gunNotify.persist.savefile.CHOOSEN_GUN;
			this.gunPositions[choo].price = "purchased";
			this.gunPositions[choo].purchased = true;
			this.flagMark.transform.position = this.gunPositions[choo].flag_position.position;
			this.flagMark.SetActive(true);
			SpriteRenderer gunsprite = (SpriteRenderer)this.gunPositions[choo].gun_sprite.GetComponent(typeof(SpriteRenderer));
			this.gun_on_locker.sprite = gunsprite.sprite;
			this.gun_on_locker.enabled = true;
		}
		this.Dbg("setting LED lamps for gun level availibility");
		// Either pack lights 4 lamps; otherwise PLAYER_LEVEL lamps are lit, so level 2 lights the
		// first two.
		if (this.MM.persist.savefile.HAS_RIFLES != 0 || this.MM.persist.savefile.HAS_PELLETS_RIFLES != 0)
		{
			this.led_levels.SetAccordingTo_LEVEL(4);
		}
		else
		{
			this.led_levels.SetAccordingTo_LEVEL(this.MM.persist.savefile.PLAYER_LEVEL);
		}
	}

	public virtual void SetAllGunsZoomToFalse()
	{
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			this.gunPositions[i].can_zoom = false;
		}
	}

	public virtual void SetAllGunsZoomToTrue()
	{
		for (int i = 0; i < this.gunPositions.Length; i++)
		{
			this.gunPositions[i].can_zoom = true;
		}
	}

	public virtual void ChooseRandomFirstGun()
	{
		if (!this.random_gun_generated)
		{
			// The first call picks slot 0, 4 or 8 with equal chance, since the int Range(0, 3)
			// yields 0, 1 or 2; later calls only fire the LEVEL_1_tut trigger.
			int[] level_one_guns = new int[3]
			{
				0,
				4,
				8
			};
			int random_number = UnityEngine.Random.Range(0, 3);
			int finalgun = level_one_guns[random_number];
			this.ShowWinnerGun(finalgun);
			this.random_gun_generated = true;
		}
		else if (!this.first_instruction_shown)
		{
			this.gunNotify.anim.SetTrigger("LEVEL_1_tut");
			this.first_instruction_shown = true;
		}
		else
		{
			this.gunNotify.anim.SetTrigger("LEVEL_1_tut");
		}
	}

	public virtual void ProceedGUN_purchase(int id)
	{
		bool gun_is_purchased = this.MM.persist.savefile.PURCHASED_GUNS[id];
		int choosen_gun = this.MM.persist.savefile.CHOOSEN_GUN;
		// The current gun is re-chosen only when its index is 0; a purchased gun, a gun at or
		// below PLAYER_LEVEL, or any gun when HAS_RIFLES is 1 becomes the chosen one.
		if (choosen_gun == id)
		{
			this.Dbg("you already have this gun choosen");
			if (choosen_gun == 0)
			{
				this.SetThisGUNasChoosen(id);
			}
		}
		else if (gun_is_purchased)
		{
			this.Dbg("this is purchased gun, set it as choosen");
			this.SetThisGUNasChoosen(id);
		}
		else
		{
			int gun_level = this.gunPositions[id].level;
			int player_level = this.MM.persist.savefile.PLAYER_LEVEL;
			if (gun_level <= player_level)
			{
				this.Dbg("this gun is available for your level, set it as choosen");
				this.SetThisGUNasChoosen(id);
			}
			else
			{
				if (this.MM.persist.savefile.HAS_RIFLES == 1)
				{
					this.Dbg("this gun is purchased so making it availavle HC");
					this.SetThisGUNasChoosen(id);
				}
				this.Dbg("cannot purchase this gun, not enough high level");
			}
		}
	}

	/// <summary>
	/// Closes the card the way command 404 does, then saves the gun through ShowWinnerGun.
	/// </summary>
	public virtual void SetThisGUNasChoosen(int gun_int)
	{
		this.random_gun_generated = true;
		this.StartCoroutine(this.GPC.ReturnGunToInitialPosition(this.for_gun_id));
		this.panelAnimation.SetTrigger("hide");
		this.hiding = true;
		this.ShowWinnerGun(gun_int);
	}

	public virtual void ShowWinnerGun(int gun_int)
	{
		// The preview of the pick and disabling of all zoom happen only for the first choice;
		// every call then saves the choice and marks it purchased before moving the flag and
		// locker sprite.
		if (this.MM.persist.savefile.HAS_CHOOSEN_GUN == 0)
		{
			this.gunNotify.Set_Preview_Random(gun_int);
			this.SetAllGunsZoomToFalse();
		}
		this.MM.persist.savefile.HAS_CHOOSEN_GUN = 1;
		this.MM.persist.savefile.CHOOSEN_GUN = gun_int;
		this.MM.persist.savefile.PURCHASED_GUNS[gun_int] = true;
		this.MM.persist.savefile.SaveGAMESTUFF();
		this.flagMark.transform.position = this.gunPositions[gun_int].flag_position.position;
		this.flagMark.SetActive(true);
		SpriteRenderer gunsprite = (SpriteRenderer)this.gunPositions[gun_int].gun_sprite.GetComponent(typeof(SpriteRenderer));
		this.gun_on_locker.sprite = gunsprite.sprite;
		this.gun_on_locker.enabled = true;
		this.MM.CheckTutorial_shootPractice();
	}

	public virtual void FinaliseGUN_purchase(int gun_int, float priceref)
	{
		Debug.Log("we should finalise this gun purchase for .. " + priceref + "$");
	}

	public virtual void Dbg(string msg)
	{
		if (this.debug)
		{
			Debug.Log(this.gameObject.name + ".[gunMenu] " + msg);
		}
	}
}
