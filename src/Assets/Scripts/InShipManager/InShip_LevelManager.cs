/*
 * Builds the in-ship battle scene as a coroutine in five phases separated by waits: mission and
 * obstacle objects, event-ally NPC waves, event-enemy NPC waves, the player's ally fleet, and
 * enemy waves. For a non-tutorial load event, each phase first rebuilds its wave list in
 * stageLevel from LevelMissionDB and the saved game data; otherwise the existing stageLevel lists
 * are spawned as they are. In the four ship phases, each prefab is found by name in shipOBJsData,
 * instantiated under a tagged wave-center object, initialized, parked under a shared WaitCenter
 * object, deactivated and paired with an NGUI follow-info widget. Spawned objects are recorded as
 * Ship_TargetOBJ entries in missionListData or in each wave's shipDatas, and updateSequence takes
 * nextSequence only after the last phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class InShip_LevelManager : MonoBehaviour
{
	/// <summary>
	/// Coroutine whose waitTime is the pause yielded after each of the five phases, so the scene
	/// fills in over five waitTime intervals plus the spawning work; nextSequence is stored in
	/// updateSequence only at the very end.
	/// </summary>
	private IEnumerator LevelInitializedSetting(int nextSequence, float waitTime)
	{
		// Creates the root holder before any spawning: its _InshipParentOBJ parents every wave
		// center, and its _FollowInfoParrentOBJ parents every follow-info widget created below.
		_RootOBJControl = new RootOBJControl (this);

		// Passed to every NPC, ally and enemy InitStatus call; it stays 0 unless the stage is a
		// non-tutorial load event, in which case it is the saved play distance.
		int WarpDistance = 0;
		if (!IsTutorial && IsLoadEvent)
		{
			WarpDistance = XmlSaveLoad.Game_Data.PlayDistance;
		}
		// Shared parking object: the body of every ship spawned in the NPC, ally and enemy phases
		// is reparented here before that ship's root is deactivated.
		GameObject WaitCenter = new GameObject ();
		WaitCenter.name = "WaitCenter";
		// Sits 2000 units above the origin, the same height used as the spawn y of those ships,
		// well above the y = 0 plane where mission objects are placed.
		WaitCenter.transform.position = Vector3.up * 2000;
		WaitCenter.transform.rotation = Quaternion.identity;

		// Counts the ships spawned in the current wave; it is reset at the start of each wave and
		// compared after each spawn with a per-phase limit (8 for NPC and enemy waves, 3 for the
		// ally fleet).
		int shipSpownCount = 0;

		// Mission and obstacle objects are generated only for non-tutorial load events; other
		// stages go straight to the first wait.
		if (!IsTutorial && IsLoadEvent)
		{
			// Holder for all mission and obstacle objects, tagged Mission and placed at the origin
			// under the in-ship parent.
			GameObject _waveCenter = new GameObject ();
			_waveCenter.transform.name = "MissionEnvironment";
			_waveCenter.tag = "Mission";
			_waveCenter.transform.parent = _RootOBJControl._InshipParentOBJ.transform;
			_waveCenter.transform.position = Vector3.zero;
			_waveCenter.transform.rotation = Quaternion.identity;

			// Each create point is tested against four point types from StageSetDB in turn, two
			// mission and two obstacle. A point whose Index equals several of these types is
			// processed once per match.
			for (int i = 0; i < LevelMissionDB.ObjectCreatePointStatusList.Count; i++)
			{
				ObjectCreatePointStatus tempObjectCreatePointStatus = LevelMissionDB.ObjectCreatePointStatusList [i];

				// tempIndex starts as the create-point type; a fixed point places one prefab named
				// exactly this, while any other point scatters a random cluster.
				string tempIndex = LevelMissionDB.StageSetDB.MissionCreatePointType01;
				if (tempObjectCreatePointStatus.Index == tempIndex)
				{
					if (tempObjectCreatePointStatus.FixType)
					{
						GameObject tempPF = null;

						// Linear search by name: the first missionOBJs entry whose shipName
						// matches wins, and a miss leaves tempPF null so nothing is spawned for
						// this point.
						for (int j = 0; j < shipOBJsData.missionOBJs.Length; j++)
						{
							if (shipOBJsData.missionOBJs[j].shipName == tempIndex)
							{
								tempPF = shipOBJsData.missionOBJs[j].shipOBJ;
								break;
							}
						}

						if (tempPF != null)
						{
							GameObject _shipOBJ;
							// PointX maps to world x and PointY to world z at height 0, with
							// identity rotation.
							_shipOBJ = Instantiate (tempPF, new Vector3 (tempObjectCreatePointStatus.PointX, 0, tempObjectCreatePointStatus.PointY), Quaternion.identity) as GameObject;
							_shipOBJ.transform.localScale = new Vector3 (tempObjectCreatePointStatus.ScaleX, 0, tempObjectCreatePointStatus.ScaleY);
							_shipOBJ.transform.parent = _waveCenter.transform;
							_shipOBJ.name = tempIndex;
							_shipOBJ.tag = "Mission";

							// Fixed objects are recorded with no InShip_Status reference and get
							// no follow-info widget, unlike the scattered objects below.
							missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, null));
						}
					}
					else
					{
						// Random.Range with int arguments excludes the upper bound, so the cluster
						// direction is a whole number of degrees from 0 to 359.
						int tempCreateAngle = (int)Random.Range (0, 360);
						// Cluster centre: a unit vector at that angle on the XZ plane, scaled by a
						// random radius from half of CreateMinDistance up to the midpoint of the
						// two distances plus 1. With CreateMinDistance 100 and CreateMaxDistance
						// 300, the radius falls in 50..201.
						Vector3 tempVec3 = new Vector3 (Mathf.Cos (tempCreateAngle * Mathf.PI / 180), 0f, Mathf.Sin (tempCreateAngle * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.CreateMinDistance * 0.5f, (tempObjectCreatePointStatus.CreateMinDistance + tempObjectCreatePointStatus.CreateMaxDistance) * 0.5f + 1f);

						// ObjectStatusList holds groups of object variants. A group is matched by
						// the MissionType and ObjectType of its first element, so every group
						// needs at least one element, and the break below means only the first
						// matching group is used.
						for (int j = 0; j < LevelMissionDB.ObjectStatusList.Count; j++)
						{
							if (tempObjectCreatePointStatus.MissionType == LevelMissionDB.ObjectStatusList [j] [0].MissionType && tempObjectCreatePointStatus.ObjectType == LevelMissionDB.ObjectStatusList [j] [0].ObjectType)
							{
								// The +1 offsets the exclusive upper bound of integer
								// Random.Range, so the count is inclusive at both ends:
								// MinPointCount 2 and MaxPointCount 4 yield 2, 3 or 4.
								int tempRandomCount = Random.Range (tempObjectCreatePointStatus.MinPointCount, tempObjectCreatePointStatus.MaxPointCount + 1);

								// The loop below reads one angle in degrees per object from this
								// list by index k, so it must hold at least tempRandomCount
								// values.
								List<float> tempAngles = RandomAngle (tempRandomCount);

								for (int k = 0; k < tempRandomCount; k++)
								{
									GameObject tempPF = null;
									// A variant from the matched group is picked at random for
									// each object, and repeats are allowed.
									int useObjectNum = Random.Range (0, LevelMissionDB.ObjectStatusList [j].Count);

									// Overwrites tempIndex with a built prefab name: a two-digit
									// MissionType, then a two-digit ObjectType, then the variant's
									// Index appended as is. MissionType 3, ObjectType 12 and Index
									// "05" give "031205"; values of 100 or more simply add digits.
									tempIndex = string.Empty;
									if (tempObjectCreatePointStatus.MissionType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.MissionType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.MissionType.ToString ();
									}

									if (tempObjectCreatePointStatus.ObjectType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.ObjectType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.ObjectType.ToString ();
									}

									tempIndex += LevelMissionDB.ObjectStatusList [j] [useObjectNum].Index;

									// A built name with no matching missionOBJs entry silently
									// skips that object, so fewer than tempRandomCount objects may
									// appear.
									for (int l = 0; l < shipOBJsData.missionOBJs.Length; l++)
									{
										if (shipOBJsData.missionOBJs[l].shipName == tempIndex)
										{
											tempPF = shipOBJsData.missionOBJs[l].shipOBJ;
											break;
										}
									}

									if (tempPF != null)
									{
										// Offset from the cluster centre along this object's
										// angle, with a radius from half of MinDistance to half of
										// MaxDistance plus 1; MinDistance 40 and MaxDistance 100
										// give 20..51.
										Vector3 usePoint = new Vector3 (Mathf.Cos (tempAngles[k] * Mathf.PI / 180), 0f, Mathf.Sin (tempAngles[k] * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.MinDistance * 0.5f, tempObjectCreatePointStatus.MaxDistance * 0.5f + 1f);

										GameObject _shipOBJ;
										// The object is rotated about Y by the same angle value
										// that set its offset, and it is placed under the mission
										// holder.
										_shipOBJ = Instantiate(tempPF, tempVec3 + usePoint, Quaternion.Euler(Vector3.up * tempAngles[k])) as GameObject;
										_shipOBJ.transform.parent = _waveCenter.transform;
										_shipOBJ.name = tempIndex;

										InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

										// Mission_OBJ is read from the status component's
										// shipBody, not from the root, and its InitStatus receives
										// the chosen variant's status record.
										Mission_OBJ MO = RefIS.shipBody.GetComponent("Mission_OBJ") as Mission_OBJ;
										MO.InitStatus (LDB, this, RefIS, LevelMissionDB.ObjectStatusList [j] [useObjectNum]);

										// Follow-info widgets are created under the shared follow
										// parent and take the body's tag. For mission objects,
										// only the ship follower is enabled and the UI-size
										// follower stays off.
										GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
										_FollowInfo.tag = RefIS.shipBody.tag;

										UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
										_UI_FollowInfo.LM = this;
										_UI_FollowInfo.IS = RefIS;

										_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
										_UI_FollowInfo.followComponentUI.gameObject.SetActive(false);

										_UI_FollowInfo.followShip = _shipOBJ.transform;

										_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
										_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
										_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

										// Scattered objects are recorded together with their
										// InShip_Status; the target and UI-size slots stay null.
										missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, RefIS));
									}
								}

								// Stops at the first matching group, so a later group with the
								// same MissionType and ObjectType is never used.
								break;
							}
						}
					}
				}

				// tempIndex must be reassigned here because the scattered branch above may have
				// overwritten it with built object names.
				tempIndex = LevelMissionDB.StageSetDB.MissionCreatePointType02;
				if (tempObjectCreatePointStatus.Index == tempIndex)
				{
					if (tempObjectCreatePointStatus.FixType)
					{
						GameObject tempPF = null;

						for (int j = 0; j < shipOBJsData.missionOBJs.Length; j++)
						{
							if (shipOBJsData.missionOBJs[j].shipName == tempIndex)
							{
								tempPF = shipOBJsData.missionOBJs[j].shipOBJ;
								break;
							}
						}

						if (tempPF != null)
						{
							GameObject _shipOBJ;
							_shipOBJ = Instantiate (tempPF, new Vector3 (tempObjectCreatePointStatus.PointX, 0, tempObjectCreatePointStatus.PointY), Quaternion.identity) as GameObject;
							_shipOBJ.transform.localScale = new Vector3 (tempObjectCreatePointStatus.ScaleX, 0, tempObjectCreatePointStatus.ScaleY);
							_shipOBJ.transform.parent = _waveCenter.transform;
							_shipOBJ.name = tempIndex;
							_shipOBJ.tag = "Mission";

							missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, null));
						}
					}
					else
					{
						int tempCreateAngle = (int)Random.Range (0, 360);
						Vector3 tempVec3 = new Vector3 (Mathf.Cos (tempCreateAngle * Mathf.PI / 180), 0f, Mathf.Sin (tempCreateAngle * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.CreateMinDistance * 0.5f, (tempObjectCreatePointStatus.CreateMinDistance + tempObjectCreatePointStatus.CreateMaxDistance) * 0.5f + 1f);

						for (int j = 0; j < LevelMissionDB.ObjectStatusList.Count; j++)
						{
							if (tempObjectCreatePointStatus.MissionType == LevelMissionDB.ObjectStatusList [j] [0].MissionType && tempObjectCreatePointStatus.ObjectType == LevelMissionDB.ObjectStatusList [j] [0].ObjectType)
							{
								int tempRandomCount = Random.Range (tempObjectCreatePointStatus.MinPointCount, tempObjectCreatePointStatus.MaxPointCount + 1);

								List<float> tempAngles = RandomAngle (tempRandomCount);

								for (int k = 0; k < tempRandomCount; k++)
								{
									GameObject tempPF = null;
									int useObjectNum = Random.Range (0, LevelMissionDB.ObjectStatusList [j].Count);

									tempIndex = string.Empty;
									if (tempObjectCreatePointStatus.MissionType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.MissionType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.MissionType.ToString ();
									}

									if (tempObjectCreatePointStatus.ObjectType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.ObjectType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.ObjectType.ToString ();
									}

									tempIndex += LevelMissionDB.ObjectStatusList [j] [useObjectNum].Index;

									for (int l = 0; l < shipOBJsData.missionOBJs.Length; l++)
									{
										if (shipOBJsData.missionOBJs[l].shipName == tempIndex)
										{
											tempPF = shipOBJsData.missionOBJs[l].shipOBJ;
											break;
										}
									}

									if (tempPF != null)
									{
										Vector3 usePoint = new Vector3 (Mathf.Cos (tempAngles[k] * Mathf.PI / 180), 0f, Mathf.Sin (tempAngles[k] * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.MinDistance * 0.5f, tempObjectCreatePointStatus.MaxDistance * 0.5f + 1f);

										GameObject _shipOBJ;
										_shipOBJ = Instantiate (tempPF, tempVec3 + usePoint, Quaternion.Euler (Vector3.up * tempAngles [k])) as GameObject;
										_shipOBJ.transform.parent = _waveCenter.transform;
										_shipOBJ.name = tempIndex;

										InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

										Mission_OBJ MO = RefIS.shipBody.GetComponent("Mission_OBJ") as Mission_OBJ;
										MO.InitStatus (LDB, this, RefIS, LevelMissionDB.ObjectStatusList [j] [useObjectNum]);

										GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
										_FollowInfo.tag = RefIS.shipBody.tag;

										UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
										_UI_FollowInfo.LM = this;
										_UI_FollowInfo.IS = RefIS;

										_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
										_UI_FollowInfo.followComponentUI.gameObject.SetActive(false);

										_UI_FollowInfo.followShip = _shipOBJ.transform;

										_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
										_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
										_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

										missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, RefIS));
									}
								}

								break;
							}
						}
					}
				}

				// Obstacle type 01 follows the mission-block path with one difference: after its
				// Mission_OBJ is set up, each scattered obstacle's InShip_Status is also
				// initialized with InitStatus(LDB, this, false).
				tempIndex = LevelMissionDB.StageSetDB.ObstacleCreatePointType01;
				if (tempObjectCreatePointStatus.Index == tempIndex)
				{
					if (tempObjectCreatePointStatus.FixType)
					{
						GameObject tempPF = null;

						for (int j = 0; j < shipOBJsData.missionOBJs.Length; j++)
						{
							if (shipOBJsData.missionOBJs[j].shipName == tempIndex)
							{
								tempPF = shipOBJsData.missionOBJs[j].shipOBJ;
								break;
							}
						}

						if (tempPF != null)
						{
							GameObject _shipOBJ;
							_shipOBJ = Instantiate (tempPF, new Vector3 (tempObjectCreatePointStatus.PointX, 0, tempObjectCreatePointStatus.PointY), Quaternion.identity) as GameObject;
							_shipOBJ.transform.localScale = new Vector3 (tempObjectCreatePointStatus.ScaleX, 0, tempObjectCreatePointStatus.ScaleY);
							_shipOBJ.transform.parent = _waveCenter.transform;
							_shipOBJ.name = tempIndex;
							_shipOBJ.tag = "Mission";

							missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, null));
						}
					}
					else
					{
						int tempCreateAngle = (int)Random.Range (0, 360);
						Vector3 tempVec3 = new Vector3 (Mathf.Cos (tempCreateAngle * Mathf.PI / 180), 0f, Mathf.Sin (tempCreateAngle * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.CreateMinDistance * 0.5f, (tempObjectCreatePointStatus.CreateMinDistance + tempObjectCreatePointStatus.CreateMaxDistance) * 0.5f + 1f);

						for (int j = 0; j < LevelMissionDB.ObjectStatusList.Count; j++)
						{
							if (tempObjectCreatePointStatus.MissionType == LevelMissionDB.ObjectStatusList [j] [0].MissionType && tempObjectCreatePointStatus.ObjectType == LevelMissionDB.ObjectStatusList [j] [0].ObjectType)
							{
								int tempRandomCount = Random.Range (tempObjectCreatePointStatus.MinPointCount, tempObjectCreatePointStatus.MaxPointCount + 1);

								List<float> tempAngles = RandomAngle (tempRandomCount);

								for (int k = 0; k < tempRandomCount; k++)
								{
									GameObject tempPF = null;
									int useObjectNum = Random.Range (0, LevelMissionDB.ObjectStatusList [j].Count);

									tempIndex = string.Empty;
									if (tempObjectCreatePointStatus.MissionType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.MissionType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.MissionType.ToString ();
									}

									if (tempObjectCreatePointStatus.ObjectType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.ObjectType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.ObjectType.ToString ();
									}

									tempIndex += LevelMissionDB.ObjectStatusList [j] [useObjectNum].Index;

									for (int l = 0; l < shipOBJsData.missionOBJs.Length; l++)
									{
										if (shipOBJsData.missionOBJs[l].shipName == tempIndex)
										{
											tempPF = shipOBJsData.missionOBJs[l].shipOBJ;
											break;
										}
									}

									if (tempPF != null)
									{
										Vector3 usePoint = new Vector3 (Mathf.Cos (tempAngles[k] * Mathf.PI / 180), 0f, Mathf.Sin (tempAngles[k] * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.MinDistance * 0.5f, tempObjectCreatePointStatus.MaxDistance * 0.5f + 1f);

										GameObject _shipOBJ;
										_shipOBJ = Instantiate(tempPF, tempVec3 + usePoint, Quaternion.Euler(Vector3.up * tempAngles[k])) as GameObject;
										_shipOBJ.transform.parent = _waveCenter.transform;
										_shipOBJ.name = tempIndex;

										InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

										Mission_OBJ MO = RefIS.shipBody.GetComponent("Mission_OBJ") as Mission_OBJ;
										MO.InitStatus (LDB, this, RefIS, LevelMissionDB.ObjectStatusList [j] [useObjectNum]);

										RefIS.InitStatus (LDB, this, false);

										GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
										_FollowInfo.tag = RefIS.shipBody.tag;

										UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
										_UI_FollowInfo.LM = this;
										_UI_FollowInfo.IS = RefIS;

										_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
										_UI_FollowInfo.followComponentUI.gameObject.SetActive(false);

										_UI_FollowInfo.followShip = _shipOBJ.transform;

										_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
										_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
										_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

										missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, RefIS));
									}
								}

								break;
							}
						}
					}
				}

				// Obstacle type 02 repeats the mission-block logic without the extra InShip_Status
				// initialization used for type 01.
				tempIndex = LevelMissionDB.StageSetDB.ObstacleCreatePointType02;
				if (tempObjectCreatePointStatus.Index == tempIndex)
				{
					if (tempObjectCreatePointStatus.FixType)
					{
						GameObject tempPF = null;

						for (int j = 0; j < shipOBJsData.missionOBJs.Length; j++)
						{
							if (shipOBJsData.missionOBJs[j].shipName == tempIndex)
							{
								tempPF = shipOBJsData.missionOBJs[j].shipOBJ;
								break;
							}
						}

						if (tempPF != null)
						{
							GameObject _shipOBJ;
							_shipOBJ = Instantiate (tempPF, new Vector3 (tempObjectCreatePointStatus.PointX, 0, tempObjectCreatePointStatus.PointY), Quaternion.identity) as GameObject;
							_shipOBJ.transform.localScale = new Vector3 (tempObjectCreatePointStatus.ScaleX, 0, tempObjectCreatePointStatus.ScaleY);
							_shipOBJ.transform.parent = _waveCenter.transform;
							_shipOBJ.name = tempIndex;
							_shipOBJ.tag = "Mission";


							missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, null));
						}
					}
					else
					{
						int tempCreateAngle = (int)Random.Range (0, 360);
						Vector3 tempVec3 = new Vector3 (Mathf.Cos (tempCreateAngle * Mathf.PI / 180), 0f, Mathf.Sin (tempCreateAngle * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.CreateMinDistance * 0.5f, (tempObjectCreatePointStatus.CreateMinDistance + tempObjectCreatePointStatus.CreateMaxDistance) * 0.5f + 1f);

						for (int j = 0; j < LevelMissionDB.ObjectStatusList.Count; j++)
						{
							if (tempObjectCreatePointStatus.MissionType == LevelMissionDB.ObjectStatusList [j] [0].MissionType && tempObjectCreatePointStatus.ObjectType == LevelMissionDB.ObjectStatusList [j] [0].ObjectType)
							{
								int tempRandomCount = Random.Range (tempObjectCreatePointStatus.MinPointCount, tempObjectCreatePointStatus.MaxPointCount + 1);

								List<float> tempAngles = RandomAngle (tempRandomCount);

								for (int k = 0; k < tempRandomCount; k++)
								{
									GameObject tempPF = null;
									int useObjectNum = Random.Range (0, LevelMissionDB.ObjectStatusList [j].Count);

									tempIndex = string.Empty;
									if (tempObjectCreatePointStatus.MissionType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.MissionType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.MissionType.ToString ();
									}

									if (tempObjectCreatePointStatus.ObjectType < 10)
									{
										tempIndex += "0" + tempObjectCreatePointStatus.ObjectType.ToString ();
									}
									else
									{
										tempIndex += tempObjectCreatePointStatus.ObjectType.ToString ();
									}

									tempIndex += LevelMissionDB.ObjectStatusList [j] [useObjectNum].Index;

									for (int l = 0; l < shipOBJsData.missionOBJs.Length; l++)
									{
										if (shipOBJsData.missionOBJs[l].shipName == tempIndex)
										{
											tempPF = shipOBJsData.missionOBJs[l].shipOBJ;
											break;
										}
									}

									if (tempPF != null)
									{
										Vector3 usePoint = new Vector3 (Mathf.Cos (tempAngles[k] * Mathf.PI / 180), 0f, Mathf.Sin (tempAngles[k] * Mathf.PI / 180)) * Random.Range (tempObjectCreatePointStatus.MinDistance * 0.5f, tempObjectCreatePointStatus.MaxDistance * 0.5f + 1f);

										GameObject _shipOBJ;
										_shipOBJ = Instantiate(tempPF, tempVec3 + usePoint, Quaternion.Euler(Vector3.up * tempAngles[k])) as GameObject;
										_shipOBJ.transform.parent = _waveCenter.transform;
										_shipOBJ.name = tempIndex;

										InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

										Mission_OBJ MO = RefIS.shipBody.GetComponent("Mission_OBJ") as Mission_OBJ;
										MO.InitStatus (LDB, this, RefIS, LevelMissionDB.ObjectStatusList [j] [useObjectNum]);

										GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
										_FollowInfo.tag = RefIS.shipBody.tag;

										UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
										_UI_FollowInfo.LM = this;
										_UI_FollowInfo.IS = RefIS;

										_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
										_UI_FollowInfo.followComponentUI.gameObject.SetActive(false);

										_UI_FollowInfo.followShip = _shipOBJ.transform;

										_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
										_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
										_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

										missionListData.Add (new Ship_TargetOBJ (_shipOBJ, null, null, RefIS));
									}
								}

								break;
							}
						}
					}
				}
			}
		}

		// Each phase ends with a yield of waitTime and a print of Time.time, which marks the phase
		// boundaries in the log.
		yield return new WaitForSeconds (waitTime);
		print ("LevelInitializedSetting Mission Environment End : " + Time.time);

		// For load events, the event-ally list is cleared and replaced by a single wave built from
		// the stage settings.
		if (!IsTutorial && IsLoadEvent)
		{
			stageLevel.eventAllyLevel.Clear ();

			StageWave tempWaveData = new StageWave ();
			tempWaveData.waveProgressOption.waveType = 0;
			tempWaveData.waveProgressOption.waveRequirements = 16;
			tempWaveData.waveSpownPointMix = false;
			tempWaveData.waveSpownPointType = 0;
			// The two NPC indices are strings parsed with int.Parse, which throws on non-numeric
			// text; an index that parses to 0 is skipped at spawn time.
			tempWaveData.createShip.Add (new ShipCount (int.Parse(LevelMissionDB.StageSetDB.MissionUserNpcIndex01), LevelMissionDB.StageSetDB.MissionUserNpcCount01));
			tempWaveData.createShip.Add (new ShipCount (int.Parse(LevelMissionDB.StageSetDB.MissionUserNpcIndex02), LevelMissionDB.StageSetDB.MissionUserNpcCount02));

			stageLevel.eventAllyLevel.Add (tempWaveData);
		}

		// Spawns every event-ally wave, whether the list was built above or came with the stage,
		// under one Player-tagged wave center per wave.
		for (int i = 0; i < stageLevel.eventAllyLevel.Count; i++)
		{
			GameObject _waveCenter = new GameObject ();
			_waveCenter.transform.position = Vector3.zero;
			// Names carry the wave index as a prefix, so wave 1 gets "1AllyNpcWaveCenter".
			_waveCenter.transform.name = i + "AllyNpcWaveCenter";
			_waveCenter.tag = "Player";
			_waveCenter.transform.parent = _RootOBJControl._InshipParentOBJ.transform;

			shipSpownCount = 0;

			for (int j = 0; j < stageLevel.eventAllyLevel [i].createShip.Count; j++)
			{
				// A ship code of 0 marks an empty entry and spawns nothing.
				if (stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum == 0)
					continue;

				int Category = 0;
				int Type = 0;
				int Num = 0;

				GameObject tempPF = null;

				for (int k = 0; k < shipOBJsData.allyShips.Length; k++)
				{
					// Empty prefab names are skipped before int.Parse, which would throw on them;
					// every other allyShips name must be numeric.
					if (shipOBJsData.allyShips[k].shipName == string.Empty)
						continue;

					// Prefabs are matched by numeric value, so a prefab named "010203" matches
					// code 10203.
					if (stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum == int.Parse (shipOBJsData.allyShips [k].shipName))
					{
						tempPF = shipOBJsData.allyShips[k].shipOBJ;

						// Ship codes pack three decimal fields: code / 10000, then the middle two
						// digits, then the last two. Code 10203 gives Category 1, Type 2 and Num
						// 3; code 123456 gives 12, 34 and 56.
						Category = stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum / 10000;
						Type = (stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum/ 100) % 100;
						Num = stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum % 100;
						break;
					}
				}

				// The name is computed even when no prefab matched, with Category, Type and Num
				// still 0, but it is only used when tempPF is set.
				string tempName = NameSetting (Category, Type, Num);

				if (tempPF != null)
				{
					for (int k = 0; k < stageLevel.eventAllyLevel[i].createShip[j].shipCount; k++)
					{
						GameObject _shipOBJ;
						// Each ship starts at a random whole-number x and z in -1000..999 at
						// WaitCenter's height, with zero rotation.
						_shipOBJ = Instantiate(tempPF, new Vector3(Random.Range(-1000, 1000), WaitCenter.transform.position.y, Random.Range(-1000, 1000)), Quaternion.Euler(Vector3.zero)) as GameObject;
						_shipOBJ.name = tempName;
						_shipOBJ.transform.parent = _waveCenter.transform;

						InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

						User_Ship US = RefIS.shipBody.GetComponent<User_Ship>();
						// User_Ship sits on the body and receives the ship code as a decimal
						// string together with the warp distance.
						US.InitStatus(LDB, this, RefIS, stageLevel.eventAllyLevel [i].createShip [j].shipCodeNum.ToString (), WarpDistance);
						// InitStatus runs first. The body is then moved from the wave-center
						// hierarchy to WaitCenter, and only after that is the root deactivated, so
						// the body's parent is the active WaitCenter while the root stays
						// inactive.
						RefIS.shipBody.transform.parent = WaitCenter.transform;

						RefIS.gameObject.SetActive(false);

						GameObject _targetOBJ = RefIS.SMC.mainTargetInfo.objInfo.gameObject;
						GameObject _uiSizeOBJ = RefIS.SMC.shipScale;

						// NPC allies move and use skills on their own.
						RefIS.IsAutoMove = true;
						RefIS.IsAutoSkill = true;

						// The NPC follow-info widget enables both the ship follower and the
						// UI-size follower, and the UI-size follower tracks SMC.shipScale.
						GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
						_FollowInfo.tag = RefIS.shipBody.tag;

						UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
						_UI_FollowInfo.LM = this;
						_UI_FollowInfo.IS = RefIS;

						_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
						_UI_FollowInfo.followComponentUI.gameObject.SetActive(true);

						_UI_FollowInfo.followShip = _shipOBJ.transform;
						_UI_FollowInfo.followUI = _uiSizeOBJ.transform;

						_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
						_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
						_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

						_UI_FollowInfo.followComponentUI.target = _uiSizeOBJ.transform;
						_UI_FollowInfo.followComponentUI.gameCamera = mainCam;
						_UI_FollowInfo.followComponentUI.uiCamera = gui_Setting.uiCamera;

						// Each wave's shipDatas gets one entry per spawned ship in spawn order,
						// carrying the root, the main target object, the UI-size object and the
						// status component.
						stageLevel.eventAllyLevel [i].shipDatas.Add (new Ship_TargetOBJ (_shipOBJ, _targetOBJ, _uiSizeOBJ, RefIS));

						// The counter is shared by all entries of this wave and is checked only
						// after a spawn; reaching 8 ends the loop for the current entry.
						shipSpownCount++;
						if (shipSpownCount >= 8)
						{
							break;
						}
					}
				}
			}
		}

		yield return new WaitForSeconds (waitTime);
		print ("LevelInitializedSetting Ally NPC Level End : " + Time.time);

		// For load events, the event-enemy list becomes waveCount copies of one wave, each with
		// the same NPC entry and NextWaveCount01 as its requirement.
		if (!IsTutorial && IsLoadEvent)
		{
			stageLevel.eventEnemyLevel.Clear ();

			// The number of waves is drawn between EnemyNpcMinCount01 and EnemyNpcMaxCount01; a
			// draw of 0 leaves the list empty, and no event enemies spawn.
			int waveCount = Random.Range (LevelMissionDB.StageSetDB.EnemyNpcMinCount01, LevelMissionDB.StageSetDB.EnemyNpcMaxCount01);

			for (int i = 0; i < waveCount; i++)
			{
				StageWave tempWaveData = new StageWave ();
				tempWaveData.waveProgressOption.waveType = 0;
				tempWaveData.waveProgressOption.waveRequirements = LevelMissionDB.StageSetDB.NextWaveCount01;
				tempWaveData.waveSpownPointMix = false;
				tempWaveData.waveSpownPointType = 0;
				tempWaveData.createShip.Add (new ShipCount (int.Parse(LevelMissionDB.StageSetDB.MissionEnemyNpcIndex01), LevelMissionDB.StageSetDB.MissionEnemyNpcCount01));

				stageLevel.eventEnemyLevel.Add (tempWaveData);
			}
		}

		// Event-enemy waves spawn like event-ally waves, but they take prefabs from enemyShips,
		// sit under Enemy_Ship-tagged centers and initialize an Enemy_Ship component on the body.
		for (int i = 0; i < stageLevel.eventEnemyLevel.Count; i++)
		{
			GameObject _waveCenter = new GameObject ();
			_waveCenter.transform.position = Vector3.zero;
			_waveCenter.transform.name = i + "EnemyNpcWaveCenter";
			_waveCenter.tag = "Enemy_Ship";
			_waveCenter.transform.parent = _RootOBJControl._InshipParentOBJ.transform;

			shipSpownCount = 0;

			for (int j = 0; j < stageLevel.eventEnemyLevel [i].createShip.Count; j++)
			{
				if (stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum == 0)
					continue;

				int Category = 0;
				int Type = 0;
				int Num = 0;

				GameObject tempPF = null;

				for (int k = 0; k < shipOBJsData.enemyShips.Length; k++)
				{
					if (shipOBJsData.enemyShips[k].shipName == string.Empty)
						continue;

					if (stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum == int.Parse (shipOBJsData.enemyShips [k].shipName))
					{
						tempPF = shipOBJsData.enemyShips[k].shipOBJ;

						Category = stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum / 10000;
						Type = (stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum/ 100) % 100;
						Num = stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum % 100;
						break;
					}
				}

				string tempName = NameSetting (Category, Type, Num);

				if (tempPF != null)
				{
					for (int k = 0; k < stageLevel.eventEnemyLevel[i].createShip[j].shipCount; k++)
					{
						GameObject _shipOBJ;
						_shipOBJ = Instantiate(tempPF, new Vector3(Random.Range(-1000, 1000), WaitCenter.transform.position.y, Random.Range(-1000, 1000)), Quaternion.Euler(Vector3.zero)) as GameObject;
						_shipOBJ.name = tempName;
						_shipOBJ.transform.parent = _waveCenter.transform;

						InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

						Enemy_Ship ES = RefIS.shipBody.GetComponent<Enemy_Ship>();
						ES.InitStatus(LDB, this, RefIS, stageLevel.eventEnemyLevel [i].createShip [j].shipCodeNum.ToString (), WarpDistance);
						RefIS.shipBody.transform.parent = WaitCenter.transform;

						RefIS.gameObject.SetActive(false);

						GameObject _targetOBJ = RefIS.SMC.mainTargetInfo.objInfo.gameObject;
						GameObject _uiSizeOBJ = RefIS.SMC.shipScale;

						RefIS.IsAutoMove = true;
						RefIS.IsAutoSkill = true;

						GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
						_FollowInfo.tag = RefIS.shipBody.tag;

						UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent("UI_FollowInfo") as UI_FollowInfo;
						_UI_FollowInfo.LM = this;
						_UI_FollowInfo.IS = RefIS;

						_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
						_UI_FollowInfo.followComponentUI.gameObject.SetActive(true);

						_UI_FollowInfo.followShip = _shipOBJ.transform;
						_UI_FollowInfo.followUI = _uiSizeOBJ.transform;

						_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
						_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
						_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

						_UI_FollowInfo.followComponentUI.target = _uiSizeOBJ.transform;
						_UI_FollowInfo.followComponentUI.gameCamera = mainCam;
						_UI_FollowInfo.followComponentUI.uiCamera = gui_Setting.uiCamera;

						// The same per-wave shipDatas bookkeeping as the ally NPC phase, one entry
						// per spawned ship.
						stageLevel.eventEnemyLevel [i].shipDatas.Add (new Ship_TargetOBJ (_shipOBJ, _targetOBJ, _uiSizeOBJ, RefIS));

						shipSpownCount++;
						if (shipSpownCount >= 8)
						{
							break;
						}
					}
				}
			}
		}

		yield return new WaitForSeconds (waitTime);
		print ("LevelInitializedSetting Enemy NPC Level End : " + Time.time);

		// For load events, the ally fleet is rebuilt from the saved FinalShip slots with one
		// createShip entry per slot, so slot j lines up with createShip[j].
		if (!IsTutorial && IsLoadEvent)
		{
			stageLevel.allyLevel.Clear ();

			StageWave tempWaveData = new StageWave ();
			tempWaveData.waveProgressOption.waveType = 0;
			tempWaveData.waveProgressOption.waveRequirements = 0;
			tempWaveData.waveSpownPointMix = false;
			tempWaveData.waveSpownPointType = 0;

			for (int i = 0; i < XmlSaveLoad.Game_Data.FinalShip.Length; i++)
			{
				ShipCount tempShipCount = new ShipCount ();

				// A slot holding a negative value or an index past the end of ShipInfo is set to
				// -1 in the save data and becomes an empty entry with code 0. AddLoadData still
				// gets a blank ShipInfomation, so it is called once for every slot, in slot order.
				if (XmlSaveLoad.Game_Data.FinalShip [i] < 0)
				{
					XmlSaveLoad.Game_Data.FinalShip [i] = -1;
					tempShipCount.shipCodeNum = 0;

					InShip_ComboMissionData.CMD.LoadData.AddLoadData (XmlSaveLoad.Game_Data.FinalShip [i], new ShipInfomation ());
				}
				else if (XmlSaveLoad.Game_Data.FinalShip [i] >= XmlSaveLoad.Game_Data.ShipInfo.Count)
				{
					XmlSaveLoad.Game_Data.FinalShip [i] = -1;
					tempShipCount.shipCodeNum = 0;

					InShip_ComboMissionData.CMD.LoadData.AddLoadData (XmlSaveLoad.Game_Data.FinalShip [i], new ShipInfomation ());
				}
				else
				{
					// A valid slot takes its ship code from the saved ship's ShipIndex string and
					// passes that saved ShipInfomation to AddLoadData.
					tempShipCount.shipCodeNum = int.Parse (XmlSaveLoad.Game_Data.ShipInfo [XmlSaveLoad.Game_Data.FinalShip [i]].ShipIndex);

					InShip_ComboMissionData.CMD.LoadData.AddLoadData (XmlSaveLoad.Game_Data.FinalShip [i], XmlSaveLoad.Game_Data.ShipInfo [XmlSaveLoad.Game_Data.FinalShip[i]]);
				}

				tempWaveData.createShip.Add (tempShipCount);
			}

			stageLevel.allyLevel.Add (tempWaveData);
		}

		// The ally fleet uses a single Player-tagged wave center, which also becomes controlRoot.
		GameObject _waveCenter1 = new GameObject ();
		_waveCenter1.transform.position = Vector3.zero;
		_waveCenter1.transform.name = "AllyWaveCenter";
		_waveCenter1.tag = "Player";
		_waveCenter1.transform.parent = _RootOBJControl._InshipParentOBJ.transform;
		controlRoot = _waveCenter1.transform;

		shipSpownCount = 0;

		// Only allyLevel[0] is spawned, so the list must hold at least one wave even when it was
		// not rebuilt above.
		for (int j = 0; j < stageLevel.allyLevel[0].createShip.Count; j++)
		{
			// An empty slot still adds a blank Ship_TargetOBJ, which keeps shipDatas indices
			// aligned with createShip indices; for load events, ConvertUserShipData is also called
			// with a null status and a blank ShipInfomation.
			if (stageLevel.allyLevel [0].createShip [j].shipCodeNum == 0)
			{
				stageLevel.allyLevel[0].shipDatas.Add(new Ship_TargetOBJ());
				if (IsLoadEvent)
				{
					InShip_ComboMissionData.CMD.LoadData.ConvertUserShipData (null, new ShipInfomation ());
				}
				continue;
			}

			int Category = 0;
			int Type = 0;
			int Num = 0;

			GameObject tempPF = null;

			// Same numeric prefab lookup and code split as the NPC phases, here over allyShips.
			for (int k = 0; k < shipOBJsData.allyShips.Length; k++)
			{
				if (shipOBJsData.allyShips[k].shipName == string.Empty)
					continue;

				if (stageLevel.allyLevel [0].createShip [j].shipCodeNum == int.Parse (shipOBJsData.allyShips [k].shipName))
				{
					tempPF = shipOBJsData.allyShips[k].shipOBJ;

					Category = stageLevel.allyLevel [0].createShip [j].shipCodeNum / 10000;
					Type = (stageLevel.allyLevel [0].createShip [j].shipCodeNum/ 100) % 100;
					Num = stageLevel.allyLevel [0].createShip [j].shipCodeNum % 100;
					break;
				}
			}

			string tempName = NameSetting (Category, Type, Num);

			if (tempPF != null)
			{
				GameObject _shipOBJ;
				_shipOBJ = Instantiate(tempPF, new Vector3(Random.Range(-1000, 1000), WaitCenter.transform.position.y, Random.Range(-1000, 1000)), Quaternion.Euler(Vector3.zero)) as GameObject;
				_shipOBJ.name = tempName;
				_shipOBJ.transform.parent = _waveCenter1.transform;

				InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

				User_Ship US = RefIS.shipBody.GetComponent<User_Ship>();
				US.InitStatus(LDB, this, RefIS, stageLevel.allyLevel [0].createShip [j].shipCodeNum.ToString (), WarpDistance);
				RefIS.shipBody.transform.parent = WaitCenter.transform;

				RefIS.gameObject.SetActive(false);

				// For non-tutorial load events, the saved data for slot j, read from ShipInfoList
				// by the same index, is applied to the new ship, and ComboStatusLoad runs after
				// each conversion.
				if (!IsTutorial && IsLoadEvent)
				{
					InShip_ComboMissionData.CMD.LoadData.ConvertUserShipData (RefIS, InShip_ComboMissionData.CMD.LoadData.ShipInfoList[j]);
					InShip_ComboMissionData.CMD.ComboStatusLoad ();
				}

				GameObject _targetOBJ = RefIS.SMC.mainTargetInfo.objInfo.gameObject;
				GameObject _uiSizeOBJ = RefIS.SMC.shipScale;

				// The fixed ally UI slot j is bound to this ship, so bb_AllyUnitStatus needs an
				// element for every slot index that reaches this point.
				UI_AllyShipInteractive tempAST = gui_Setting.bb_AllyUnitStatus [j];
				tempAST.IS = RefIS;

				GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
				_FollowInfo.tag = RefIS.shipBody.tag;

				UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent<UI_FollowInfo>();
				_UI_FollowInfo.LM = this;
				_UI_FollowInfo.IS = RefIS;

				_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
				// Player allies get the full widget: ship, main-target and UI-size followers, plus
				// the uiLiner object.
				_UI_FollowInfo.followComponentTarget.gameObject.SetActive(true);
				_UI_FollowInfo.followComponentUI.gameObject.SetActive(true);

				_UI_FollowInfo.uiLiner.gameObject.SetActive (true);

				_UI_FollowInfo.followShip = _shipOBJ.transform;
				_UI_FollowInfo.followTarget = _targetOBJ.transform;
				_UI_FollowInfo.followUI = _uiSizeOBJ.transform;

				_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
				_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
				_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

				_UI_FollowInfo.followComponentTarget.target = _targetOBJ.transform;
				_UI_FollowInfo.followComponentTarget.gameCamera = mainCam;
				_UI_FollowInfo.followComponentTarget.uiCamera = gui_Setting.uiCamera;

				_UI_FollowInfo.followComponentUI.target = _uiSizeOBJ.transform;
				_UI_FollowInfo.followComponentUI.gameCamera = mainCam;
				_UI_FollowInfo.followComponentUI.uiCamera = gui_Setting.uiCamera;

				Ship_TargetOBJ _Ship_TargetOBJ = new Ship_TargetOBJ (_shipOBJ, _targetOBJ, _uiSizeOBJ, RefIS);
				stageLevel.allyLevel [0].shipDatas.Add (_Ship_TargetOBJ);

				// The first ally spawned while shipTargetPos is still Vector3.zero becomes the
				// selected ship, and its spawn position becomes the target position; later allies
				// leave the selection unchanged.
				if (selectStatus.shipTargetPos == Vector3.zero)
				{
					selectStatus.selectShip_TargetOBJ = _Ship_TargetOBJ;
					selectStatus.shipTargetPos = _shipOBJ.transform.position;
				}

				// Unlike the NPC waves, reaching 3 ends the whole slot loop, so at most three
				// allies spawn and later slots get neither a ship nor a placeholder entry.
				shipSpownCount++;
				if (shipSpownCount >= 3)
				{
					break;
				}
			}
		}

		yield return new WaitForSeconds (waitTime);
		print ("LevelInitializedSetting Ally Level End : " + Time.time);

		// For load events, each WaveDBStatusList record becomes one enemy wave, and each enemy
		// index in it becomes a one-ship entry.
		if (!IsTutorial && IsLoadEvent)
		{
			stageLevel.enemyLevel.Clear ();

			for (int i = 0; i < LevelMissionDB.WaveDBStatusList.Count; i++)
			{
				StageWave tempWaveData = new StageWave ();
				tempWaveData.waveProgressOption.waveType = 0;
				tempWaveData.waveProgressOption.waveRequirements = 0;
				tempWaveData.waveSpownPointMix = false;
				tempWaveData.waveSpownPointType = 0;

				for (int j = 0; j < LevelMissionDB.WaveDBStatusList [i].EnemyIndexList.Count; j++)
				{
					// Each entry has a count of 1, so a record with three indices yields three
					// entries of one ship each.
					tempWaveData.createShip.Add (new ShipCount (int.Parse (LevelMissionDB.WaveDBStatusList [i].EnemyIndexList [j]), 1));
				}

				stageLevel.enemyLevel.Add (tempWaveData);
			}
		}

		// Main enemy waves spawn like the event-enemy waves, under centers named by index, such as
		// "0EnemyWaveCenter".
		for (int i = 0; i < stageLevel.enemyLevel.Count; i++)
		{
			GameObject _waveCenter = new GameObject ();
			_waveCenter.transform.position = Vector3.zero;
			_waveCenter.transform.name = i + "EnemyWaveCenter";
			_waveCenter.tag = "Enemy_Ship";
			_waveCenter.transform.parent = _RootOBJControl._InshipParentOBJ.transform;

			shipSpownCount = 0;

			for (int j = 0; j < stageLevel.enemyLevel [i].createShip.Count; j++)
			{
				if (stageLevel.enemyLevel [i].createShip [j].shipCodeNum == 0)
					continue;

				int Category = 0;
				int Type = 0;
				int Num = 0;

				GameObject tempPF = null;

				for (int k = 0; k < shipOBJsData.enemyShips.Length; k++)
				{
					if (shipOBJsData.enemyShips[k].shipName == string.Empty)
						continue;

					if (stageLevel.enemyLevel [i].createShip [j].shipCodeNum == int.Parse (shipOBJsData.enemyShips [k].shipName))
					{
						tempPF = shipOBJsData.enemyShips[k].shipOBJ;

						Category = stageLevel.enemyLevel [i].createShip [j].shipCodeNum / 10000;
						Type = (stageLevel.enemyLevel [i].createShip [j].shipCodeNum/ 100) % 100;
						Num = stageLevel.enemyLevel [i].createShip [j].shipCodeNum % 100;
						break;
					}
				}

				if (tempPF != null)
				{
					for (int k = 0; k < stageLevel.enemyLevel[i].createShip[j].shipCount; k++)
					{
						// In this phase NameSetting runs once per spawned ship instead of once per
						// entry.
						string tempName = NameSetting (Category, Type, Num);

						GameObject _shipOBJ;
						_shipOBJ = Instantiate(tempPF, new Vector3(Random.Range(-1000, 1000), WaitCenter.transform.position.y, Random.Range(-1000, 1000)), Quaternion.Euler(Vector3.zero)) as GameObject;
						_shipOBJ.name = tempName;
						_shipOBJ.transform.parent = _waveCenter.transform;

						InShip_Status RefIS = _shipOBJ.GetComponent<InShip_Status>();

						Enemy_Ship ES = RefIS.shipBody.GetComponent<Enemy_Ship>();
						ES.InitStatus(LDB, this, RefIS, stageLevel.enemyLevel [i].createShip [j].shipCodeNum.ToString (), WarpDistance);
						RefIS.shipBody.transform.parent = WaitCenter.transform;

						RefIS.gameObject.SetActive(false);

						GameObject _targetOBJ = RefIS.SMC.mainTargetInfo.objInfo.gameObject;
						GameObject _uiSizeOBJ = RefIS.SMC.shipScale;

						RefIS.IsAutoMove = true;
						RefIS.IsAutoSkill = true;

						GameObject _FollowInfo = NGUITools.AddChild(_RootOBJControl._FollowInfoParrentOBJ, gui_Setting.FollowInfo);
						_FollowInfo.tag = RefIS.shipBody.tag;

						UI_FollowInfo _UI_FollowInfo = _FollowInfo.GetComponent<UI_FollowInfo>();
						_UI_FollowInfo.LM = this;
						_UI_FollowInfo.IS = RefIS;

						_UI_FollowInfo.followComponentShip.gameObject.SetActive(true);
						_UI_FollowInfo.followComponentUI.gameObject.SetActive(true);

						_UI_FollowInfo.followShip = _shipOBJ.transform;
						_UI_FollowInfo.followUI = _uiSizeOBJ.transform;

						_UI_FollowInfo.followComponentShip.target = _shipOBJ.transform;
						_UI_FollowInfo.followComponentShip.gameCamera = mainCam;
						_UI_FollowInfo.followComponentShip.uiCamera = gui_Setting.uiCamera;

						_UI_FollowInfo.followComponentUI.target = _uiSizeOBJ.transform;
						_UI_FollowInfo.followComponentUI.gameCamera = mainCam;
						_UI_FollowInfo.followComponentUI.uiCamera = gui_Setting.uiCamera;

						// The main enemy waves fill their shipDatas the same way, one entry per
						// spawned ship in spawn order.
						stageLevel.enemyLevel [i].shipDatas.Add (new Ship_TargetOBJ (_shipOBJ, _targetOBJ, _uiSizeOBJ, RefIS));

						shipSpownCount++;
						if (shipSpownCount >= 8)
						{
							break;
						}
					}
				}
			}
		}

		yield return new WaitForSeconds (waitTime);
		print ("LevelInitializedSetting Enemy Level End : " + Time.time);


		print ("LevelInitializedSetting End : " + Time.time);
		// The next sequence is stored only here; until then, updateSequence keeps its old value
		// across every yield above.
		updateSequence = nextSequence;
	}
}
