/*
 * Handles a click on the final chosen event: hides the station button, stores the event's basic
 * reward in the game data, then, when the event has a warp dialogue, collects that dialogue's
 * script indices and swaps each for its localized text.
 */
using UnityEngine;
using System.Xml;

public partial class Bridge_Manager : MonoBehaviour {
	public void EventClick() {
		ButtonMng.BridgeBasic_UI.transform.FindChild("BottomLine/StationButton").gameObject.SetActive (false);
		XmlSaveLoad.Game_Data.EventReward = FinalChoiceEvent.BasicRewardIndex;
		FinalEventSlotNum = -1;
		if (FinalChoiceEvent.WarpDialogueIndex != "0") {
			TextAsset textAsset = Resources.Load ("XML/Bridge/Bridge_WarpScript_List") as TextAsset;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(textAsset.text);
			XmlNodeList nodes = doc.GetElementsByTagName("WarpScriptList");
			foreach ( XmlNode node in nodes ) {
				if (FinalChoiceEvent.WarpDialogueIndex == node["Index"].InnerText) {
					for (int i=0; i<10; i++) {
						// Reads only ScriptIndex00 through ScriptIndex09; entries equal to "0" are
						// not added.
						if (node["ScriptIndex0"+i].InnerText != "0") {
							WarpDialogueList.Add (node["ScriptIndex0"+i].InnerText);
						}
					}
				}
			}

			textAsset = Resources.Load ("XML/Text/Resource_String_WarpScript") as TextAsset;
			doc.LoadXml(textAsset.text);
			// Strings are matched against the child nodes of the document's last node, by their
			// inner XML.
			nodes = doc.LastChild.ChildNodes;
			for (int i=0; i<WarpDialogueList.Count; i++) {
				if (WarpDialogueList[i] != "0") {
					for (int a=0; a<nodes.Count; a++) {
						if (WarpDialogueList[i] == nodes[a].InnerXml) {
							if (XmlSaveLoad.Status_Data.GameLanguage == "Kor") {
								WarpDialogueList[i] = nodes[a].Attributes["Kor"].InnerText;
							}
							else if (XmlSaveLoad.Status_Data.GameLanguage == "Eng") {
								WarpDialogueList[i] = nodes[a].Attributes["Eng"].InnerText;
							}
							// On a match with any other language, the entry keeps its index, and
							// the search still stops.
							break;
						}
					}
				}
				else {
					break;
				}
			}
		}
	}
}
