/*
 * Captures a space event's parsec, icon and vertical position, and stores the event's first
 * matching index in the saved current-event list as Slot, or -1 if it is absent.
 */
using UnityEngine;

public struct RecordStatus{
	public int Parsec;
	public string IconIndex;
	public int YaxisPosition;
	public int Slot; //슬롯위치

	public RecordStatus(SpaceEvent SE, int Yaxis)
	{
		Parsec = SE.ParsecResult;
		IconIndex = SE.IconResourceName;
		YaxisPosition = Yaxis;


		//현재 이벤트일때만. 발생했던, 발생안한이벤트 구분.
		Slot = -1;
		for(int i = 0; i < XmlSaveLoad.Game_Data.CurrentEvent.Length; i++)
		{
			if(XmlSaveLoad.Game_Data.CurrentEvent[i].Index == SE.Index)
			{
				Slot = i;
				break;
			}
		}
		
	}
}
