/*
 * Holds one enemy behaviour pattern read from an XML table: its targeting settings, two trigger
 * conditions with threshold values, and timing intervals. A pattern can be filled from a list of
 * nodes matched by index, from a single node, by copying another pattern, or with zero defaults.
 * ConditionCheck decides whether a condition number currently holds for a user ship or an enemy
 * ship. TimeStatusCheck starts an activation window that DurationCheck and ReUseCheck then test
 * against Time.time.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Globalization;

// ----------------------------------------------------
// 적 함선의 행동 패턴
// ----------------------------------------------------
public class Enemy_AIScript {
	public int Index;							// 패턴 인덱스
	public bool TurnType;						// 회전 타입 : True = 삼인칭, False = 일인칭
	public int TurnTargetType;					// 회전 오브젝트 타입
	public int TargetType;						// 추적 오브젝트 타입
	public int[] ConditionType = new int[2];	// 행동 패턴이 발동되는 조건 타입
	public float[] ConditionTypeValue = new float[2];	// 조건 타입의 값
	public int MinTargetTiming { get; set; }					// 타겟 변경 최소 타이밍
	public int MaxTargetTiming { get; set; }					// 타겟 변경 최대 타이밍
	public float MinDistance { get; set; }					// 이동 최소 거리
	public float MaxDistance { get; set; }					// 이동 최대 거리
	public float DurationTime { get; set; }					// 지속적으로 이동하는 시간
	public float DurationTimeInterval { get; set; }			// 지속적 이동 시간의 간격
	public float LimitTime { get; set; }						// 재사용 대기시간
	public float LimitTimeInterval { get; set; }				// 재사용 대기시간 간격

	// ----------------------------------------------------
	// 세팅을 위한 생성자
	// ----------------------------------------------------
	public Enemy_AIScript(XmlNodeList elem, string AIIndex) {
		// AIIndex가 0일 경우 행동패턴이 없는 것이므로 return
		if (AIIndex == "0") {
			// An early return leaves every field at its initializer value, so both condition
			// arrays stay length 2 and filled with zeros.
			return;
		}

		// Every node is scanned without breaking. If several nodes share the same Index text, the
		// last one wins, and if none matches, the fields keep their defaults.
		foreach (XmlNode i in elem) {
			if (i["Index"].InnerText == AIIndex) {
				Index = int.Parse(i["Index"].InnerText);
				TurnType = bool.Parse(i["TurnType"].InnerText);
				TurnTargetType = int.Parse(i["TurnTargetType"].InnerText);
				TargetType = int.Parse(i["TargetType"].InnerText);
				ConditionType[0] = int.Parse(i["ConditionType01"].InnerText);
				// Float fields are parsed with the invariant culture, so text such as "1.5" reads
				// the same on every system locale.
				ConditionTypeValue[0] = float.Parse(i["ConditionTypeValue01"].InnerText, CultureInfo.InvariantCulture);
				ConditionType[1] = int.Parse(i["ConditionType02"].InnerText);
				ConditionTypeValue[1] = float.Parse(i["ConditionTypeValue02"].InnerText, CultureInfo.InvariantCulture);
				MinTargetTiming = int.Parse(i["MinTargetTiming"].InnerText);
				MaxTargetTiming = int.Parse(i["MaxTargetTiming"].InnerText);
				// MinDistance and MaxDistance are floats but are parsed with int.Parse, so the XML
				// text must be a whole number like "40"; "40.5" would throw.
				MinDistance = int.Parse(i["MinDistance"].InnerText);
				MaxDistance = int.Parse(i["MaxDistance"].InnerText);
				// Starting both timestamps at 0 makes DurationCheck and ReUseCheck return true as
				// soon as Time.time is above 0.
				DurationTime = 0f;
				DurationTimeInterval = float.Parse(i["DurationTime"].InnerText, CultureInfo.InvariantCulture);
				LimitTime = 0f;
				LimitTimeInterval = float.Parse(i["LimitTime"].InnerText, CultureInfo.InvariantCulture);
			}
		}
	}

	// ----------------------------------------------------
	// 참조를 위한 생성자
	// ----------------------------------------------------
	public Enemy_AIScript(XmlNode xn) {
		Index = int.Parse(xn["Index"].InnerText);
		TurnType = bool.Parse(xn["TurnType"].InnerText);
		TurnTargetType = int.Parse(xn["TurnTargetType"].InnerText);
		TargetType = int.Parse(xn["TargetType"].InnerText);
		ConditionType[0] = int.Parse(xn["ConditionType01"].InnerText);
		ConditionTypeValue[0] = float.Parse(xn["ConditionTypeValue01"].InnerText, CultureInfo.InvariantCulture);
		ConditionType[1] = int.Parse(xn["ConditionType02"].InnerText);
		ConditionTypeValue[1] = float.Parse(xn["ConditionTypeValue02"].InnerText, CultureInfo.InvariantCulture);
		MinTargetTiming = int.Parse(xn["MinTargetTiming"].InnerText);
		MaxTargetTiming = int.Parse(xn["MaxTargetTiming"].InnerText);
		MinDistance = int.Parse(xn["MinDistance"].InnerText);
		MaxDistance = int.Parse(xn["MaxDistance"].InnerText);
		DurationTime = 0f;
		DurationTimeInterval = float.Parse(xn["DurationTime"].InnerText, CultureInfo.InvariantCulture);
		LimitTime = 0f;
		LimitTimeInterval = float.Parse(xn["LimitTime"].InnerText, CultureInfo.InvariantCulture);
	}

	// ----------------------------------------------------
	// 복사를 위한 생성자
	// ----------------------------------------------------
	public Enemy_AIScript(Enemy_AIScript CopyData) {
		Index = CopyData.Index;
		TurnType = CopyData.TurnType;
		TurnTargetType = CopyData.TurnTargetType;
		TargetType = CopyData.TargetType;
		// The arrays are cloned so the new pattern does not share condition arrays with CopyData.
		// Later edits to one then leave the other unchanged.
		ConditionType = (int[])CopyData.ConditionType.Clone();
		ConditionTypeValue = (float[])CopyData.ConditionTypeValue.Clone();
		MinTargetTiming = CopyData.MinTargetTiming;
		MaxTargetTiming = CopyData.MaxTargetTiming;
		MinDistance = CopyData.MinDistance;
		MaxDistance = CopyData.MaxDistance;
		DurationTime = CopyData.DurationTime;
		DurationTimeInterval = CopyData.DurationTimeInterval;
		LimitTime = CopyData.LimitTime;
		LimitTimeInterval = CopyData.LimitTimeInterval;
	}

	// ----------------------------------------------------
	// 생성자
	// ----------------------------------------------------
	public Enemy_AIScript() {
		Index = 0;
		TurnType = false;
		TurnTargetType = 0;
		TargetType = 0;
		ConditionType = new int[2];
		ConditionTypeValue = new float[2];
		MinTargetTiming = 0;
		MaxTargetTiming = 0;
		MinDistance = 0f;
		MaxDistance = 0f;
		DurationTime = 0f;
		DurationTimeInterval = 0f;
		LimitTime = 0f;
		LimitTimeInterval = 0f;
	}

	// ----------------------------------------------------
	// 복사
	// ----------------------------------------------------
	public void Copy_Enemy_AIScript(Enemy_AIScript CopyData) {
		Index = CopyData.Index;
		TurnType = CopyData.TurnType;
		TurnTargetType = CopyData.TurnTargetType;
		TargetType = CopyData.TargetType;
		// This copies the elements into this instance's existing arrays instead of replacing them.
		// Those arrays must therefore be at least as long as CopyData's.
		for(int i = 0; i < CopyData.ConditionType.Length; i++)
		{
			ConditionType[i] = CopyData.ConditionType[i];
		}
		for (int i = 0; i < CopyData.ConditionTypeValue.Length; i++)
		{
			ConditionTypeValue[i] = CopyData.ConditionTypeValue[i];
		}
		MinTargetTiming = CopyData.MinTargetTiming;
		MaxTargetTiming = CopyData.MaxTargetTiming;
		MinDistance = CopyData.MinDistance;
		MaxDistance = CopyData.MaxDistance;
		DurationTime = CopyData.DurationTime;
		DurationTimeInterval = CopyData.DurationTimeInterval;
		LimitTime = CopyData.LimitTime;
		LimitTimeInterval = CopyData.LimitTimeInterval;
	}


	// ----------------------------------------------------
	// 행동 패턴이 발동되는 조건 체크
	// ----------------------------------------------------
	public bool ConditionCheck(int PatternNum, User_Ship US, Enemy_Ship ES) {
		// If PatternNum matches ConditionType[0], the first threshold is used; any other number
		// uses the second. For example, with ConditionType {3, 11}, PatternNum 11 reads
		// ConditionTypeValue[1].
		int index = PatternNum == ConditionType[0] ? 0 : 1;
		int num = 0;

		// The user ship is tested first. A condition that fails here breaks out and is tested
		// again against ES when ES is also given. If both ships are null, the method returns
		// false.
		if(US != null)
		{
			switch(PatternNum)
			{
			case 1:
				if(US.IS.SC.varHull >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 2:
				if(US.IS.SC.varHull <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 3:
				// This is the hull as a percentage of maximum hull. For example, hull 30 of 120
				// gives 25, which passes case 3 when the threshold is 30.
				if((US.IS.SC.varHull / US.IS.SC.ui_MaxHull) * 100f <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 4:
				if((US.IS.SC.varHull / US.IS.SC.ui_MaxHull) * 100f >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 6:
				if((US.IS.SC.varPower / US.IS.SC.ui_MaxPower) * 100f >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 7:
				if((US.IS.SC.varPower / US.IS.SC.ui_MaxPower) * 100f <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 10:
				// This counts the ships in the user's ally list that lie within View_Range of this
				// ship.
				for(int i = 0; i < US.LM.allyListData.Count; i++)
				{
					if(Vector3.Distance(US.LM.allyListData[i].shipOBJ.transform.position, US.transform.position) <= US.shipData.View_Range)
					{
						num++;
					}
				}
				// The threshold is the table value plus 1. With a value of 2, case 10 passes for
				// up to 3 counted ships, and case 11 needs at least 3.
				if(num <= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 11:
				for(int i = 0; i < US.LM.allyListData.Count; i++)
				{
					if(Vector3.Distance(US.LM.allyListData[i].shipOBJ.transform.position, US.transform.position) <= US.shipData.View_Range)
					{
						num++;
					}
				}
				if(num >= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 12:
				// Cases 12 and 13 count the enemy list instead. Case 12 passes on at least value+1
				// ships and case 13 on at most value+1.
				for(int i = 0; i < US.LM.enemyListData.Count; i++)
				{
					if(Vector3.Distance(US.LM.enemyListData[i].shipOBJ.transform.position, US.transform.position) <= US.shipData.View_Range)
					{
						num++;
					}
				}
				if(num >= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 13:
				for(int i = 0; i < US.LM.enemyListData.Count; i++)
				{
					if(Vector3.Distance(US.LM.enemyListData[i].shipOBJ.transform.position, US.transform.position) <= US.shipData.View_Range)
					{
						num++;
					}
				}
				if(num <= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			// Any pattern number without a case (for example 0, 5, 8 or 9) passes as soon as this
			// ship is given.
			default:
				return true;
			}
		}
		if(ES != null)
		{
			switch(PatternNum)
			{
			case 1:
				if(ES.IS.SC.varHull >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 2:
				if(ES.IS.SC.varHull <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 3:
				if((ES.IS.SC.varHull / ES.IS.SC.ui_MaxHull) * 100f <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 4:
				if((ES.IS.SC.varHull / ES.IS.SC.ui_MaxHull) * 100f >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 6:
				if((ES.IS.SC.varPower / ES.IS.SC.ui_MaxPower) * 100f >= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 7:
				if((ES.IS.SC.varPower / ES.IS.SC.ui_MaxPower) * 100f <= ConditionTypeValue[index])
				{
					return true;
				}
				break;
			case 10:
				// For an enemy ship the lists are swapped. Cases 10 and 11 count its own side
				// (enemyListData), and cases 12 and 13 count allyListData.
				for(int i = 0; i < ES.LM.enemyListData.Count; i++)
				{
					if(Vector3.Distance(ES.LM.enemyListData[i].shipOBJ.transform.position, ES.transform.position) <= ES.shipData.View_Range)
					{
						num++;
					}
				}
				if(num <= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 11:
				for(int i = 0; i < ES.LM.enemyListData.Count; i++)
				{
					if(Vector3.Distance(ES.LM.enemyListData[i].shipOBJ.transform.position, ES.transform.position) <= ES.shipData.View_Range)
					{
						num++;
					}
				}
				if(num >= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 12:
				for(int i = 0; i < ES.LM.allyListData.Count; i++)
				{
					if(Vector3.Distance(ES.LM.allyListData[i].shipOBJ.transform.position, ES.transform.position) <= ES.shipData.View_Range)
					{
						num++;
					}
				}
				if(num >= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			case 13:
				for(int i = 0; i < ES.LM.allyListData.Count; i++)
				{
					if(Vector3.Distance(ES.LM.allyListData[i].shipOBJ.transform.position, ES.transform.position) <= ES.shipData.View_Range)
					{
						num++;
					}
				}
				if(num <= ConditionTypeValue[index] + 1)
				{
					return true;
				}
				break;
			default:
				return true;
			}
		}

		return false;
	}

	public bool DurationCheck() {
		// This returns true once the current time has passed the end of the window set by
		// TimeStatusCheck.
		if(DurationTime < Time.time)
		{
			return true;
		}
		return false;
	}

	public bool ReUseCheck() {
		// This returns true once the cooldown end set by TimeStatusCheck has passed.
		if (LimitTime < Time.time) {
			return true;
		}
		return false;
	}

	public void TimeStatusCheck() {
		// The cooldown is counted from the end of the duration, not from the start. With Time.time
		// 10, DurationTimeInterval 3 and LimitTimeInterval 5, DurationTime becomes 13 and
		// LimitTime becomes 18.
		DurationTime = Time.time + DurationTimeInterval;
		LimitTime = DurationTime + LimitTimeInterval;
	}
}
