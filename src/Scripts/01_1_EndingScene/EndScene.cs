/*
 * Ending-screen button handler: Awake scales every AudioSource under Obj by the effect volume.
 * EndButton deletes the main save file, replaces the in-memory game data, waits half a second and
 * then loads the main menu scene.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using static XmlSaveLoad;

public class End : MonoBehaviour
{
	public GameObject Obj;
	
	void Awake ()
	{
		foreach (AudioSource AS in Obj.GetComponentsInChildren<AudioSource>())
		{
			AS.volume *= Status_Data.EffectSoundVolume;
		}
	}
	
	void EndButton ()
	{
		StartCoroutine ( EndCheck () );
	}
	
	IEnumerator EndCheck ()
	{
		if (Directory.Exists(Application.persistentDataPath))
		{
			DirectoryInfo DI = new DirectoryInfo(Application.persistentDataPath);
			foreach(FileInfo FI in DI.GetFiles())
			{
				if(FI.Name == "GameSaveData.xml")
				{
					FI.Delete();
				}
			}
		}
		XmlSaveLoad.Game_Data = new GameSaveData();
		yield return new WaitForSeconds(0.5f);
		AsyncOperation AO = Application.LoadLevelAsync("01_Main");
		while(!AO.isDone)
		{
			yield return true;
		}
	}
}
