/*
 * Handles in-battle ship input and HUD for a partial MonoBehaviour. It places a wave's ships at
 * warp points, either at once or by queuing them with a delayed due time. It routes presses into
 * ship selection, move orders or skill targeting, and refreshes the selection ring, ship tray and
 * skill bar on each call. Raycasts from the UI camera set gui_Setting.uiCheck, which later
 * branches read to skip world picking. Normal_TouchControl fills
 * selectStatus.selectShip_TargetOBJ, SkillBarStatusCheck derives lastSelect_IS and
 * lastSelect_Skill from it, and SkillButtonStatus, SkillCamRange and Skill_TouchControl act on
 * that skill set through gui_Setting.skillNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//----------------------------------------
// 워프 포인트 제어를 위한 함수
//----------------------------------------


public partial class InShip_LevelManager : MonoBehaviour 
{
	/// <summary>
	/// Places the ships of CheckStageWave. With NonWarpCheck true, each ship that has a status
	/// takes the next position from the obstacle-checked hexagon list, joins the ally or enemy
	/// lists chosen by waveType, and is activated here. Otherwise the whole ship list is handed to
	/// WarpShipStack with a future due time.
	/// </summary>
	void WarpPointControl(string waveType, bool NonWarpCheck, StageWave CheckStageWave)
	{
		// Area count for the hexagon layers; it only takes effect on the first call, because the
		// WarpPoint instance is created lazily and then reused.
		int WarpAreaNum = 5;

		if(_WarpPointHexagonType == null)
		{
			_WarpPointHexagonType = new WarpPoint();
			_WarpPointHexagonType.WarpHexagonAreaLayerCreate(WarpAreaNum);
		}

		// 워프 효과 연출 초기화
		if(WarpEndEffStack.WarpEffOBJ == null)
		{
			// The shared effect object on WarpEndEffStack is filled only while it is unset, so the
			// first assignment stays.
			WarpEndEffStack.WarpEffOBJ = WarpEndEffOBJ;
		}

		// Stays null if no ship in the wave has a status; otherwise it is the parent of the first
		// such ship, and the obstacle check works relative to it.
		Transform parentOBJ = null;

		for(int i=0;i<CheckStageWave.shipDatas.Count;i++)
		{
			if(CheckStageWave.shipDatas[i].shipStatus != null)
			{
				parentOBJ = CheckStageWave.shipDatas[i].shipOBJ.transform.parent;
				break;
			}
		}

		// 바로 워프인지 아닌지 확인하고 모두 다 워프 처리 시킵니다.
		if(NonWarpCheck)
		{	
			// Candidate positions are consumed front to back, one per placed ship, and the placed
			// ships are set through localPosition under that same parent.
			List<Vector3> tempHexagonArea = _WarpPointHexagonType.WarpAreaObstacleCheck(parentOBJ, CheckStageWave.shipDatas, obstacleMergeListData);

			for(int i=0;i<CheckStageWave.shipDatas.Count;i++)
			{
				// Ships without a status are skipped. Once the list runs out, the remaining ships
				// are not placed, registered or activated here; for example, with 6 ships and 5
				// positions the sixth is skipped.
				if(CheckStageWave.shipDatas[i].shipStatus == null || tempHexagonArea.Count == 0)
				{
					continue;	
				}
				else
				{
					CheckStageWave.shipDatas[i].shipOBJ.transform.localPosition = tempHexagonArea[0];
					tempHexagonArea.RemoveAt(0);

					// A waveType matching neither string adds the ship to no side list, but it is
					// still placed, refreshed as an obstacle and activated.
					switch(waveType)
					{
						case "UserNpcWave":
							allyNpcListData.Add(CheckStageWave.shipDatas[i]);
							allyListData.Add(CheckStageWave.shipDatas[i]);
							break;
						case "EnemyNpcWave":
							enemyNpcListData.Add(CheckStageWave.shipDatas[i]);
							enemyListData.Add(CheckStageWave.shipDatas[i]);
							break;
					}
					ObstacleListRenewal(true, CheckStageWave.shipDatas[i].shipStatus);

					CheckStageWave.shipDatas[i].shipOBJ.SetActive(true);
					// Reparents the body under the mobility transform and zeroes its local pose,
					// so the body follows that transform with no offset.
					CheckStageWave.shipDatas[i].shipStatus.shipBody.transform.parent = CheckStageWave.shipDatas[i].shipStatus.shipMobilityBody.transform;
					CheckStageWave.shipDatas[i].shipStatus.shipBody.transform.localPosition = Vector3.zero;
					CheckStageWave.shipDatas[i].shipStatus.shipBody.transform.localRotation = Quaternion.identity;
				}
			}
		}
		else
		{	
			// Due time is now plus 1 plus a random delay. For example, at Time.time 20 with an
			// interval of 0.5 to 2, the wave is due between 21.5 and 23.
			WarpShipStack.AddStack(waveType, CheckStageWave.shipDatas, Time.time+1+UnityEngine.Random.Range(WarpTimeMinInterval, WarpTimeMaxInterval));
		}
	}
	

	/// <summary>
	/// With isUI true, it tests the UI camera and then points pointer.ray at the world for the
	/// caller's own RaycastAll. With isUI false, it only works while an order is active, dragging
	/// selectPointer along the TouchPlane while Fire1 is held off the UI.
	/// </summary>
	public void UI_HoverCheck(bool isUI)
	{
		RaycastHit hit;
		if(isUI)
		{
			pointer.ray = gui_Setting.uiCamera.ScreenPointToRay(Input.mousePosition);	// UI 캠 피킹을 위한 것
			if(Physics.Raycast(pointer.ray, out hit))
			{
				// This method only ever sets uiCheck to true; it never clears it.
				if(hit.transform.CompareTag("UI"))
				{
					gui_Setting.uiCheck = true;
				}
			}
			pointer.ray = mainCam.ScreenPointToRay(Input.mousePosition);				// 메인 캠은 따로 피킹
		}
		else if(gui_Setting.orderActionBool)												// 마우스 좌표 계속 받고 있음
		{
			pointer.ray = mainCam.ScreenPointToRay(Input.mousePosition);

			if(!gui_Setting.uiCheck && Input.GetButton("Fire1"))
			{
				// The first hit named TouchPlane in array order wins, and the loop stops there.
				RaycastHit[] reHits = Physics.RaycastAll(pointer.ray);
				
				for(int i=0; i < reHits.Length; i++)
				{
					if(reHits[i].transform.name.Equals("TouchPlane"))
					{
						hit = reHits[i];
						gui_Setting.selectPointer.transform.position = hit.point;
						break;
					}
				}
			}
		}
	}


	/// <summary>
	/// Runs the press/release cycle for normal orders. On press, it picks the TouchCheck transform
	/// nearest the plane point and binds the matching ally ship as the selection. On release, it
	/// either sets a move point far enough from that ship or cancels order mode.
	/// </summary>
	void Normal_TouchControl()
	{
		// The drag update runs first each call, so the pointer follows a held button before press
		// and release are handled.
		UI_HoverCheck(false);
		
		if(Input.GetButtonDown("Fire1"))
		{
			// This is cleared on every press and set to true again only when a target is chosen.
			orbitCamera.uiCheck = false;
			UI_HoverCheck(true);
			if(!gui_Setting.uiCheck)	// ui 버튼 작동 중이 아닐때만 터치
			{
				CameraAnchorMode(false);	// 캠프리셋

				pointer.pointerInfo = Physics.RaycastAll(pointer.ray);
				List<Transform> hitChacker = new List<Transform>();
				// If the TouchPlane is not hit, hitPoint stays at the origin, and the
				// nearest-target distances are measured from there.
				Vector3 hitPoint = Vector3.zero;

				for(int i=0; i < pointer.pointerInfo.Length; i++)
				{
					Transform eventTarget;

					eventTarget = pointer.pointerInfo[i].transform;
					if(eventTarget.CompareTag("TouchCheck"))
					{
						if(eventTarget.name.Equals("TouchPlane"))
						{
							hitPoint = pointer.pointerInfo[i].point;
						}
						else if (eventTarget.name.Equals("AllyTarget"))
						{
							hitChacker.Add(eventTarget);
						}
						else if(eventTarget.parent == controlRoot)
						{
							hitChacker.Add(eventTarget);
						}
					}
				}

				// Nearest candidate to the plane point wins, and ties keep the earlier one. For
				// example, with candidates at distances 5 and 3, the second becomes selectTarget.
				if(hitChacker.Count > 0)
				{
					// 근처 타겟 찾는 방식
					float distance = Vector3.Distance(hitPoint, hitChacker[0].position);
					selectTarget = hitChacker[0];

					for(int i=1; i < hitChacker.Count; i++)
					{
						float distance_Check = Vector3.Distance(hitPoint, hitChacker[i].position);
						if(distance_Check < distance)
						{
							selectTarget = hitChacker[i];
							distance = distance_Check;
						}
					}
					orbitCamera.uiCheck = true;
					gui_Setting.uiCheck = true;
					gui_Setting.orderActionBool = true;

					// Only allyLevel[0] ships are searched, matching either the ship object or its
					// target object. Without a match, selectShip_TargetOBJ keeps its previous
					// value while order mode is still switched on.
					for(int i=0; i < stageLevel.allyLevel[0].shipDatas.Count; i++)
					{
						if(stageLevel.allyLevel[0].shipDatas[i].shipOBJ != null)
						{
							if(stageLevel.allyLevel[0].shipDatas[i].shipOBJ.transform == selectTarget
							   || stageLevel.allyLevel[0].shipDatas[i].targetOBJ.transform == selectTarget)
							{	
								selectStatus.selectShip_TargetOBJ = stageLevel.allyLevel[0].shipDatas[i];
								selectStatus.shipTargetPos = selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position;

								gui_Setting.selectTarget.transform.parent = selectStatus.selectShip_TargetOBJ.shipOBJ.transform;
								gui_Setting.selectTarget.transform.localPosition = Vector3.zero;
								gui_Setting.selectTarget.transform.rotation = selectStatus.selectShip_TargetOBJ.shipOBJ.transform.rotation;

								// 버튼 위치 조정
								OrderButtonStatus();
								break;
							}
						}
					}
					// The ship info panel is hidden for the duration of the press and shown again
					// on release.
					gui_Setting._SelectShipInfoUIRoot.gameObject.SetActive(false);
				}
			}
		}
		if(Input.GetButtonUp("Fire1"))
		{
			UI_HoverCheck(true);
			// A release acts only when the pointer is off the UI, an order is in progress, and the
			// selected ship is not on auto move; every other case cancels order mode.
			if(!gui_Setting.uiCheck && gui_Setting.orderActionBool && !lastSelect_IS.IsAutoMove)
			{
				pointer.pointerInfo = Physics.RaycastAll(pointer.ray);
				Vector3 hitPoint = Vector3.zero;

				for(int i=0; i < pointer.pointerInfo.Length; i++)
				{
					Transform eventTarget;
					eventTarget = pointer.pointerInfo[i].transform;

					if(eventTarget.CompareTag("TouchCheck"))
					{
						if(eventTarget.name.Equals("TouchPlane"))
						{
							Vector3 pointA = selectStatus.selectShip_TargetOBJ.shipOBJ.transform.position;
							Vector3 pointB = pointer.pointerInfo[i].point;
							// The minimum distance scales with camera zoom. For example, with
							// SelectDistanceScale 2 and distanceScale 3, a release must land more
							// than 6 units from the ship to set a move point; a closer release
							// cancels the order.
							if((pointA - pointB).magnitude > SelectDistanceScale * orbitCamera.distanceScale)
							{	//  선은 가까운 곳에서 표시하지 않는다.
								hitPoint = pointer.pointerInfo[i].point;
								// Clearing selectTarget makes the order target a point instead of
								// a transform.
								selectTarget = null;
								selectStatus.shipTargetPos = hitPoint;
								
								// 버튼 위치 조정
								MoveButtonStatus();
								break;
							}
							else
							{
								gui_Setting.orderActionBool = false;
								GUI_RootManager();
							}
						}
					}
				}
			}
			else
			{
				gui_Setting.orderActionBool = false;
				GUI_RootManager();
			}
			gui_Setting._SelectShipInfoUIRoot.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Drives skill targeting. While Fire1 is held off the UI, the pointer follows the TouchPlane
	/// and the point is stored as the skill's touchPoint. On release, it dispatches the skill to
	/// the nearest eligible ship or to the bare point, then leaves skill mode and resets the
	/// camera.
	/// </summary>
	void Skill_TouchControl()
	{
		Ray ray = gui_Setting.uiCamera.ScreenPointToRay(Input.mousePosition);

		RaycastHit uiHit;
		if(Physics.Raycast(ray, out uiHit))
		{
			if(uiHit.transform.CompareTag("UI"))
			{
				gui_Setting.uiCheck = true;
			}
		}
		
		// Uses its own main-camera ray rather than pointer.ray.
		ray = mainCam.ScreenPointToRay(Input.mousePosition);		
		if(!gui_Setting.uiCheck)
		{
			if(Input.GetButton("Fire1"))
			{
				pointer.pointerInfo = Physics.RaycastAll(ray);

				for(int i=0; i < pointer.pointerInfo.Length; i++)
				{
					Transform eventTarget;
					eventTarget = pointer.pointerInfo[i].transform;

					if(eventTarget.name.Equals("TouchPlane"))
					{
						gui_Setting.selectPointer.transform.position = pointer.pointerInfo[i].point;
						lastSelect_Skill.touchPoint = gui_Setting.selectPointer.transform.position;
						break;
					}
				}
			}

			if(Input.GetButtonUp("Fire1"))
			{
				pointer.pointerInfo = Physics.RaycastAll(ray);

				List<Transform> hitChacker = new List<Transform>();
				Vector3 hitPoint = Vector3.zero;
				bool targetCheck = false;
				for(int i=0; i < pointer.pointerInfo.Length; i++)
				{
					Transform eventTarget;
					eventTarget = pointer.pointerInfo[i].transform;

					if(eventTarget.CompareTag("TouchCheck"))
					{
						if(eventTarget.name.Equals("TouchPlane"))
						{
							hitPoint = pointer.pointerInfo[i].point;
						}
						else if(eventTarget.name.Equals("Target") || eventTarget.name.Equals("AllyTarget"))
						{
							// Target and AllyTarget markers are never skill targets; only other
							// TouchCheck transforms are collected.
							continue;
						}
						else
						{
							targetCheck = true;
							hitChacker.Add(eventTarget);
						}
					}
				}

				// targetCheck is set only together with an Add, so hitChacker[0] exists here.
				if(targetCheck)
				{
					// 근처 타겟 찾는 방식
					float distance = Vector3.Distance(hitPoint, hitChacker[0].position);
					selectTarget = hitChacker[0];

					for(int i=1; i < hitChacker.Count; i++)
					{
						float distance_Check = Vector3.Distance(hitPoint, hitChacker[i].position);
						if(distance_Check < distance)
						{
							selectTarget = hitChacker[i];
							distance = distance_Check;
						}
					}

					selectStatus.shipTargetPos = selectTarget.position;
					// Target positions are flattened to y = 0.
					selectStatus.shipTargetPos.y = 0;
					InShip_Status tempIshipStatus = GetShipStatus(selectTarget.gameObject);

					lastSelect_Skill.A_SkillSelectByControl(gui_Setting.skillNum, tempIshipStatus, hitPoint);
				}
				else
				{
					selectStatus.shipTargetPos = hitPoint;
					selectStatus.shipTargetPos.y = 0;
					gui_Setting.selectPointer.transform.position = selectStatus.shipTargetPos;
					selectTarget = null;

					lastSelect_Skill.A_SkillSelectByControl(gui_Setting.skillNum, null, hitPoint);
				}

				// The second call with -1, null and zero clears the skill selection. It must
				// follow the real dispatch above, or the chosen skill would be reset before it
				// fires.
				gui_Setting.skillNum = -1;
				gui_Setting.skillBool = false;
				lastSelect_Skill.A_SkillSelectByControl(gui_Setting.skillNum, null, Vector3.zero);
				GUI_RootManager();
				CameraAnchorMode(false);	// 캠프리셋
			}
		}
	}


	// 제어중인 함선 홀딩 유아이
	void ShipTrayUIControl()
	{
		// Slot visibility and highlight depend on a current selection, so nothing changes until a
		// ship is selected.
		if(lastSelect_IS == null) { return; }
		
		// A slot is shown only when it has a status with hull above zero, and SetActive is called
		// only on a change. The slot whose status is the selected ship gets selectUI set.
		for(int i=0; i < gui_Setting.bb_AllyUnitStatus.Length; i++)
		{
			bool showUnit = true;
			if(gui_Setting.bb_AllyUnitStatus[i].IS == null)
			{
				showUnit = false;
			}
			else if(gui_Setting.bb_AllyUnitStatus[i].IS.SC.varHull <= 0)
			{
				showUnit = false;
			}
			else
			{
				showUnit = true;
			}

			if(gui_Setting.bb_AllyUnitStatus[i].gameObject.activeSelf != showUnit)
			{
				gui_Setting.bb_AllyUnitStatus[i].gameObject.SetActive(showUnit);
			}

			if(gui_Setting.bb_AllyUnitStatus[i].IS == lastSelect_IS)
			{
				gui_Setting.bb_AllyUnitStatus[i].selectUI = true;
			}
			else
			{
				gui_Setting.bb_AllyUnitStatus[i].selectUI = false;
			}
		}
	}


	// 함선 주의 선택 유아이
	void SelectUIControl()
	{
		// The ring is refreshed only while a ship is selected and the pivot is already visible.
		if(lastSelect_IS == null || !gui_Setting.ui_SelectCirclePivot.gameObject.activeSelf) { return; }

		// A deactivated ship or one with hull at or below zero hides the ring until another call
		// shows it.
		if(!lastSelect_IS.gameObject.activeSelf || lastSelect_IS.SC.varHull <= 0)
		{
			if(gui_Setting.ui_SelectCirclePivot.gameObject.activeSelf)
			{
				gui_Setting.ui_SelectCirclePivot.gameObject.SetActive(false);
			}
			return;
		}
		else if(!gui_Setting.ui_SelectCirclePivot.gameObject.activeSelf)
		{
			gui_Setting.ui_SelectCirclePivot.gameObject.SetActive(true);
		}

		// 회전 커브 조정용
		gui_Setting.ui_SelectCirclePivot.transform.eulerAngles = new Vector3(90-transform.eulerAngles.x, transform.eulerAngles.z, transform.eulerAngles.y);
		gui_Setting.ui_SelectCircle.transform.localEulerAngles = new Vector3(gui_Setting.selectTarget.transform.eulerAngles.x, 180-gui_Setting.selectTarget.transform.eulerAngles.z, gui_Setting.selectTarget.transform.eulerAngles.y);



		// Vector3.Angle returns 0 to 180 degrees. Above 90, the target lies on the ship's negative
		// local x side, so the range marker is turned 180 degrees about y.
		float direction = Vector3.Angle(selectStatus.selectShip_TargetOBJ.shipOBJ.transform.TransformDirection(Vector3.right), selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position - selectStatus.selectShip_TargetOBJ.shipOBJ.transform.position);
		
		if(direction > 90)
		{
			gui_Setting.ui_SelectSkillRange.transform.localEulerAngles = Vector3.up*180;
		}
		else
		{
			gui_Setting.ui_SelectSkillRange.transform.localEulerAngles = Vector3.zero;
		}
		
		// The fill is the forward angle divided by 360, so it tops out at 0.5. For example, 90
		// degrees gives 0.25, while anything below 0.36 degrees shows as 0.
		direction = Vector3.Angle(selectStatus.selectShip_TargetOBJ.shipOBJ.transform.TransformDirection(Vector3.forward), selectStatus.selectShip_TargetOBJ.targetOBJ.transform.position - selectStatus.selectShip_TargetOBJ.shipOBJ.transform.position);
		
		if(direction/360 > 0.001f)
		{
			gui_Setting.ui_TurnAngleUI.fillAmount = direction/360;
		}
		else
		{
			gui_Setting.ui_TurnAngleUI.fillAmount = 0;
		}
	}

	/// <summary>
	/// Works as a three-state switch on redoCamRange. While a selected toggle skill is ready, it
	/// sets the camera for its range. On the first call after that, it hides the marker children
	/// and restores the saved distance. On later calls, it keeps saving the current distance so
	/// user zoom survives the next skill.
	/// </summary>
	public void SkillCamRange(int skillNum)
	{
		// skillNum is checked first, so the skill list is never indexed with -1.
		if(gui_Setting.skillNum >= 0 && lastSelect_Skill._SetSkill[gui_Setting.skillNum].reuseCheck 
		   && lastSelect_Skill._SetSkill[gui_Setting.skillNum].toggleCondition)
		{
			redoCamRange = false;

			if(lastSelect_Skill._SetSkill[gui_Setting.skillNum].useRange != 0)	// 스킬: 프로브
			{
				CameraAnchorMode(!orbitCamera.useAnchor);
				orbitCamera.zoomLock = true;
				// The camera distance is twice the skill range; for example, useRange 15 gives
				// distance 30.
				orbitCamera.distance = lastSelect_Skill._SetSkill[gui_Setting.skillNum].useRange*2;
			}
		}
		else if(!redoCamRange)	// 스킬의 콘디션 검사
		{
			for(int i=0; i < gui_Setting.selectTarget.transform.GetChild(0).childCount; i++)
			{
				gui_Setting.selectTarget.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
			}

			orbitCamera.zoomLock = false;
			orbitCamera.distance = saveNonSkillUseCamRange;	// 기본 카메라 세팅 되돌림

			redoCamRange = true;
		}
		else
		{
			saveNonSkillUseCamRange = orbitCamera.distance;	// 기본 카메라 세팅 변경에 대한 보관
		}
	}

	public void SkillBarStatusCheck()
	{
		// On a change of selection, it rebinds lastSelect_IS and lastSelect_Skill and raises
		// initSkillBarStatus, which forces every cached comparison below to write.
		if(lastSelect_IS == null || lastSelect_IS != selectStatus.selectShip_TargetOBJ.shipStatus)
		{
			gui_Setting.skillNum = -1;
			lastSelect_IS = GetShipStatus(selectStatus.selectShip_TargetOBJ.shipOBJ);
			lastSelect_Skill = lastSelect_IS._InShip_Skill;
			initSkillBarStatus = true;
		}
		
		if(lastSelect_IS != null)
		{
			if(!lastSelect_IS.gameObject.activeSelf || lastSelect_IS.SC.varHull <= 0)
			{
				if(gui_Setting._SelectShipInfoUIRoot.gameObject.activeSelf)
				{
					gui_Setting._SelectShipInfoUIRoot.gameObject.SetActive(false);
				}
				// Early returns leave initSkillBarStatus set, so the next full pass still forces a
				// complete refresh.
				return;
			}

			// 스킬 바 상태 정보 수집 업데이트
			// AB 에 대한 수치 변동 변경 사항만 수정	/ 배리어의 경우는 현재 미테스트 상태
			if(lastSelect_IS.SC.varHull <= 0)
			{
				lastSelect_IS = null;
				return;
			}

			// The fill is current resistance over maximum; for example, 30 of 120 gives 0.25. The
			// same pattern repeats for types 02 and 03.
			lastBreakFillRate = (lastSelect_IS.SC.VarBreakeResistType01 / lastSelect_IS.SC.MaxBreakResistType01);
			if(gui_Setting.ui_SelectShipInfoUI.BreakTypeResist01.fillAmount != lastBreakFillRate || initSkillBarStatus)
			{
				gui_Setting.ui_SelectShipInfoUI.BreakTypeResist01.fillAmount = lastBreakFillRate;
			}
			if(lastSelect_IS.SC.IsBreakeResistType01 != lastBreakeType01 || initSkillBarStatus)
			{
				lastBreakeType01 = lastSelect_IS.SC.IsBreakeResistType01;
				// A resisting state uses color entries 4 and 6; otherwise the entries are 3 and 4.
				if(lastSelect_IS.SC.IsBreakeResistType01)
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType01.color = LDB.Function_ColorSetting[4];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist01.color = LDB.Function_ColorSetting[6];
				}
				else
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType01.color = LDB.Function_ColorSetting[3];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist01.color = LDB.Function_ColorSetting[4];
				}
			}
			
			lastBreakFillRate = (lastSelect_IS.SC.VarBreakeResistType02 / lastSelect_IS.SC.MaxBreakResistType02);
			if(gui_Setting.ui_SelectShipInfoUI.BreakTypeResist02.fillAmount != lastBreakFillRate || initSkillBarStatus)
			{
				gui_Setting.ui_SelectShipInfoUI.BreakTypeResist02.fillAmount = lastBreakFillRate;
			}
			if(lastSelect_IS.SC.IsBreakeResistType02 != lastBreakeType02 || initSkillBarStatus)
			{
				lastBreakeType02 = lastSelect_IS.SC.IsBreakeResistType02;
				if(lastSelect_IS.SC.IsBreakeResistType02)
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType02.color = LDB.Function_ColorSetting[4];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist02.color = LDB.Function_ColorSetting[6];
				}
				else
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType02.color = LDB.Function_ColorSetting[3];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist02.color = LDB.Function_ColorSetting[4];
				}
			}
			
			lastBreakFillRate = (lastSelect_IS.SC.VarBreakeResistType03 / lastSelect_IS.SC.MaxBreakResistType03);
			if(gui_Setting.ui_SelectShipInfoUI.BreakTypeResist03.fillAmount != lastBreakFillRate || initSkillBarStatus)
			{
				gui_Setting.ui_SelectShipInfoUI.BreakTypeResist03.fillAmount = lastBreakFillRate;
			}
			if(lastSelect_IS.SC.IsBreakeResistType03 != lastBreakeType03 || initSkillBarStatus)
			{
				lastBreakeType03 = lastSelect_IS.SC.IsBreakeResistType03;
				if(lastSelect_IS.SC.IsBreakeResistType03)
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType03.color = LDB.Function_ColorSetting[4];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist03.color = LDB.Function_ColorSetting[6];
				}
				else
				{
					gui_Setting.ui_SelectShipInfoUI.BreakType03.color = LDB.Function_ColorSetting[3];
					gui_Setting.ui_SelectShipInfoUI.BreakTypeResist03.color = LDB.Function_ColorSetting[4];
				}
			}
			
			// In the tutorial, both auto frames are hidden and their colors are not updated.
			if(IsTutorial)
			{
				gui_Setting.ui_SelectShipInfoUI.AutoMoveFrame.gameObject.SetActive(false);
				gui_Setting.ui_SelectShipInfoUI.AutoSkillFrame.gameObject.SetActive(false);
			}
			else
			{
				if(lastAutoMove != lastSelect_IS.IsAutoMove || initSkillBarStatus)
				{
					lastAutoMove = lastSelect_IS.IsAutoMove;
					if(!lastAutoMove)
					{
						gui_Setting.ui_SelectShipInfoUI.AutoMoveFrame.color = Color.white;
					}
					else
					{
						gui_Setting.ui_SelectShipInfoUI.AutoMoveFrame.color = Color.red;
					}
				}
	
				if(lastAutoSkill != lastSelect_IS.IsAutoSkill || initSkillBarStatus)
				{
					lastAutoSkill = lastSelect_IS.IsAutoSkill;
					if(!lastAutoSkill)
					{
						gui_Setting.ui_SelectShipInfoUI.AutoSkillFrame.color = Color.white;
					}
					else
					{
						gui_Setting.ui_SelectShipInfoUI.AutoSkillFrame.color = Color.red;
					}
				}
			}
			

			// Slot order of checks: a tutorial-closed slot is hidden, a slot past the skill count
			// is hidden, an unresearched slot shows its lock and empty cooldown text, and only the
			// rest get icon, name, cooldown and color.
			for(int i=0; i < gui_Setting.ui_SelectShipInfoUI.SkillIcon.Length; i++)
			{
				if(IsTutorial && !OpenSlotNum[i])
				{
					if(gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.activeSelf)
					{
						gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.SetActive(false);
					}
				}
				else if(i >= lastSelect_Skill._SetSkill.Count)	// 스킬 0 (폼 스킬 부분 열립 처리)
				{
					if(gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.activeSelf)
					{
						gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.SetActive(false);
					}
					continue;
				}
				else if(!lastSelect_Skill._SetSkill[i].ResearchType)	// 스킬을 연구
				{
					if(!gui_Setting.ui_SelectShipInfoUI.LockFrame[i].gameObject.activeSelf)
					{
						gui_Setting.ui_SelectShipInfoUI.LockFrame[i].gameObject.SetActive(true);
						gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].text = string.Empty;
					}
				}
				else
				{
					if(gui_Setting.ui_SelectShipInfoUI.LockFrame[i].gameObject.activeSelf){
						gui_Setting.ui_SelectShipInfoUI.LockFrame[i].gameObject.SetActive(false);
					}

					SkillFunction skillFunctionData = lastSelect_Skill._SetSkill[i];

					if(!gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.activeSelf)
					{
						gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].gameObject.SetActive(true);
					}

					string tempstring;

					tempstring = skillFunctionData.indexCode.ToString();
					if(!gui_Setting.ui_SelectShipInfoUI.SkillIcon[i].spriteName.Equals(tempstring))
					{
						gui_Setting.ui_SelectShipInfoUI.SkillIcon[i].spriteName = tempstring;
					}
					
					tempstring = skillFunctionData.skillUseName.ToString();
					if(!gui_Setting.ui_SelectShipInfoUI.SkillName[i].text.Equals(tempstring))
					{
						gui_Setting.ui_SelectShipInfoUI.SkillName[i].text = tempstring;
					}

					if(skillFunctionData.reuseCheck)	// 스킬 사용이 참이면 쿨타임 계산 아예 비활성화
					{
						if(gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].enabled)
						{
							gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].enabled = false;
						}
					}
					else
					{
						if(!gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].enabled)
						{
							gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].enabled = true;
						}
						
						// coolTime is treated as an end time, and the remainder is truncated. For
						// example, 105.7 minus 100.2 shows "5s".
						int tempInt = (int)(skillFunctionData.coolTime - Time.time);
						gui_Setting.ui_SelectShipInfoUI.SkillCoolTime[i].text = tempInt+"s";
					}
					
					// 스킬에 대한 테두리 색상 조정
					gui_Setting.ui_SelectShipInfoUI.SkillUse[i] = false;
					// Color precedence: entry 2 when the skill is not reusable; entry 3 when
					// reusable but lacking power or with unmet conjunct skills; entry 0 when
					// usable but not toggled; entry 1 when it is the selected skill; otherwise
					// Skill_ColorSetting[colorType-1], so colorType 1 picks the first entry.
					Color temp = LDB.Function_ColorSetting[2];
					
					if(skillFunctionData.reuseCheck)
					{
						if(!skillFunctionData.powerCheck)
						{
							gui_Setting.ui_SelectShipInfoUI.SkillUse[i] = false;
							temp = LDB.Function_ColorSetting[3];
						}
						else if(skillFunctionData.conjunctSkillsNum.Count != 0 && !skillFunctionData.conjunctCondition)
						{
							gui_Setting.ui_SelectShipInfoUI.SkillUse[i] = false;
							temp = LDB.Function_ColorSetting[3];
						}
						else
						{
							gui_Setting.ui_SelectShipInfoUI.SkillUse[i] = true;
							if(!skillFunctionData.toggleCondition)
							{
								temp = LDB.Function_ColorSetting[0];
							}
							else if(gui_Setting.skillNum == i)
							{
								temp = LDB.Function_ColorSetting[1];
							}
							else
							{
								temp = LDB.Skill_ColorSetting[skillFunctionData.colorType-1];
							}
						}
					}
					
					// SkillUse is recomputed on every call, while colors are written only when
					// they change or a refresh is forced.
					if(gui_Setting.ui_SelectShipInfoUI.SkillStatus[i] != temp || initSkillBarStatus)
					{
						gui_Setting.ui_SelectShipInfoUI.SkillStatus[i] = temp;
						gui_Setting.ui_SelectShipInfoUI.SkillIcon[i].color = temp;
						gui_Setting.ui_SelectShipInfoUI.SkillFrame[i].color = temp;
					}
				}
			}
			initSkillBarStatus = false;
		}
	}

	/// <summary>
	/// Matches the sender by reference against the auto frames, then against skill frames up to the
	/// skill count. Only slots marked usable by SkillBarStatusCheck respond.
	/// </summary>
	public void SkillButtonStatus(UISprite sender)
	{
		if(gui_Setting.ui_SelectShipInfoUI.AutoMoveFrame == sender)
		{
			lastSelect_IS.AutoMoveControl();
			UISoundButton(gui_Setting.A_ShipAutoPilot);
		}
		else if(gui_Setting.ui_SelectShipInfoUI.AutoSkillFrame == sender)
		{
			lastSelect_IS.AutoSkillControl();
			UISoundButton(gui_Setting.A_ShipAutoPilot);
		} 
		else
		{
			// Skill Set 0 부터 차례 대로 비교함
			for(int i=0; i < gui_Setting.ui_SelectShipInfoUI.SkillFrame.Length; i++)
			{
				if(i < lastSelect_IS._InShip_Skill._SetSkill.Count)
				{
					if(gui_Setting.ui_SelectShipInfoUI.SkillFrame[i] == sender 
					   && gui_Setting.ui_SelectShipInfoUI.SkillUse[i])
					{
						gui_Setting.skillBool = true;
						
						// 발생되는 이벤트(몇 번째 무기인지 참조) / 스킬 번호, 타겟 데이터, 터치에 대한 위치값
						lastSelect_Skill.A_SkillTypeByControl(i, null, Vector3.zero);
						
						// Only reusable toggle skills enter targeting through skillNum, which
						// SkillCamRange and Skill_TouchControl read; others fire and leave
						// skillNum at -1. lastSkillNum records any pressed slot.
						if(lastSelect_Skill._SetSkill[i].reuseCheck && lastSelect_Skill._SetSkill[i].toggleCondition)
						{
							gui_Setting.skillNum = i;
						}
						else
						{
							gui_Setting.skillNum = -1;
						}
						
						lastSkillNum = i;
						UISoundButton(gui_Setting.A_ShipButton);
						break;
					}
				}
				else { break; }
			}
		}
	}

	public void ResultLoadScene()	// 인게임 클리어
	{
		// The coroutine starts the load, and the loading panel is shown right after.
		StartCoroutine(SceneLoadAsync(1));
		
		UISoundButton(gui_Setting.A_ShipButton);
		gui_Setting.bb_Loading.SetActive(true);
	}

	/// <summary>
	/// The load is requested only when Game_Data exists. The wait follows the request, so it does
	/// not delay the load.
	/// </summary>
	public IEnumerator SceneLoadAsync (float waitTime)
	{
		// 게임 데이터 자체가 null 이면 처리 하지 않는다 (에러 방지용)
		if(XmlSaveLoad.Game_Data != null)
		{
			gui_Setting.bb_Loading.SetActive(true);
			Application.LoadLevelAsync("03_ClearLoadScene");
		}
		yield return new WaitForSeconds(waitTime);
	}

	/// <summary>
	/// The dialogue clip plays once, without looping, only for the listed mission numbers during a
	/// load event. Volume comes from Status_Data during a load event and from _SoundOBJ otherwise.
	/// </summary>
	public void UISoundBGM(AudioClip clip)
	{
		if(clip == gui_Setting.A_DialogueBGM)
		{
			if(IsLoadEvent)
			{
				if(XmlSaveLoad.Game_Data.InShipMissionNumber == "2049999101" || XmlSaveLoad.Game_Data.InShipMissionNumber == "2049999102" || XmlSaveLoad.Game_Data.InShipMissionNumber == "2049999103")
				{
					// 튜토리얼 특정 부분 BGM
					if(IsLoadEvent){
						gui_Setting.A_SourceBGM.volume = XmlSaveLoad.Status_Data.MusicVolume;
					}else{
						gui_Setting.A_SourceBGM.volume = _SoundOBJ._SoundDB.MusicVolume;
					}
					gui_Setting.A_SourceBGM.Stop();
					gui_Setting.A_SourceBGM.loop = false;
					gui_Setting.A_SourceBGM.clip = clip;
					gui_Setting.A_SourceBGM.Play();
				}	
			}
		}
		else if(!IsPlayingBattleBGM)
		{
			if(gui_Setting.A_SourceBGM.clip == null)	// 배틀 중이 아닐때 / 음악 조각 없음
			{
				IsPlayingBattleBGM = true;
				if(IsLoadEvent){
					gui_Setting.A_SourceBGM.volume = XmlSaveLoad.Status_Data.MusicVolume;
				}else{
					gui_Setting.A_SourceBGM.volume = _SoundOBJ._SoundDB.MusicVolume;
				}
				
				gui_Setting.A_SourceBGM.Stop();
				gui_Setting.A_SourceBGM.loop = true;
				gui_Setting.A_SourceBGM.clip = clip;
				gui_Setting.A_SourceBGM.Play();							// 인터벌 시작
			}
			else if(BGM_Timer == 0)										// 음악 다음 인터벌 카운트 세팅
			{
				BGM_Timer = Time.time + BGM_TimeInterval;
			}
			else if(BGM_Timer <= Time.time)								// 음악 종료
			{
				BGM_Timer = 0;
				gui_Setting.A_SourceBGM.clip = null;
				if(IsLoadEvent){
					gui_Setting.A_SourceBGM.volume = XmlSaveLoad.Status_Data.MusicVolume;
				}else{
					gui_Setting.A_SourceBGM.volume = _SoundOBJ._SoundDB.MusicVolume;
				}
			}
			else														// 음악 페이드 아웃
			{
				if(IsLoadEvent){
					// The fade factor falls linearly from 1 to 0 over the interval; for example,
					// with a 10 second interval and 4 seconds left, the volume is 0.4 of the base.
					gui_Setting.A_SourceBGM.volume = XmlSaveLoad.Status_Data.MusicVolume*Mathf.Clamp((BGM_Timer - Time.time)/BGM_TimeInterval, 0 ,1);
				}else{
					gui_Setting.A_SourceBGM.volume = _SoundOBJ._SoundDB.MusicVolume*Mathf.Clamp((BGM_Timer - Time.time)/BGM_TimeInterval, 0 ,1);
				}
			}
		}
	}
}
