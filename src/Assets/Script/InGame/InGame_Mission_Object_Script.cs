/*
 * Controls an interactive mission object identified by its Index string. Awake reads HP and use
 * range from an XML object table and builds one kind of UI. Objects whose Index has '3' or '4' as
 * its third character get an HP bar and are registered in GameMng.MissionObject; 80101 and 80201
 * get a button that sends Activate to this object. Update then either mirrors health on the bar
 * and plays the destruction at zero health, or shows and hides the button as player units enter
 * and leave the use range. Activation and destruction both add to MissionCount and refresh the
 * mission title.
 */
using UnityEngine;
using System.Xml;
public class IngameMissionObject : MonoBehaviour
{
    GameMng IngameMng;
    public string Index;
    public int MaxHealth, CurrentHealth;
    public GameObject EnemyUI;
    /// <summary>
    /// Button state for the proximity branch of Update: 0 while hidden, 1 while shown.
    /// </summary>
    public int distanceinstatus;
    /// <summary>
    /// Set once health reaches zero, so the destruction block in Update runs only once.
    /// </summary>
    public bool Dead;
    /// <summary>
    /// Use range read from UseRange; a unit at exactly this distance counts as in range.
    /// </summary>
    int Distance;
    GameObject DamageParticle;
    GameObject ActiveButton;
    UIProgressBar HPSlider;
    /// <summary>
    /// Index must already be set on the component when Awake runs, since every branch here keys on
    /// it.
    /// </summary>
    void Awake()
    {
        IngameMng = Camera.main.GetComponent<GameMng>();
        // 80301 needs a child named Engine_Damaged, the smoke that Update shows at half health.
        if (Index == "80301")
        {
            DamageParticle = transform.FindChild("Engine_Damaged").gameObject;
        }

        TextAsset txtAsset = (TextAsset)Resources.Load("XML/Unit/Ingame_Object_Status");
        XmlDocument XMLDoc = new XmlDocument();
        XMLDoc.LoadXml(txtAsset.text);
        XmlNodeList nodelist = XMLDoc.GetElementsByTagName("ObjectStatus");
        foreach (XmlNode node in nodelist)
        {
            if (node["Index"].InnerText == Index)
            {
                // HP scales with run distance: HP 100, IncreaseHPFactor 0.2 and PlayDistance 3
                // give 100 + 60 = 160. The loop has no break, so if several nodes share an Index,
                // the last one wins.
                CurrentHealth = MaxHealth = int.Parse(node["HP"].InnerText) + Mathf.RoundToInt(int.Parse(node["HP"].InnerText) * float.Parse(node["IncreaseHPFactor"].InnerText, System.Globalization.CultureInfo.InvariantCulture) * XmlSaveLoad.Game_Data.PlayDistance);
                Distance = int.Parse(node["UseRange"].InnerText);
            }
        }

        // This indexing needs at least three characters in Index, and the label choice below needs
        // at least five.
        if (Index[2] == '3' || Index[2] == '4')
        {
            EnemyUI = Instantiate(Resources.Load("Prefab/InGame/UI/Enemy_HP") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            EnemyUI.transform.parent = GameObject.Find("UI Root").transform;
            EnemyUI.transform.localScale = Vector3.one;
            if (Index[2] == '3')
            {
                EnemyUI.GetComponentInChildren<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_OBJECT_TEXT_01");
            }
            else
            {
                // The fifth character picks the label. For example, 80402 has '4' third and '2'
                // fifth, so it shows INGAME_INTERACTIVE_OBJECT_TEXT_04; any digit other than 1 to
                // 4 leaves the prefab's label text.
                if (Index[4] == '1')
                {
                    EnemyUI.GetComponentInChildren<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_OBJECT_TEXT_03");
                }
                else if (Index[4] == '2')
                {
                    EnemyUI.GetComponentInChildren<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_OBJECT_TEXT_04");
                }
                else if (Index[4] == '3')
                {
                    EnemyUI.GetComponentInChildren<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_OBJECT_TEXT_05");
                }
                else if (Index[4] == '4')
                {
                    EnemyUI.GetComponentInChildren<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_OBJECT_TEXT_06");
                }
            }
            // The bar follows the child named Unit. Only HP-bar objects are added to
            // MissionObject, the list that the destruction code in Update searches.
            Destroy(EnemyUI.transform.FindChild("TumblebugHP").gameObject);
            EnemyUI.GetComponent<UIFollowTarget>().target = transform.FindChild("Unit");
            HPSlider = EnemyUI.transform.FindChild("HPSlider").GetComponent<UIProgressBar>();
            HPSlider.GetComponent<UISprite>().color = new Color(2 / (float)255, 247 / (float)255, 198 / (float)255, 1);
            HPSlider.transform.FindChild("BG").GetComponent<UISprite>().color = new Color(1 / (float)255, 143 / (float)255, 115 / (float)255, 1);
            IngameMng.MissionObject.Add(gameObject);
        }
        // The two button objects get no HPSlider, which sends them down the proximity branch of
        // Update, and storing the button in EnemyUI lets that branch tween it. 80101 follows its
        // Unit child, while 80201 follows its own transform.
        if (Index == "80101")
        {
            ActiveButton = Instantiate(Resources.Load("Prefab/InGame/UI/MissionActiveButton") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            ActiveButton.transform.localScale = Vector3.one;
            ActiveButton.GetComponent<UIFollowTarget>().target = transform.FindChild("Unit");
            ActiveButton.GetComponent<UIButtonMessage>().target = gameObject;
            ActiveButton.GetComponent<UIButtonMessage>().functionName = "Activate";
            ActiveButton.transform.FindChild("DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_BUTTON_04");
            ActiveButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "99_Interactive_Button_RestartGenerator";
            EnemyUI = ActiveButton;
        }
        else if (Index == "80201")
        {
            ActiveButton = Instantiate(Resources.Load("Prefab/InGame/UI/MissionActiveButton") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            ActiveButton.transform.localScale = Vector3.one;
            ActiveButton.GetComponent<UIFollowTarget>().target = transform;
            ActiveButton.GetComponent<UIButtonMessage>().target = gameObject;
            ActiveButton.GetComponent<UIButtonMessage>().functionName = "Activate";
            ActiveButton.transform.FindChild("DynamicLabel").GetComponent<UILabel>().text = XmlSaveLoad.XmlScript.StringConvert("Resource_String_Game", "INGAME_INTERACTIVE_BUTTON_02");
            ActiveButton.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "99_Interactive_Button_PlantingBomb";
            EnemyUI = ActiveButton;
        }
    }

    /// <summary>
    /// Only lowers health and shows the amount; Update notices when health reaches zero or below
    /// and runs the destruction.
    /// </summary>
    public void DamageActive(int Damage)
    {
        EnemyUI.GetComponent<HUDText>().Add("- " + Damage, Color.red, 0f);
        CurrentHealth -= Damage;
    }
    /// <summary>
    /// Called by the button's UIButtonMessage with the button as Obj, which is hidden after use.
    /// Indices other than 80101 and 80201 only refresh the title.
    /// </summary>
    void Activate(GameObject Obj)
    {
        if (Index == "80101")
        {
            IngameMng.MissionCount += 1;
            IngameMng.MissionObjectActivate(transform.FindChild("Iteract_Generator/Iteract_Generator 1").position);
            transform.FindChild("Iteract_Generator/FanSmoke").gameObject.SetActive(true);
            transform.FindChild("Iteract_Generator/Iteract_Generator_Light").gameObject.SetActive(true);
            transform.FindChild("Iteract_Generator_Blkscreen").gameObject.SetActive(false);
            transform.FindChild("Iteract_Generator/Iteract_Generator_shake").GetComponent<TweenPosition>().PlayForward();
            transform.FindChild("Iteract_Generator/Iteract_Generator_fan").GetComponent<Rotate>().enabled = true;
            transform.FindChild("Iteract_Generator/Iteract_Generator_Light").GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
            transform.FindChild("Iteract_Generator/Iteract_Generator_Light/Generator_Worksign").GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
            transform.FindChild("Iteract_Generator/Iteract_Generator_Light").GetComponent<AudioSource>().Play();
            transform.FindChild("Iteract_Generator/Iteract_Generator_Light/Generator_Worksign").GetComponent<AudioSource>().Play();
            Obj.SetActive(false);
        }
        else if (Index == "80201")
        {
            transform.FindChild("C4").gameObject.SetActive(true);
            IngameMng.MissionCount += 1;
            Obj.SetActive(false);
        }

        IngameMng.MissionTitleRefresh(false);
    }
    void Update()
    {
        if (HPSlider != null)
        {
            if (!Dead)
            {
                // The float cast keeps the ratio fractional: 45 of 90 health gives 0.5.
                HPSlider.value = (float)CurrentHealth / MaxHealth;
                if (Index == "80301")
                {
                    // For 80301 the damage smoke turns on at or below half health while still
                    // alive, and is turned off again at destruction. The engine sound's volume
                    // follows the effect volume setting every frame.
                    if (!DamageParticle.activeSelf && HPSlider.value <= 0.5f && CurrentHealth > 0)
                    {
                        DamageParticle.SetActive(true);
                    }
                    transform.FindChild("Iteract_Engine_01 1").GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
                }
                if (CurrentHealth <= 0)
                {
                    // Only 80301 removes itself from MissionObject. The 8040x objects swap to
                    // their wreck, play the explosion and disable their collider, but stay in the
                    // list.
                    for (int i = 0; i < IngameMng.MissionObject.Count; i++)
                    {
                        if (IngameMng.MissionObject[i] == gameObject)
                        {
                            switch (Index)
                            {
                                case "80301":
                                    GameObject Explosion = transform.FindChild("Engine_Explosion").gameObject;
                                    if (!Explosion.activeSelf)
                                    {
                                        Explosion.SetActive(true);
                                    }
                                    transform.FindChild("Iteract_Engine_01_Wreck").GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
                                    transform.FindChild("Iteract_Engine_01_Wreck/SoundD").GetComponent<AudioSource>().volume = XmlSaveLoad.Status_Data.EffectSoundVolume;
                                    // The wreck's two AudioSource volumes are set from the effect
                                    // setting before the wreck is enabled.
                                    transform.FindChild("Iteract_Engine_01_Wreck").gameObject.SetActive(true);
                                    transform.FindChild("Engine_Particle").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_Engine_01 1").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_Engine_02").gameObject.SetActive(false);
							        DamageParticle.SetActive(false);
                                    IngameMng.MissionObject.RemoveAt(i);
                                    break;
                                case "80401":
                                    transform.FindChild("Iteract_ShipDisplay 1").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_ShipDisplay_Wreck").gameObject.SetActive(true);
                                    transform.FindChild("Interact_ShipDisplay_Explosion").gameObject.SetActive(true);
                                    GetComponent<Collider>().enabled = false;
                                    break;
                                case "80402":
                                    transform.FindChild("Iteract_Fusebox 1").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_Fusebox_Wreck").gameObject.SetActive(true);
                                    transform.FindChild("Interact_Fusebox_Explosion").gameObject.SetActive(true);
                                    GetComponent<Collider>().enabled = false;
                                    break;
                                case "80403":
                                    transform.FindChild("Iteract_Archive 1").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_Archive_Wreck").gameObject.SetActive(true);
                                    transform.FindChild("Interact_Archive_Explosion").gameObject.SetActive(true);
                                    GetComponent<Collider>().enabled = false;
                                    break;
                                case "80404":
                                    transform.FindChild("Iteract_MedCom 1").gameObject.SetActive(false);
                                    transform.FindChild("Iteract_MedCom_Wreck").gameObject.SetActive(true);
                                    transform.FindChild("Interact_MedCom_Explosion").gameObject.SetActive(true);
                                    GetComponent<Collider>().enabled = false;
                                    break;
                                default :
                                    break;
                            }
                        }
                    }
                    // These lines run once, because Dead blocks this branch afterwards, and they
                    // run even if the object was not found in MissionObject.
                    IngameMng.MissionCount += 1;
                    EnemyUI.SetActive(false);
                    Dead = true;
                    IngameMng.MissionTitleRefresh(false);
                }
            }
        }
        else
        {
            // Checked becomes true if any unit in PU is within Distance of this object.
            bool Checked = false;
            for (int i = 0; i < IngameMng.PU.Count; ++i)
            {
                if (Vector3.Distance(IngameMng.PU[i].transform.position, transform.position) <= Distance)
                {
                    Checked = true;
                }
            }
            // Tweens and the collider change only on a transition between out of range and in
            // range, not every frame. The BoxCollider is enabled only while a unit is in range, so
            // the button takes clicks only then.
            if (distanceinstatus == 0)
            {
                if (Checked)
                {
                    EnemyUI.transform.FindChild("Right").GetComponent<TweenPosition>().PlayForward();
                    EnemyUI.transform.FindChild("Left").GetComponent<TweenPosition>().PlayForward();
                    EnemyUI.transform.FindChild("Sprite").GetComponent<TweenPosition>().PlayForward();
                    EnemyUI.transform.FindChild("DynamicLabel").GetComponent<UILabel>().enabled = true;
                    EnemyUI.GetComponent<BoxCollider>().enabled = true;
                    distanceinstatus = 1;
                }
            }
            else if(distanceinstatus == 1)
            {
                if(!Checked)
                {
                    EnemyUI.transform.FindChild("Right").GetComponent<TweenPosition>().PlayReverse();
                    EnemyUI.transform.FindChild("Left").GetComponent<TweenPosition>().PlayReverse();
                    EnemyUI.transform.FindChild("Sprite").GetComponent<TweenPosition>().PlayReverse();
                    EnemyUI.transform.FindChild("DynamicLabel").GetComponent<UILabel>().enabled = false;
                    EnemyUI.GetComponent<BoxCollider>().enabled = false;
                    distanceinstatus = 0;
                }
            }
        }
       
    }  
}
