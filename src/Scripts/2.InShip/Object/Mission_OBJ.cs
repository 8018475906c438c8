/*
 * Runs a mission object's one-time setup and per-frame mission logic once InitStatus has handed it
 * the level, status and data references. InitStatus builds the mission data on the status
 * component and sets updateSequence to 1. From then on, each frame Update runs three steps in
 * order: disable movement, target marker and skills once; size the object once by mission type;
 * then run the mission function. The mission function acts only when the object's MissionType
 * equals the level mission's type. Heal zones add to the level's success count while allies are
 * near, damage zones add to the fail count while enemies are near, and an emptied object tags
 * itself "Complete".
 */
using UnityEngine;

public class Mission_OBJ : MonoBehaviour {
    public ObjectStatus OS;

    public InShip_LoadDB LDB;
    public InShip_LevelManager LM;
    public InShip_SoundManager SM;
    public InShip_Status IS;
    public InShip_Skill _InShip_Skill;
    public ShipMoveControl SMC;

    /// <summary>
    /// Filled from MissionOS.Index during setup and written to IS.shipCode as well.
    /// </summary>
    public string Index;

    /// <summary>
    /// Makes InitMissionOBJ do its work on the first frame only.
    /// </summary>
    private bool InitFunction = false;
    /// <summary>
    /// Makes MissionObjScaleControl run once; the type-2 branch clears it so that sizing runs on a
    /// second frame.
    /// </summary>
    private bool InitScale = false;

    /// <summary>
    /// Update does nothing at -1, the starting value, or at 0; InitStatus sets it to 1 to start the
    /// per-frame steps.
    /// </summary>
    public int updateSequence = -1;

    //  미션 오브젝트 구분 방법
    //  1. OS.Type == 0
    //      1 : 관통 불가 미션 오브젝트.
    //      2 : 관통 가능 미션 오브젝트. (플레이어 원샷)

    //  2. OS.MissionType
    //     0 : 미션 없음. (장애물)
    //     1 : 쉴드 힐존. (아군 범위 체크 지속적으로 진행.)
    //     6 : 풍선 데미지존. (적군 범위 체크 지속적으로 진행.)

    void Start ()
    {

    }

    /// <summary>
    /// Builds MissionOS from OS, and MissionFunctionControl later lowers VarUseValue and the timers
    /// on that object. Hull is fixed at 1, and power starts at MaxUseValue so that varPower tracks
    /// the remaining mission value.
    /// </summary>
    void InShip_StatusComponent()
    {
        IS.SC.MissionOS = new ObjectStatus(OS);
        IS.SC.maxHull = 1;
        IS.SC.varHull = 1;
        IS.SC.maxPower = IS.SC.MissionOS.MaxUseValue;
        IS.SC.varPower = IS.SC.MissionOS.MaxUseValue;
        Index = IS.SC.MissionOS.Index;

        IS.shipCode = Index;

        // Scales the attached EffectScaler by max_Volume as it stands at this point, which is
        // before MissionObjScaleControl picks a random size.
        EffectScaler Scale = GetComponent<EffectScaler>();
        if (Scale != null)
        {
            Scale.OneShotScaleChange(IS.max_Volume, true);
        }
    }

	/// <summary>
	/// The call order matters: IS.InitStatus must run before IS.SMC is read and before
	/// InShip_StatusComponent uses IS.SC. updateSequence is set last, so Update cannot start on
	/// half-set references.
	/// </summary>
	public void InitStatus(InShip_LoadDB LDB, InShip_LevelManager LM, InShip_Status IS, ObjectStatus OS) {
        this.LDB = LDB;
        this.LM = LM;
        this.SM = LM._SoundOBJ;
        this.IS = IS;
        this.IS.InitStatus(LDB, LM, false);
        this.SMC = this.IS.SMC;
        this._InShip_Skill = this.IS.GetComponent<InShip_Skill>();
        this.OS = OS;
        InShip_StatusComponent();


        this.updateSequence = 1;
    }

    void Update()
    {
        switch (updateSequence)
        {
            case -1:
                break;
            case 0:

                break;
            case 1:
                InitMissionOBJ();
                MissionObjScaleControl();
                MissionFunctionControl();
                break;
        }


    }

    /// <summary>
    /// Turns off movement control, the target marker and the skill component so the mission object
    /// does not act like a ship.
    /// </summary>
    private void InitMissionOBJ()
    {
        if (!InitFunction)
        {
            InitFunction = true;
            SMC.enabled = false;
            SMC.mainTargetInfo.objInfo.gameObject.SetActive(false);
            _InShip_Skill.enabled = false;
        }
    }

    private void MissionObjScaleControl()
    {
        if (!InitScale)
        {
            InitScale = true;
            // Looks for a child named "Quad" to use as the visible range marker. Range is cleared
            // after each mismatch, so it ends null when no child matches.
            Transform Range = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                Range = this.transform.GetChild(i);
                if (Range.name == "Quad")
                {
                    break;
                }
                Range = null;
            }
            switch (IS.SC.MissionOS.MissionType)
            {
                case 0:
                    switch (IS.SC.MissionOS.Type)
                    {
                        case 1:
                            // Obstacle of type 1: picks a random size between MinSize and MaxSize,
                            // scales by twice that and sets mass to 20 times it. Example: a volume
                            // of 1.5 multiplies the scale by 3 and gives a mass of 30.
                            IS.max_Volume = UnityEngine.Random.Range(IS.SC.MissionOS.MinSize, IS.SC.MissionOS.MaxSize);
                            IS.transform.localScale *= IS.max_Volume * 2f;
                            IS.GetComponent<Rigidbody>().mass = IS.max_Volume * 2f * 10;
                            break;
                        case 2:
                            // Type 2 works over two frames. The first frame adds an EffectScaler,
                            // picks the volume and clears InitScale. The next frame finds the
                            // scaler and applies twice the volume to it.
                            EffectScaler ThisScale = GetComponent<EffectScaler>();
                            if (ThisScale == null)
                            {
                                InitScale = false;
                                ThisScale = this.gameObject.AddComponent<EffectScaler>();
                                ThisScale.particleScale = 1f;
                                IS.max_Volume = UnityEngine.Random.Range(IS.SC.MissionOS.MinSize, IS.SC.MissionOS.MaxSize);
                            }
                            else
                            {
                                ThisScale.OneShotScaleChange(IS.max_Volume * 2f, true);
                                ThisScale.particleScale = IS.max_Volume * 2f;
                            }
                            break;
                    }
                    break;
                case 1:
                    // Heal zone: the Quad's scale is 2 × UseRange, a diameter that matches the
                    // UseRange radius checked in MissionFunctionControl.
                    if (Range != null)
                    {
                        IS.VolumeInitStatus(0);
                        Range.localScale = Vector3.one * IS.SC.MissionOS.UseRange * 2f;
                        Range.gameObject.SetActive(true);
                    }
                    break;
                case 6:
                    IS.max_Volume = UnityEngine.Random.Range(IS.SC.MissionOS.MinSize, IS.SC.MissionOS.MaxSize);
                    IS.transform.localScale *= IS.max_Volume * 2f;
                    IS.GetComponent<Rigidbody>().mass = IS.max_Volume * 2f * 10;
                    if (Range != null)
                    {
                        // The Quad is a child, so the object's ×(2·volume) scale multiplies its
                        // local scale. With a unit base scale, UseRange 4 and volume 2 give a
                        // local scale of 3 and a world size of 12, that is 2 × (4 + 2). This
                        // matches the UseRange + max_Volume radius used for enemies.
                        Range.localScale = Vector3.one * (IS.SC.MissionOS.UseRange + (IS.max_Volume)) / IS.max_Volume;
                        Range.gameObject.SetActive(true);
                    }
                    break;
            }

        }
    }

    /// <summary>
    /// Called every frame from Update. It does nothing unless the level mission's type is this
    /// object's MissionType.
    /// </summary>
    public void MissionFunctionControl()
    {
        int MissionSelect = IS.SC.MissionOS.MissionType;

        if (LM.LevelMissionDB.MissionDB.MissionType == MissionSelect)
        {
            switch (MissionSelect)
            {
                case 0:
                    //NoMissionOBJ;
                    break;
                case 1:
                    //ShieldHealingZone;
                    if(IS.SC.MissionOS.VarUseValue > 0)
                    {
                        // LocalTime01 is a cooldown. Every ally in range in the same tick resets
                        // it to now + ValueTime01 and drains Value01. Example: VarUseValue 25 and
                        // Value01 10 add 10, then 10, then the remaining 5 (cast to int), leaving
                        // 0.
                        if(IS.SC.MissionOS.LocalTime01 < Time.time)
                        {
                            bool AllyInRange = false;
                            for(int i = 0; i < LM.allyListData.Count; i++)
                            {
                                InShip_Status AllyShip = LM.allyListData[i].shipStatus;
                                // Skips the zone's own status if it appears in the ally list.
                                if (AllyShip != IS)
                                {
                                    if(Vector3.Distance(AllyShip.transform.position, IS.transform.position) < IS.SC.MissionOS.UseRange)
                                    {
                                        IS.SC.MissionOS.LocalTime01 = Time.time + IS.SC.MissionOS.ValueTime01;
                                        if (IS.SC.MissionOS.VarUseValue > IS.SC.MissionOS.Value01)
                                        {
                                            LM.LevelMissionDB.MissionDB.SuccessObjectValueCount += IS.SC.MissionOS.Value01;
                                            IS.SC.MissionOS.VarUseValue -= IS.SC.MissionOS.Value01;
                                            IS.SC.varPower = IS.SC.MissionOS.VarUseValue;
                                        }
                                        else
                                        {
                                            LM.LevelMissionDB.MissionDB.SuccessObjectValueCount += (int)IS.SC.MissionOS.VarUseValue;
                                            IS.SC.MissionOS.VarUseValue = 0;
                                            IS.SC.varPower = 0;
                                        }
                                        AllyInRange = true;
                                    }
                                }
                            }
                            // InteractiveCheck shows whether any ally was in range on the last
                            // cooldown tick.
                            if (AllyInRange)
                            {
                                IS.SC.MissionOS.InteractiveCheck = true;
                            }
                            else
                            {
                                IS.SC.MissionOS.InteractiveCheck = false;
                            }
                        }

                        // Toggles the status effect on a random timer. Value02 goes from 0 to 1
                        // and plays it for 1 or 2 seconds, then goes back to 0 and stops it for 3
                        // or 4 seconds, because integer Random.Range excludes the upper bound.
                        if (IS.SC.MissionOS.LocalTime02 < Time.time)
                        {
                            if (IS._InShip_EFFControl.statusEff[1] != null)
                            {
                                if (!IS._InShip_EFFControl.statusEff[1].activeSelf)
                                {
                                    // Turns off the effect controller before activating
                                    // statusEff[1] directly.
                                    IS._InShip_EFFControl.enabled = false;
                                    IS._InShip_EFFControl.statusEff[1].SetActive(true);
                                }
                            }
                            if (IS.SC.MissionOS.Value02 == 0)
                            {
                                IS.SC.MissionOS.Value02 = 1;
                                IS.SC.MissionOS.LocalTime02 = Time.time + UnityEngine.Random.Range(1, 3);
                                ParticleSystem testPar = IS._InShip_EFFControl.statusEff[1].GetComponent<ParticleSystem>();
                                if (testPar != null)
                                {
                                    if (testPar.isStopped)
                                    {
                                        IS._InShip_EFFControl.statusEff[1].GetComponent<ParticleSystem>().Play();
                                    }
                                }
                                // Child particle systems are started one by one. Each child is
                                // expected to have a ParticleSystem.
                                for (int i = 0; i < IS._InShip_EFFControl.statusEff[1].transform.childCount; i++)
                                {
                                    IS._InShip_EFFControl.statusEff[1].transform.GetChild(i).GetComponent<ParticleSystem>().Play();
                                }
                            }
                            else
                            {
                                IS.SC.MissionOS.Value02 = 0;
                                IS.SC.MissionOS.LocalTime02 = Time.time + UnityEngine.Random.Range(3, 5);
                                ParticleSystem testPar = IS._InShip_EFFControl.statusEff[1].GetComponent<ParticleSystem>();
                                if (testPar != null)
                                {
                                    if (testPar.isPlaying)
                                    {
                                        IS._InShip_EFFControl.statusEff[1].GetComponent<ParticleSystem>().Stop();
                                    }
                                }
                                for (int i = 0; i<IS._InShip_EFFControl.statusEff[1].transform.childCount; i++)
                                {
                                    IS._InShip_EFFControl.statusEff[1].transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
                                }
                            }
                        }

                    }
                    else
                    {
                        // Once the value is used up, the "Complete" tag marks the object as
                        // finished.
                        this.transform.tag = "Complete";
                    }
                    break;
                // Mirrors the heal zone, but counts enemies toward FailObjectValueCount. The
                // radius is UseRange + max_Volume, so bigger objects reach further.
                case 6:
                    //PressOBJZone;
                    if (IS.SC.MissionOS.VarUseValue > 0)
                    {
                        if (IS.SC.MissionOS.LocalTime01 < Time.time)
                        {
                            bool EnemyInRange = false;
                            for (int i = 0; i < LM.enemyListData.Count; i++)
                            {
                                InShip_Status EnemyShip = LM.enemyListData[i].shipStatus;
                                if (EnemyShip != IS)
                                {
                                    if (Vector3.Distance(EnemyShip.transform.position, IS.transform.position) < IS.SC.MissionOS.UseRange + (IS.max_Volume))
                                    {
                                        IS.SC.MissionOS.LocalTime01 = Time.time + IS.SC.MissionOS.ValueTime01;
                                        if(IS.SC.MissionOS.VarUseValue > IS.SC.MissionOS.Value01)
                                        {
                                            LM.LevelMissionDB.MissionDB.FailObjectValueCount += IS.SC.MissionOS.Value01;
                                            IS.SC.MissionOS.VarUseValue -= IS.SC.MissionOS.Value01;
                                            IS.SC.varPower = IS.SC.MissionOS.VarUseValue;
                                        }
                                        else
                                        {
                                            LM.LevelMissionDB.MissionDB.FailObjectValueCount += (int)IS.SC.MissionOS.VarUseValue;
                                            IS.SC.MissionOS.VarUseValue = 0;
                                            IS.SC.varPower = 0;
                                        }
                                        EnemyInRange = true;
                                    }
                                }
                            }
                            if (EnemyInRange)
                            {
                                IS.SC.MissionOS.InteractiveCheck = true;
                            }
                            else
                            {
                                IS.SC.MissionOS.InteractiveCheck = false;
                            }
                        }
                    }
                    else
                    {
                        this.transform.tag = "Complete";
                    }
                    break;
            }
        }
    }
}
