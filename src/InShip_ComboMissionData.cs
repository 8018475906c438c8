/*
 * Keeps one instance alive across scene loads that snapshots each deployed ship's hull as a
 * rounded int and later writes those values back onto the same ships. ComboStatusSave must run
 * before ComboStatusLoad for the restore to have any data.
 */
using UnityEngine;
using System.Collections.Generic;


public class InShip_ComboMissionData : MonoBehaviour {

    public static InShip_ComboMissionData CMD;
    
    public LoadUserShipData LoadData;

    public List<int> ShipHullList = new List<int>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // The first instance becomes CMD. Any later copy destroys its own object.
        if (CMD != null)
        {
            Destroy(gameObject);
        }
        else
        {
            CMD = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ComboStatusSave()
    {
        ShipHullList.Clear();
        for (int i = 0; i < LoadData.RefISList.Count; i++) {
            if (LoadData.RefISList[i] != null) {
                ShipHullList.Add(Mathf.RoundToInt(LoadData.RefISList[i].SC.varHull));
            }
            else {
                // A null ship stores 0 so that positions stay aligned with RefISList indexes when
                // the values are restored.
                ShipHullList.Add(0);
            }
        }
    }

    public void ComboStatusLoad()
    {
        for (int i = 0; i < LoadData.RefISList.Count; i++) {
            // Indexes past the saved count and null ships are skipped, so a list that grew after
            // the save is restored only as far as the snapshot reaches.
            if (i < ShipHullList.Count && LoadData.RefISList[i] != null) {
                LoadData.RefISList[i].SC.varHull = ShipHullList[i];
            }
        }
    }
}
