/*
 * Tab switcher for a tutorial panel. TutorialObj is the selected tab, whose sprite gets the
 * highlight colour and whose Page child is shown; TutoClick moves the selection, and TutorialEnd
 * resets it to 01_Bridge and hides the panel.
 */
using UnityEngine;

public class HowToPlayScript : MonoBehaviour {
	
	GameObject TutorialObj;
	
	void TutoClick(GameObject Obj)
	{
		// Before any click, 01_Bridge counts as selected, which matches Main_Button_Manager.Start
		// hiding every other tab's Page.
		if(TutorialObj == null)
		{
			TutorialObj = transform.FindChild("01_Bridge").gameObject;
		}
		
		if(Obj == TutorialObj)
		{
			return;
		}

		TutorialObj.GetComponent<UISprite>().color = new Color(100f/255, 100f/255, 100f/255);
		TutorialObj.transform.FindChild("Page").gameObject.SetActive(false);
		
		TutorialObj = Obj;
		
		TutorialObj.GetComponent<UISprite>().color = new Color(2f/255, 247f/255, 198f/255);
		TutorialObj.transform.FindChild("Page").gameObject.SetActive(true);
	}
	
	public void TutorialEnd()
	{
		if(TutorialObj == null)
		{
			TutorialObj = transform.FindChild("01_Bridge").gameObject;
		}

		TutorialObj.GetComponent<UISprite>().color = new Color(100f/255, 100f/255, 100f/255);
		TutorialObj.transform.FindChild("Page").gameObject.SetActive(false);
		
		TutorialObj = transform.FindChild("01_Bridge").gameObject;
		
		TutorialObj.GetComponent<UISprite>().color = new Color(2f/255, 247f/255, 198f/255);
		TutorialObj.transform.FindChild("Page").gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
