/*
 * Drives the floating HUD for one ship or mission object. Start creates two HUDText instances from
 * HudTextOBJ, caches half the screen size and styles the HUD by the GameObject's tag (Player,
 * Enemy_Ship, Mission). Once IS.init is set, each LateUpdate refreshes the hull and power bars and
 * the mission badge, drains queued hull and break changes into floating text, and updates the
 * skill-range highlight, the channel caution marker, the off-screen arrow and the target link
 * line. Caution indices are registered once in Start with SkillCautionCheck(true) and re-checked
 * every frame with SkillCautionCheck(false).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class UI_FollowInfo : MonoBehaviour
{
	public UISprite[] SkillUseUI;
	public InShip_LevelManager LM;
	public InShip_Status IS;
	public UIFollowTarget followComponentShip;
	public UIFollowTarget followComponentTarget;
	public UIFollowTarget followComponentUI;
	public UISprite targetUISprite;
	public UISprite locationUISprite;
	public UISprite skillSelectUISprite;
	public Transform followShip;
	public Transform followTarget;
	public Transform followUI;
	public Transform cautionSkillCheck;
	
	/// <summary>
	/// Copied from IS.SC on each StatusUIControl call and 0 until the first one; LateUpdate reads
	/// varHull afterwards to decide whether to hide the HUD.
	/// </summary>
	float varHull = 0f, maxHull = 0f;
	float varPower = 0f, maxPower = 0f;

	public GameObject HudTextOBJ;
	public HUDText damageText;
	public int damageFontSize;
	public HUDText breakText;
	public int breakFontSize;
	public ParticleSystem nameEff;
	public UILabel hullCount;
	public UISprite hullUI;
	public UISprite powerUI;
	public float uiScale;
	/// <summary>
	/// Half the screen width and height in pixels, captured once in Start; they are the bounds for
	/// the off-screen arrow and for UIMoldLocation.
	/// </summary>
	private float screenScaleX,screenScaleY;
	public GameObject uiLiner;
	/// <summary>
	/// Indexes into IS._InShip_Skill._SetSkill of skills whose chargeType is set, filled once by
	/// SkillCautionCheck(true).
	/// </summary>
	List<int> CautionSkillIndex = new List<int>();
	bool IsInitStatusUI = false;
	public bool MoveAiCheck;
	bool IsInitSkillUI = false;
	
	public TweenPosition[] MissionStatusCaseTP;
	public TweenPosition MissionStatusIconTP;
	public UISprite      MissionStatusIcon;
	public UILabel       MissionStatusLabel;
	public UILabel       LastMissionStatusLabel;
	/// <summary>
	/// Last mission value shown; the labels are rebuilt only when VarUseValue differs from it.
	/// </summary>
	public float         LastMissionStatus;
	bool LastInteractiveStatus = false;
	bool InitMissionStatus = false;
	
	void Start()
	{
		// The damage text is parented under the hull label and raised by its font size so that
		// numbers float above it.
		GameObject _HudTextOBJ = Instantiate(HudTextOBJ, Vector3.zero, Quaternion.identity) as GameObject;
		_HudTextOBJ.transform.parent = hullCount.transform;
		_HudTextOBJ.transform.localPosition = Vector3.up*hullCount.fontSize;
		_HudTextOBJ.transform.localScale = Vector3.one;
		damageText = _HudTextOBJ.GetComponent<HUDText>();
		damageText.fontSize = damageFontSize;
		
		// The second instance, for break text, sits at the origin of the hull label's parent.
		_HudTextOBJ = Instantiate(HudTextOBJ, Vector3.zero, Quaternion.identity) as GameObject;
		_HudTextOBJ.transform.parent = hullCount.transform.parent;
		_HudTextOBJ.transform.localPosition = Vector3.zero;
		_HudTextOBJ.transform.localScale = Vector3.one;
		breakText = _HudTextOBJ.GetComponent<HUDText>();
		breakText.fontSize = breakFontSize;

		// Must run after both HUDText components are assigned, because it writes into damageText
		// and breakText.
		StatusChangeHud();
		screenScaleX = Screen.width * 0.5f;
		screenScaleY = Screen.height * 0.5f;
		
		

		if (transform.CompareTag ("Player"))
		{
			SkillCautionCheck(true);
			// Dividing by 255 turns the byte-style channels into Unity's 0–1 range; alpha becomes
			// 1.
			locationUISprite.color = new Color(2f, 247f, 198f, 255f)/255;
			skillSelectUISprite.color = Color.green;
		}
		else if (transform.CompareTag ("Enemy_Ship"))
		{
			SkillCautionCheck(true);
			// Only ships whose shipCode starts with the character '3' show and play the name
			// effect.
			if(IS.shipCode[0].ToString().Equals("3"))
			{
				nameEff.gameObject.SetActive(true);
				nameEff.Play ();
			}
			else
			{
				nameEff.gameObject.SetActive(false);
			}
			
			hullUI.color = Color.red;
			locationUISprite.color = Color.red;
			skillSelectUISprite.color = Color.red;
			
			hullCount.text = followComponentShip.target.name;
		}
		else if (transform.CompareTag ("Mission"))
		{
		}
	}
	
	void StatusChangeHud ()
	{
		// At most one entry is taken from each queue per call, so a burst of changes is shown one
		// per frame. For example, three queued hull changes appear over three frames.
		if (IS.SC.ChangedHullStack.Count != 0)
		{
			float addNum = IS.SC.ChangedHullStack[0];
			// The cast truncates toward zero. For example, -12.7 becomes -12 and is shown as "12"
			// in red.
			addNum = (int)addNum;
			Color hudColor = Color.green;
			if (addNum < 0)
			{
				addNum = addNum*-1;
				hudColor = Color.red;
			}
				
			string NumText = addNum.ToString ();
			damageText.Add(NumText, hudColor, 0f);
			
			IS.SC.ChangedHullStack.RemoveAt (0);
		}
		
		if (IS.SC.ChangedBreakStack.Count != 0)
		{
			string BreakText = IS.SC.ChangedBreakStack[0].BreakText;
			Color StautsColor = IS.SC.ChangedBreakStack[0].StautsColor;
			breakText.Add(BreakText, StautsColor, 0f);
			
			IS.SC.ChangedBreakStack.RemoveAt (0);
		}
	}
	
	void StatusUIControl()
	{
		// While IsInitStatusUI is false, the label is reset on every call: players get the values
		// cached on the previous call, others get IS.name.
		if(!IsInitStatusUI)
		{
			if (transform.CompareTag ("Player"))
			{	
				hullCount.text = varHull +" / "+ maxHull;
			}
			else
			{
				hullCount.text = IS.name;
			}
		}

		if(IS.shipCode[0].ToString().Equals("3") && !nameEff.isPlaying)
		{
			nameEff.Play();
		}
			
		maxHull = IS.SC.ui_MaxHull;
		maxPower = IS.SC.ui_MaxPower;
		
		varHull = IS.SC.varHull;
		// Fill ratio of the hull bar; for example, varHull 30 with maxHull 120 gives 0.25.
		hullUI.fillAmount = varHull / maxHull;
		
		if (transform.CompareTag ("Player"))
		{		
			// The lower bound of 1 keeps the label off 0 while the HUD is live. For example, 0.6
			// hull truncates to 0 and shows "1 / 120".
			hullCount.text = Mathf.Clamp((int)varHull,1,maxHull)+" / "+ maxHull;
		}
	
		// Mission objects hide the hull label and both bars instead of updating power.
		if (!transform.CompareTag ("Mission"))
		{
			varPower = IS.SC.varPower;
			powerUI.fillAmount = varPower / maxPower;	
		}
		
		
		else
		{		
			hullCount.gameObject.SetActive (false);
			hullUI.gameObject.SetActive (false);		
			powerUI.gameObject.SetActive (false);				
		}
	}
	
	void SkillStatusUIControl()
	{
	}
	
	void MissionStatus()
	{
		// The badge is shown only when a mission object exists with a non-empty Index and a
		// positive VarUseValue; otherwise its parent is hidden.
		if(IS.SC.MissionOS != null)
		if(IS.SC.MissionOS.Index != null)
		if(IS.SC.MissionOS.Index != string.Empty)
		if(IS.SC.MissionOS.VarUseValue > 0.0f)
		{
			if(!MissionStatusIcon.transform.parent.gameObject.activeSelf)
			{
				MissionStatusIcon.transform.parent.gameObject.SetActive(true);
			}
			
			if(!InitMissionStatus)
			{
				// The icon is picked by matching IS.name against fixed name lists. A name found in
				// neither list deactivates this whole HUD object.
				string _SpriteName = null;
				if(IS.name == "010110101" || IS.name == "010110201" || IS.name == "010110301" ||
				   IS.name == "010210101" || IS.name == "010210201" || IS.name == "010210301")
				{
					_SpriteName = "Resque";
				}
				else if(IS.name == "050110101" || IS.name == "050110201" || IS.name == "050110301")
				{
					_SpriteName = "Mine";
				}
				
				if(_SpriteName != null)
				{
					MissionStatusIcon.spriteName = _SpriteName;
				}
				else
				{
					this.gameObject.SetActive (false);
				}
			}
			
			
			// When InteractiveCheck is set, the tweens play forward and the "current / max" label
			// is shown; otherwise they play in reverse and only the current value is shown.
			if(IS.SC.MissionOS.InteractiveCheck)
			{
				MissionStatusCaseTP[0].enabled = true;
				MissionStatusCaseTP[0].PlayForward ();
				
				MissionStatusCaseTP[1].enabled = true;
				MissionStatusCaseTP[1].PlayForward ();

				MissionStatusIconTP.enabled = true;
				MissionStatusIconTP.PlayForward ();
				
				MissionStatusLabel.gameObject.SetActive (true);
				LastMissionStatusLabel.gameObject.SetActive (false);
			}
			else
			{	
				MissionStatusCaseTP[0].enabled = true;
				MissionStatusCaseTP[0].PlayReverse ();
				
				MissionStatusCaseTP[1].enabled = true;
				MissionStatusCaseTP[1].PlayReverse ();
				
				MissionStatusIconTP.enabled = true;
				MissionStatusIconTP.PlayReverse ();
				
				MissionStatusLabel.gameObject.SetActive (false);
				LastMissionStatusLabel.gameObject.SetActive (true);				
			}

			// For example, VarUseValue 3 and MaxUseValue 5 give "3 / 5" and "3".
			if(LastMissionStatus != IS.SC.MissionOS.VarUseValue)
			{
				LastMissionStatus = IS.SC.MissionOS.VarUseValue;
				
				MissionStatusLabel.text = 
				IS.SC.MissionOS.VarUseValue.ToString()+" / "+IS.SC.MissionOS.MaxUseValue.ToString();
				
				LastMissionStatusLabel.text = 
				IS.SC.MissionOS.VarUseValue.ToString ();
			}
		}
		else if (MissionStatusIcon.transform.parent.gameObject.activeSelf)
		{
			MissionStatusIcon.transform.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Pushes a screen-centred position onto the screen border, inset by 64. The slope is compared
	/// with the screen aspect to choose top/bottom or left/right. For example, with half size
	/// 960x540, (100, 800) has slope 8 &gt; 0.5625, so x = 100*540/800 - 64 = 3.5 and y = 540 - 64
	/// = 476.
	/// </summary>
	Vector3 UIMoldLocation (Vector3 shipPos)
	{
		Vector3 result = shipPos;
		
		float absX = Mathf.Abs (result.x);
		float absY = Mathf.Abs (result.y);
		
		if (absY/absX > screenScaleY/screenScaleX)
		{
			result[0] = result.x * screenScaleY/absY - 64f;
					
			if(result[0] > screenScaleX-64f)
			{
				result[0] = screenScaleX-64f;
			}
			if(result[0] < -screenScaleX+64f)
			{
				result[0] = -screenScaleX+64f;
			}
			
			
			if(result[1] > 0)
			{
				result[1] = screenScaleY-64f;
			}
			else
			{
				result[1] = -screenScaleY+64f;
			}
		}
		else
		{
			
			if(result[0] > 0)
			{
				result[0] = screenScaleX-64f;
			}
			else
			{
				result[0] = -screenScaleX+64f;
			}
			
			result[1] = result.y * screenScaleX/absX - 64f;
			
			if(result[1] > screenScaleY-64f)
			{
				result[1] = screenScaleY-64f;
			}
			if(result[1] < -screenScaleY+64f)
			{
				result[1] = -screenScaleY+64f;
			}
		}
		return result;
	}
	
	void UICircleLocation (Vector3 shipPos)
	{	
		// Mission objects never show the off-screen arrow.
		if(tag == "Mission")
		{return;}

		// shipPos is the follower's local position, treated as an offset from screen centre. When
		// it lies outside the half-screen rectangle, the arrow sits on a circle of radius
		// screenScaleY in that direction.
		if (Mathf.Abs (shipPos.x) > screenScaleX || Mathf.Abs (shipPos.y) > screenScaleY)
		{
			if (!locationUISprite.gameObject.activeSelf)
			{
				locationUISprite.gameObject.SetActive(true);
			}
			
			locationUISprite.transform.parent.localPosition = 
			shipPos.normalized*(screenScaleY);
			
			// The scale shrinks with distance: InverseLerp gives 1 at half-height and 0 at three
			// times half-height, clamped to 0.4–1 and then multiplied by 0.6. For example, with
			// half-height 540, magnitude 1080 gives 0.5, so the scale is 0.3.
			locationUISprite.transform.parent.localScale = Vector3.one*Mathf.Clamp(Mathf.InverseLerp (screenScaleY*3f, screenScaleY, shipPos.magnitude),0.4f,1f)*0.6f;
			
			
			Vector3 dir = shipPos;
			// Using forward as the up vector rolls the arrow in the screen plane so that it points
			// toward the ship.
			Quaternion qua = Quaternion.LookRotation (dir, Vector3.forward);
		
			locationUISprite.transform.parent.localRotation = qua;
		}
		
		else if(locationUISprite.gameObject.activeSelf)
		{
			locationUISprite.gameObject.SetActive(false);
		}	
	}
	
	void SkillDistanceCheck()
	{
		SkillFunction temp_SkillOS = null;
		// The selected skill comes from the level manager; with no selection or a negative
		// skillNum, the highlight is hidden.
		if (LM.lastSelect_Skill != null && LM.gui_Setting.skillNum >= 0)
		{
			temp_SkillOS = LM.lastSelect_Skill._SetSkill[LM.gui_Setting.skillNum];
		}
		
		if (temp_SkillOS != null)
		if (temp_SkillOS.skillUI != null)
		if (temp_SkillOS.skillUI.gameObject.activeSelf)
		{	
			bool checkTarget = false;
			
			if(temp_SkillOS.skillUI != null)
			switch(temp_SkillOS.useTarget)
			{
				case 1:
					checkTarget = false;
					break;
				case 2:
					if (transform.CompareTag ("Player") && followComponentShip.target != LM.lastSelect_IS.transform)
					{
						checkTarget = true;
					}
					break;
				case 3:
					if (transform.CompareTag ("Enemy_Ship"))
					{
						checkTarget = true;
					}
					break;
				case 4:
					
					checkTarget = false;
					break;
				default:
					checkTarget = false;
					break;
			}
			
			if(checkTarget)
			{
				Transform skillPivot = temp_SkillOS.skillUI.parent;
				float distanceCheck = Vector3.Distance(skillPivot.position, IS.transform.position);
				
				if (distanceCheck <= temp_SkillOS.useRange)
				{
					// useAngle is the full cone width, so half is tested. A value of 0 becomes
					// 180, which accepts any direction. For example, useAngle 90 accepts targets
					// within 45° of the pivot's forward.
					float angleCheck = temp_SkillOS.useAngle*0.5f;
					if (angleCheck == 0f)
					{
						angleCheck = 180f;
					}
					
					if (Vector3.Angle (skillPivot.forward, IS.transform.position - skillPivot.position) <= angleCheck)
					{
						// The ring is scaled by the local distance between the ship follower and
						// the UI follower.
						skillSelectUISprite.transform.localScale = Vector3.one*
						(followComponentShip.transform.localPosition - followComponentUI.transform.localPosition).magnitude;
						
						skillSelectUISprite.gameObject.SetActive(true);
					}
					else
					{
						skillSelectUISprite.gameObject.SetActive(false);
					}
				}
				else
				{
					skillSelectUISprite.gameObject.SetActive(false);
				}
			}
			else
			{
				skillSelectUISprite.gameObject.SetActive(false);
			}
		}
		else
		{
			skillSelectUISprite.gameObject.SetActive(false);
		}
	}
	
	void SkillCautionCheck (bool Init)
	{
		if (Init)   //초기등록
		{
			for (int i = 0; i < IS._InShip_Skill._SetSkill.Count; i ++)
			{
				if (IS._InShip_Skill._SetSkill[i].chargeType)
				{
					CautionSkillIndex.Add(i);
				}
			}
		}
		else	//초기등록 후
		{
			// Any registered charge skill with channalCheck set turns the caution marker on.
			// SetActive is called only when the state changes.
			bool CautionSkillCheck = false;
			
			for(int i = 0; i < CautionSkillIndex.Count; i ++)
			{
				if(IS._InShip_Skill._SetSkill[CautionSkillIndex[i]].channalCheck)
				{
					CautionSkillCheck = true;
					break;
				}
			}
			
			if (CautionSkillCheck)
			{
				if (!cautionSkillCheck.gameObject.activeSelf)
				{
					cautionSkillCheck.gameObject.SetActive(true);
				}
			}
			else if (cautionSkillCheck.gameObject.activeSelf)
			{
				cautionSkillCheck.gameObject.SetActive(false);
			}
		}
	}
	
	void UITargetControl()
	{
		//타겟정보가 꺼질때 
		if(IS.gameObject.activeSelf)
		{
			// With no target assigned, the marker and the line keep their current state. They are
			// hidden when the target is inactive or closer than IS.max_Volume, and shown only
			// while followShip is the tracked ship.
			if (followComponentTarget.target != null)
			{
				if (!followComponentTarget.target.gameObject.activeSelf)
				{
					followComponentTarget.gameObject.SetActive(false);
					uiLiner.SetActive(false);
				}
				
				else if((followShip.position - followTarget.position).magnitude < IS.max_Volume)
				{
					followComponentTarget.gameObject.SetActive(false);
					uiLiner.SetActive(false);
				}
				else if (followShip == followComponentShip.target)
				{
					followComponentTarget.gameObject.SetActive(true);
					uiLiner.SetActive(true);
				}
			}
		}
		else
		{
			followComponentTarget.gameObject.SetActive(false);
			uiLiner.SetActive(false);
		}
	}
	
	void LateUpdate()
	{
		// Nothing updates until the status object reports init.
		if(IS.init)
		{
			StatusUIControl();	
		
			MissionStatus();

			SkillStatusUIControl();
		
			// Uses the hull just read by StatusUIControl in this frame.
			if(varHull <= 0)
			{
				gameObject.SetActive(false);
			}
		
			//타켓이 꺼질때 
			if(!followComponentShip.target.gameObject.activeSelf)
			{
				if (followComponentShip.gameObject.activeSelf)
				{
					followComponentShip.gameObject.SetActive(false);
					locationUISprite.gameObject.SetActive(false);
					followComponentTarget.gameObject.SetActive(false);
					uiLiner.SetActive(false);
				}
			}
			else
			{
				if (!followComponentShip.gameObject.activeSelf)
				{
					followComponentShip.gameObject.SetActive(true);
				}
				
				StatusChangeHud();
				
				SkillDistanceCheck();
				
				SkillCautionCheck (false);
				
				UICircleLocation (followComponentShip.transform.localPosition);
				
				UITargetControl ();
			}
		}
	}
}
