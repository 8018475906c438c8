/*
 * Scales every AudioSource under Obj by the saved effect volume and then waits for the fade
 * renderer to become fully transparent before loading the clear scene. Start records the start
 * time and converts the UI text. Update polls every frame and starts SceneLoad once at least three
 * seconds have passed and the SceneChangeTrigger alpha is at or below zero. SceneLoad marks the
 * in-ship stage as ended and clears the mission number before the async load begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InShip_CutSceneManager : MonoBehaviour {

    public GameObject Obj;
    float LocalStartTime;

    /// <summary>
    /// Set true before the coroutine starts, so later frames never start a second load.
    /// </summary>
    bool SceneLoadTrigger;
    public Renderer SceneChangeTrigger;

    void Start()
    {
        AudioSource[] Sources = Obj.GetComponentsInChildren<AudioSource>();
        foreach (AudioSource _AudioSource in Sources)
        {
            float sourceVolume = _AudioSource.volume;
            // The authored volume is multiplied rather than replaced: a source set to 0.8 with an
            // effect volume of 0.5 plays at 0.4.
            _AudioSource.volume = sourceVolume * XmlSaveLoad.Status_Data.EffectSoundVolume;
        }

        LocalStartTime = Time.time;
        XmlSaveLoad.XmlScript.TextUIConvert(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
        if (!SceneLoadTrigger)
        {
            // An alpha of zero is ignored during the first three seconds.
            if ((LocalStartTime + 3f) < Time.time)
            {
                if (SceneChangeTrigger.material.color.a <= 0)
                {
                    SceneLoadTrigger = true;
                    StartCoroutine(SceneLoad(0));
                }
            }
        }
	}

    public IEnumerator SceneLoad(float waitTime)
    {
        XmlSaveLoad.Game_Data.InShipEndCheck = true;
        XmlSaveLoad.Game_Data.InShipMissionNumber = string.Empty;
        Application.LoadLevelAsync("03_ClearLoadScene");
        yield return new WaitForSeconds(waitTime);
    }
}
