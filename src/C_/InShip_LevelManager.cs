/*
 * Builds a hexagonal grid of unit-spaced warp slots, filters it against nearby obstacles to pick
 * free spawn positions, and drives the arrival of queued ships with pooled warp effects.
 * LevelAddReady is the entry point: it collects ready entries from WarpReadyDataStack, asks
 * LM._WarpPointHexagonType (a WarpPoint) for positions through WarpAreaObstacleCheck, which hands
 * off to SelectWarpPoint, then places and activates each ship and shows a WarpEff effect.
 * WarpHexagonAreaLayerCreate must run before any point check, since selection only walks
 * InstantWarpPoint. Positions leave WarpPoint in the local space of the warp root and are applied
 * as localPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InShip_LevelManager : MonoBehaviour
{

    //포인터
    [System.Serializable]
    public class Pointer
    {
        public Ray ray;
        public RaycastHit[] pointerInfo;
    }

    //워프지점을 일정 패턴으로 생성하기 위한 클래스
    public class WarpPoint
    {

        /// <summary>
        /// Ring count from the last WarpHexagonAreaLayerCreate call; both WarpAreaObstacleCheck
        /// overloads scale their obstacle search radius by it, while SelectWarpPoint does not read
        /// it.
        /// </summary>
        int LayerCount = 0;
        /// <summary>
        /// Pattern points in unit spacing, centre first; they are scaled by (LargestVolume * 2) +
        /// VolumeCorrection at selection time, so one pattern serves ships of any size.
        /// </summary>
        List<Vector3> InstantWarpPoint = new List<Vector3>();
        /// <summary>
        /// Padding added to spacing and clearance: with LargestVolume 20 the slot spacing is 20 * 2
        /// + 10 = 50, and each obstacle keeps points 20 + 10 = 30 units beyond its radius.
        /// </summary>
        int VolumeCorrection = 10;

        //워프 지점을 어떻게 만들지를 생각하고, 어느정도의 크기로 만들것인지 정한다. LayerCount로 할 것.
        public void WarpHexagonAreaLayerCreate(int LayerCount)
        {
            // Rings 0 to LayerCount - 1 are built: ring 0 is one point and ring i adds 6 * i
            // points, so LayerCount 3 yields 1 + 6 + 12 = 19 points. The list is not cleared
            // first, so each call adds to the points already there.
            this.LayerCount = LayerCount;
            int ArrayStrolationValue = 0;

            for (int i = 0; i < LayerCount; i++)
            {

                //중앙점의 경우, 그냥 빼버린다.
                if (i == 0)
                {
                    // Ring 0 is added by hand because the inner j loop below runs zero times when
                    // i is 0 and would add nothing.
                    InstantWarpPoint.Add(Vector3.zero);
                    continue;
                }

                // Insert position for every point of ring i: ring 1 uses 1, ring 2 uses 7, ring 3
                // uses 13. All points of a ring go to this same index, so each later insert pushes
                // the earlier ones back and the ring's points end up in reverse order of
                // generation.
                ArrayStrolationValue = 1 + ((i - 1) * 6);

                for (int z = 0; z < 6; z++)
                {

                    // Corner angles in degrees: 30, 90, 150, 210, 270, 330 for z = 0 to 5.
                    float XAsisPointValue = 30 + (z * 60);
                    // Corner z of ring i at distance i from the centre; for i = 2, z = 0 it is
                    // (1.732, 0, 1).
                    Vector3 OutlineValue = new Vector3(Mathf.Cos((XAsisPointValue) * (Mathf.PI / 180f)), 0, Mathf.Sin((XAsisPointValue) * (Mathf.PI / 180f))) * (i);

                    for (int j = 0; j < i; j++)
                    {

                        // The angle drops another 120 degrees on each pass, so offset j points at
                        // the corner angle minus 120 * (j + 1) degrees.
                        XAsisPointValue -= 120;

                        // Step of length j, zero for j = 0 so the corner itself comes first; for i
                        // = 2, z = 0, j = 1 the angle is -210 degrees and the point is (1.732, 0,
                        // 1) + (-0.866, 0, 0.5) = (0.866, 0, 1.5).
                        Vector3 InnerlineValue = new Vector3(Mathf.Cos((XAsisPointValue) * (Mathf.PI / 180f)), 0, Mathf.Sin((XAsisPointValue) * (Mathf.PI / 180f))) * (j);

                        //중앙 바깥쪽으로 가기 위한, 배열의 계산은

                        //새로운 레이어가 오기 전의 배열의 값 + ((새로운 레이어의 레이어 수 - 1) * 6) 부터 했을 때,
                        //폭은 1을 + 해주되, 각각 사이의 모든 레이어의 공식을 고려하면, 마지막에는 결국 1 + (새로운 레이어의 레이어 수 - 1) * 6 - 1 이 됨.
                        //해당 공식을 고려하면

                        //ex) Layer0 Index 0
                        //ex) Layer1 Index 1,2,3,4,5,6
                        //ex) Layer2 Index 7,8,9,10,11,12 12,13,14,15,16,17
                        //ex) Layer3 Index 18,19,20,21,22,23  23,24,25,26,27,28  28,29,30,31,32,33,34,...
                        //ex) Layer4 Index 35,36,37,38,39,40  40,41,42,43,44,45  45,46,47,48,49,50,51,52,...

                        InstantWarpPoint.Insert(ArrayStrolationValue, OutlineValue + InnerlineValue);

                    }
                }
            }
        }

        /// <summary>
        /// Counts the entries that have a shipStatus and finds the largest max_Volume among them,
        /// then gathers nearby obstacles and passes everything to SelectWarpPoint. Entries with a
        /// null shipStatus get no point and do not affect spacing.
        /// </summary>
        public List<Vector3> WarpAreaObstacleCheck(Transform WarpAreaRoot, List<Ship_TargetOBJ> checkListData, List<InShip_Status> obstacleMergeListData)
        {
            //받은 오브젝트로부터 생성할 숫자를 체크하기, 그리고 가장 큰 오브젝트의 사이즈를 체크할 것
            int PointSelectCount = 0;
            // Stays 0 when no entry has a shipStatus; then the search limit is 0 and slot spacing
            // is only VolumeCorrection.
            float LargestVolume = 0;

            for (int i = 0; i < checkListData.Count; i++)
            {

                if (checkListData[i].shipStatus == null)
                {
                    continue;
                }

                PointSelectCount++;

                //가장 큰 오브젝트 체크
                if (LargestVolume < checkListData[i].shipStatus.max_Volume)
                {
                    LargestVolume = checkListData[i].shipStatus.max_Volume;
                }
            }

            //현재 인덱스 계산
            Vector3 InstantIndexCenter = WarpAreaRoot.position;

            //현재 인덱스 한계치 계산
            float CurrentLimit = ((LayerCount * 2) - 1) * LargestVolume;

            // Index-aligned lists: entry j holds one obstacle's centre in the warp root's local
            // space and its radius.
            List<Vector3> ObjectCenterArray = new List<Vector3>();
            List<float> ObjectRangeArray = new List<float>();

            // An obstacle is kept when its distance to the root minus its radius is below
            // (LayerCount * 2 - 1) * LargestVolume; for LayerCount 3 and LargestVolume 20 the
            // limit is 100, so an obstacle of radius 30 at 120 units (120 - 30 = 90) is kept.
            for (int i = 0; i < obstacleMergeListData.Count; i++)
            {
                //게임에 나오는 대상과의 거리 체크
                float ObjectRange = Vector3.Distance(InstantIndexCenter, obstacleMergeListData[i].transform.position);

                //만약 받은 오브젝트가 src_Volume값이 0일 경우, 박스 콜라이더의 사이즈 계산식을 빼서 넣어준다.
                float ObjectRadius = obstacleMergeListData[i].max_Volume;

                // A max_Volume of exactly 0 falls back to the length of SC.ThisBound, so such
                // obstacles take their radius from that bound instead.
                if (ObjectRadius == 0)
                {
                    ObjectRadius += obstacleMergeListData[i].SC.ThisBound.magnitude;
                }

                ObjectRange -= ObjectRadius;

                if (ObjectRange < CurrentLimit)
                {
                    //부모요소로부터 떨어진 값을 넣어준다.
                    ObjectCenterArray.Add(WarpAreaRoot.InverseTransformPoint(obstacleMergeListData[i].transform.position));
                    ObjectRangeArray.Add(ObjectRadius);
                }
            }
            return SelectWarpPoint(PointSelectCount, WarpAreaRoot, LargestVolume, obstacleMergeListData, ObjectCenterArray, ObjectRangeArray);
        }

        /// <summary>
        /// Same obstacle gathering as the overload above, for callers that already know how many
        /// points they need and the volume to space them by.
        /// </summary>
        public List<Vector3> WarpAreaObstacleCheck(int PointSelectCount, Transform WarpAreaRoot, float LargestVolume, List<InShip_Status> obstacleMergeListData)
        {
            //현재 인덱스 계산
            Vector3 InstantIndexCenter = WarpAreaRoot.position;

            //현재 인덱스 한계치 계산
            float CurrentLimit = ((LayerCount * 2) - 1) * LargestVolume;

            List<Vector3> ObjectCenterArray = new List<Vector3>();
            List<float> ObjectRangeArray = new List<float>();

            for (int i = 0; i < obstacleMergeListData.Count; i++)
            {
                //게임에 나오는 대상과의 거리 체크
                float ObjectRange = Vector3.Distance(InstantIndexCenter, obstacleMergeListData[i].transform.position);

                //만약 받은 오브젝트가 src_Volume값이 0일 경우, 박스 콜라이더의 사이즈 계산식을 빼서 넣어준다.
                float ObjectRadius = obstacleMergeListData[i].max_Volume;

                if (ObjectRadius == 0)
                {
                    ObjectRadius += obstacleMergeListData[i].SC.ThisBound.magnitude;
                }

                ObjectRange -= ObjectRadius;

                if (ObjectRange < CurrentLimit)
                {
                    //부모요소로부터 떨어진 값을 넣어준다.
                    ObjectCenterArray.Add(WarpAreaRoot.InverseTransformPoint(obstacleMergeListData[i].transform.position));
                    ObjectRangeArray.Add(ObjectRadius);
                }
            }
            return SelectWarpPoint(PointSelectCount, WarpAreaRoot, LargestVolume, obstacleMergeListData, ObjectCenterArray, ObjectRangeArray);
        }

        /// <summary>
        /// Walks InstantWarpPoint in stored order, keeps each scaled point that lies inside the
        /// 600-unit world square and clear of every gathered obstacle, then returns the first
        /// PointSelectCount of those as positions local to WarpAreaRoot.
        /// </summary>
        public List<Vector3> SelectWarpPoint(int PointSelectCount, Transform WarpAreaRoot, float LargestVolume, List<InShip_Status> obstacleMergeListData, List<Vector3> WarpAreaObjectCenter, List<float> WarpAreaObjectRange)
        {

            //워프할 숫자, 스폰 지역의 중심의 위치, 가장 큰 오브젝트의 볼륨, 주의할 점.
            List<Vector3> InstantEmptyArray = new List<Vector3>();

            //인스턴트 빈 어레이에 값이 차는 기준은, 만들려는 배가 가지는 최대 크기 + 주의할 점으로 받은 값의 범위가 있는지 체크할 예정.

            List<int> EmptyArrayCountData = new List<int>();

            for (int i = 0; i < InstantWarpPoint.Count; i++)
            {

                // Only the bounds test uses this world position; the obstacle test below compares
                // in local space, where the obstacle centres were stored.
                Vector3 Point_check = WarpAreaRoot.TransformPoint(InstantWarpPoint[i] * ((LargestVolume * 2) + VolumeCorrection));

                // Points whose world x or z is beyond 600 in either direction are skipped.
                if (Mathf.Abs(Point_check.x) > 600 || Mathf.Abs(Point_check.z) > 600)
                {
                    continue;
                }

                bool CreateTrigger = true;

                for (int j = 0; j < WarpAreaObjectCenter.Count; j++)
                {
                    // Blocked when closer than obstacle radius + LargestVolume + VolumeCorrection;
                    // with radius 30 and LargestVolume 20 a point must be at least 60 units from
                    // that obstacle's centre.
                    if (Vector3.Distance(WarpAreaObjectCenter[j], InstantWarpPoint[i] * ((LargestVolume * 2) + VolumeCorrection)) < (WarpAreaObjectRange[j] + (LargestVolume + VolumeCorrection)))
                    {
                        CreateTrigger = false;
                        break;
                    }
                }

                if (CreateTrigger)
                {
                    EmptyArrayCountData.Add(i);
                }
            }

            // Free points are taken front to back; once they run out the remaining iterations add
            // nothing, so the result can be shorter than PointSelectCount, down to empty.
            for (int i = 0; i < PointSelectCount; i++)
            {
                if (EmptyArrayCountData.Count > 0)
                {
                    // Scaled but not transformed, so the caller must apply it as a local position
                    // under WarpAreaRoot.
                    InstantEmptyArray.Add(InstantWarpPoint[EmptyArrayCountData[0]] * ((LargestVolume * 2) + VolumeCorrection));
                    EmptyArrayCountData.RemoveAt(0);
                }
            }

            return InstantEmptyArray;
        }
    }

	/// <summary>
	/// Pairs a chosen ship with a target position; the parameterless constructor gives a new empty
	/// Ship_TargetOBJ and the origin rather than nulls.
	/// </summary>
	[System.Serializable]
    public class SelectStatus 
    {
        public InShip_LevelManager.Ship_TargetOBJ selectShip_TargetOBJ;
        public Vector3 shipTargetPos;

        public SelectStatus()
        {
            selectShip_TargetOBJ = new InShip_LevelManager.Ship_TargetOBJ();
            shipTargetPos = Vector3.zero;
        }

        public SelectStatus(InShip_LevelManager.Ship_TargetOBJ selectShip_TargetOBJ, Vector3 shipTargetPos)
        {
            this.selectShip_TargetOBJ = selectShip_TargetOBJ;
            this.shipTargetPos = shipTargetPos;
        }
    }

    /// <summary>
    /// WarpShip, WarpEff and WarpTime are parallel lists: entry i of each belongs to the same
    /// departure, so they are added and removed together.
    /// </summary>
    public class WarpStartEff
    {
        public List<GameObject> WarpShip;
        public List<GameObject> WarpEff;
        public List<float> WarpTime;

        public WarpStartEff()
        {
            this.WarpShip = new List<GameObject>();
            this.WarpEff = new List<GameObject>();
            this.WarpTime = new List<float>();
        }

        public void WarpShipAddStack(GameObject Ship, GameObject Eff)
        {
            this.WarpShip.Add(Ship);
            this.WarpEff.Add(Eff);

            // Each entry expires 3 seconds after it is added.
            WarpTime.Add(Time.time + 3f);
        }

        /// <summary>
        /// Expired entries deactivate their ship and are dropped from all three lists; live ones
        /// move their effect to the ship's current position.
        /// </summary>
        public void WarpShipStackCheck()
        {
            for (int i = 0; i < WarpTime.Count; i++)
            {
                if (WarpTime[i] < Time.time)
                {
                    this.WarpShip[i].SetActive(false);
                    this.WarpEff.RemoveAt(i);
                    this.WarpShip.RemoveAt(i);
                    WarpTime.RemoveAt(i);
                }
                else
                {
                    this.WarpEff[i].transform.position = this.WarpShip[i].transform.position;
                }
            }
        }
    }

    /// <summary>
    /// Pool of warp effects cloned from WarpEffOBJ: WarpEffSaveList holds inactive copies ready for
    /// reuse and WarpEffUseList those handed out by WarpReady.
    /// </summary>
    public class WarpEff
    {
        public GameObject WarpEffOBJ;
        public List<GameObject> WarpEffSaveList;
        public List<GameObject> WarpEffUseList;

        /// <summary>
        /// WarpEffOBJ stays null here, so WarpReady can only serve copies already in
        /// WarpEffSaveList until a prefab is set.
        /// </summary>
        public WarpEff()
        {
            WarpEffOBJ = null;
            WarpEffSaveList = new List<GameObject>();
            WarpEffUseList = new List<GameObject>();
        }

        public WarpEff(GameObject WarpEffOBJ)
        {
            this.WarpEffOBJ = WarpEffOBJ;
            WarpEffSaveList = new List<GameObject>();
            WarpEffUseList = new List<GameObject>();
        }

        /// <summary>
        /// Takes the oldest pooled copy or clones a new one, places it under the level manager's
        /// arrival-effect parent at the given pose, plays it and tints its particle systems. Type
        /// true gives the tint (109, 219, 255) out of 255, false gives (255, 56, 56). It returns
        /// true in every case.
        /// </summary>
        public bool WarpReady(InShip_LevelManager LM, bool Type, Vector3 EffPoint, Quaternion EffRot)
        {
            GameObject ChildOBJ = null;
            if (WarpEffSaveList.Count > 0)
            {
                ChildOBJ = WarpEffSaveList[0];
                WarpEffSaveList.RemoveAt(0);
            }
            else
            {
                ChildOBJ = (GameObject)Instantiate(WarpEffOBJ, Vector3.zero, Quaternion.identity);
                // New copies start inactive so they are reparented and posed before being shown.
                ChildOBJ.SetActive(false);
            }

            WarpEffUseList.Add(ChildOBJ);
            ChildOBJ.transform.parent = LM._RootOBJControl._WarpArriveEffParrentOBJ.transform;
            ChildOBJ.transform.position = EffPoint;
            ChildOBJ.transform.rotation = EffRot;
            ChildOBJ.SetActive(true);
            // Only the first child's particle system is started here; that child must exist and
            // carry a ParticleSystem or this line throws.
            ChildOBJ.transform.GetChild(0).GetComponent<ParticleSystem>().Play();

            Color InstantColor = new Color(((float)1), ((float)56 / 255), ((float)56 / 255));

            if (Type)
            {
                InstantColor = new Color(((float)109 / 255), ((float)219 / 255), ((float)1));
            }

            foreach (ParticleSystem ParTicle in ChildOBJ.GetComponentsInChildren<ParticleSystem>())
            {
                ParTicle.startColor = InstantColor;
                // Renderer.material gives each copy its own material instance, so tinting one
                // effect does not recolour the others.
                ParTicle.GetComponent<Renderer>().material.SetColor("_TintColor", InstantColor);
            }

            return true;
        }

        /// <summary>
        /// Moves every effect in use back to the save list, deactivated. The index stays 0 because
        /// RemoveAt shifts the next item into that slot, so the loop ends when WarpEffUseList is
        /// empty.
        /// </summary>
        public void WarpRecycle()
        {
            GameObject ChildOBJ = null;
            int ArrayCounterRefresh = 0;
            while (ArrayCounterRefresh < WarpEffUseList.Count)
            {
                ChildOBJ = WarpEffUseList[ArrayCounterRefresh];
                WarpEffUseList.RemoveAt(ArrayCounterRefresh);
                ChildOBJ.SetActive(false);
                WarpEffSaveList.Add(ChildOBJ);
            }
        }
    }

    public partial class WarpShip
    {
        /// <summary>
        /// A first pass collects entries whose WarpDelay has passed and whose ship object is still
        /// inactive, and removes ready entries whose ship is already active. Points for all
        /// collected ships are then requested at once and handed out in order; when they run out
        /// the remaining ships stay queued and inactive for a later call.
        /// </summary>
        public void LevelAddReady(InShip_LevelManager LM, WarpEff WarpEndEffStack)
        {
            Ship_TargetOBJ InstantWarpShip = null;

            List<int> refreshArray = new List<int>();
            List<Ship_TargetOBJ> UseShipArray = new List<Ship_TargetOBJ>();
            for (int i = 0; i < WarpReadyDataStack.Count; i++)
            {
                if (WarpReadyDataStack[i].WarpDelay < Time.time)
                {
                    InstantWarpShip = WarpReadyDataStack[i].WarpShip;

                    if (InstantWarpShip.shipOBJ.activeSelf == false)
                    {
                        refreshArray.Add(i);
                        UseShipArray.Add(InstantWarpShip);
                    }
                    else
                    {
                        WarpReadyDataStack.RemoveAt(i);
                    }
                }
            }

            //자리가 비는 값이 있다면
            if (UseShipArray.Count > 0)
            {
                // Passing UseShipArray makes the point count equal the collected ships that have a
                // shipStatus, with spacing set by the largest of them. The first ship's parent is
                // the warp root, and each point is applied as a localPosition.
                List<Vector3> ShipWarpPoint = LM._WarpPointHexagonType.WarpAreaObstacleCheck(UseShipArray[0].shipOBJ.transform.parent, UseShipArray, LM.obstacleMergeListData);

                for (int i = 0; i < refreshArray.Count; i++)
                {
                    int refresh = refreshArray[i];

                    if (WarpReadyDataStack[refresh].WarpDelay < Time.time)
                    {
                        InstantWarpShip = WarpReadyDataStack[refresh].WarpShip;

                        if (InstantWarpShip.shipOBJ.activeSelf == false)
                        {
                            if (ShipWarpPoint.Count == 0)
                            {
                                break;
                            }

                            // Points are consumed front to back, so ships earlier in the stack get
                            // points nearer the start of the pattern.
                            InstantWarpShip.shipOBJ.transform.localPosition = ShipWarpPoint[0];
                            ShipWarpPoint.RemoveAt(0);

                            bool IsAlly = false;
                            // The Player tag on shipBody decides ally status, which picks the
                            // effect tint in WarpEff.WarpReady.
                            if (InstantWarpShip.shipStatus.shipBody.CompareTag("Player"))
                            {
                                IsAlly = true;
                            }

                            LM._SoundOBJ._SoundDB.SoundUse(LM.gui_Setting.A_WarpArrive, false, InstantWarpShip.shipOBJ.transform);

                            WarpReadyDataStack[refresh].IsEff = WarpEndEffStack.WarpReady(LM, IsAlly, InstantWarpShip.shipOBJ.transform.position, InstantWarpShip.shipOBJ.transform.rotation);
                            // A fresh 3-second delay with the ship now active means the first pass
                            // of a call after that delay removes this entry.
                            WarpReadyDataStack[refresh].WarpDelay = Time.time + 3f;

                            switch (WarpReadyDataStack[refresh].WarpType)
                            {
                                // NPC waves go into both the NPC list and the general list of
                                // their side, plain waves only into the general list; any other
                                // WarpType string adds the ship to none of them but still
                                // activates it.
                                case "UserNpcWave":
                                    AllyNpcWarpReadyCount = Mathf.Clamp(AllyNpcWarpReadyCount--, 0, AllyNpcWarpReadyCount);
                                    LM.allyNpcListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    LM.allyListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    break;
                                case "EnemyNpcWave":
                                    EnemyNpcWarpReadyCount = Mathf.Clamp(EnemyNpcWarpReadyCount--, 0, EnemyNpcWarpReadyCount);
                                    LM.enemyNpcListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    LM.enemyListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    break;
                                case "UserWave":
                                    AllyWarpReadyCount = Mathf.Clamp(AllyWarpReadyCount--, 0, AllyWarpReadyCount);
                                    LM.allyListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    break;
                                case "EnemyWave":
                                    EnemyWarpReadyCount = Mathf.Clamp(EnemyWarpReadyCount--, 0, EnemyWarpReadyCount);
                                    LM.enemyListData.Add(WarpReadyDataStack[refresh].WarpShip);
                                    break;
                            }

                            LM.ObstacleListRenewal(true, WarpReadyDataStack[refresh].WarpShip.shipStatus);

                            WarpReadyDataStack[refresh].WarpShip.shipOBJ.SetActive(true);
                            // shipBody is reparented under shipMobilityBody with zero local
                            // position and rotation, so it sits exactly at the mobility body's
                            // pose.
                            WarpReadyDataStack[refresh].WarpShip.shipStatus.shipBody.transform.parent = WarpReadyDataStack[refresh].WarpShip.shipStatus.shipMobilityBody.transform;
                            WarpReadyDataStack[refresh].WarpShip.shipStatus.shipBody.transform.localPosition = Vector3.zero;
                            WarpReadyDataStack[refresh].WarpShip.shipStatus.shipBody.transform.localRotation = Quaternion.identity;
                        }
                        else
                        {
                            WarpReadyDataStack.RemoveAt(i);
                        }
                    }
                }
            }

            // Once the stack is empty every arrival effect returns to the pool at once, including
            // any still playing.
            if (WarpReadyDataStack.Count == 0)
            {
                WarpEndEffStack.WarpRecycle();
            }
        }
    }

    /// <summary>
    /// One queued arrival: WarpDelay is a Time.time value after which the ship may arrive, WarpType
    /// is matched against the four wave strings in LevelAddReady, and IsEff stores what
    /// WarpEff.WarpReady returned.
    /// </summary>
    public class WarpReadyData
    {
        public bool IsEff;
        public string WarpType;
        public Ship_TargetOBJ WarpShip;
        public float WarpDelay;

        public WarpReadyData()
        {
            IsEff = false;
            WarpType = null;
            WarpShip = null;
            WarpDelay = 0;
        }
    }
}
