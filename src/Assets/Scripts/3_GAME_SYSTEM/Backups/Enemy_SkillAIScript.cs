/*
 * Decides when an enemy skill should be switched on or off, using timing ranges and up to three on
 * and three off conditions read from an XML skill-AI record. IsSkillAiCheckTime limits checks to
 * one per randomly drawn interval. ConditionCheck tests the on conditions when passed true and the
 * off conditions when passed false, and returns 1, 0 or -1. SkillCheckControl stores the chosen
 * state, and that state picks the range the next interval is drawn from. LocalTime is set when all
 * on conditions pass, and the timed conditions 112 and 211 count from it.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;

public class Enemy_SkillAIScript 
{
	/*
	 메리트 있는 전투 AI : 특수 조건🔴
	 */
	
	public struct SkillConditionValue
	{
		/// <summary>
		/// One condition slot holds a code matched in ConditionCheck's switches and a threshold or
		/// count compared against. It also holds a time in seconds, which only the on-side timed
		/// code 112 reads.
		/// </summary>
		public int SkillCondition;
		public int SkillValue;
		public float SkillTime;
		public SkillConditionValue(int C, int V, float T)
		{ SkillCondition = C; SkillValue = V ; SkillTime = T;}
	};
	

	// 스킬 인덱스
	public int 							SkillIndex;
	// 스킬 온오프 체크변수
	public bool 						SkillCheck		{get;set;}

	// 스킬 온/오프 기본 시간
	public float 						SkillRandomTime	{get;set;}
	/// <summary>
	/// SkillRandomTime above is the Time.time at which the next check falls due. This is the length
	/// of the interval last drawn, and IsSkillAiCheckTime treats twice this value as the most a due
	/// check may be late and still count.
	/// </summary>
	public float 						SkillRandomTimeInterval	{get;set;}
	
	/// <summary>
	/// Time.time at which ConditionCheck last saw all on conditions pass. It stays 0 until that
	/// first happens.
	/// </summary>
	public float						LocalTime { get; set; }
	/// <summary>
	/// The next wait is drawn from the On pair while SkillCheck is false and from the Off pair
	/// while it is true.
	/// </summary>
	public float 						SkillOnCheckTime_Min { get; set; }
	public float 						SkillOnCheckTime_Max { get; set; }
	public float 						SkillOffCheckTime_Min { get; set; }
	public float 						SkillOffCheckTime_Max { get; set; }

	/// <summary>
	/// Holds the hull reading from the previous code-121 check, not an amount of damage. A value of
	/// 0 or less is replaced by maximum hull, so the first check measures the drop from full.
	/// </summary>
	public float lastHullDamage { get; set; }
	//스킬 온오프 조건
	public SkillConditionValue[] OnCondition = new SkillConditionValue[3];
	/// <summary>
	/// Each array has three slots. A slot whose XML code is "0" keeps its default with condition
	/// code 0: the on check passes it through the default case, and the off check skips it.
	/// </summary>
	public SkillConditionValue[] OffCondition= new SkillConditionValue[3];

	// 배열의 형태로 SkillAIData 정리 한 것!
	public Enemy_SkillAIScript(XmlNodeList elem, string skillnum)
	{
		// Visits every record, and each record whose Index text equals skillnum overwrites the
		// fields, so the last match wins. A record missing any tag read here makes the indexer
		// return null, and reading InnerText then throws. With no match the fields keep their
		// defaults and only the scheduling below runs.
		foreach (XmlNode xn in elem)
		{
			if(xn["Index"].InnerText ==skillnum){
				SkillIndex	= int.Parse(xn["Index"].InnerText);
				//스킬 온오프 체크변수
				SkillCheck	= false;
				
				// 스킬 온/오프 기본 시간
				SkillOnCheckTime_Min = float.Parse(xn["MinOnSkillTiming"].InnerText, CultureInfo.InvariantCulture);
				SkillOnCheckTime_Max = float.Parse(xn["MaxOnSkillTiming"].InnerText, CultureInfo.InvariantCulture);
				SkillOffCheckTime_Min = float.Parse(xn["MinOffSkillTiming"].InnerText, CultureInfo.InvariantCulture);
				SkillOffCheckTime_Max = float.Parse(xn["MaxOffSkillTiming"].InnerText, CultureInfo.InvariantCulture);

				//스킬 온오프 조건
				for(int i=0 ; i < 3 ; i++ ){
					// Slots 1 to 3 come from tags ending 01 to 03. The value and time tags are
					// parsed only when the condition code is not "0".
					if(xn["SkillOnCondition0" + (i+1)].InnerText != "0"){ OnCondition[i]  = new SkillConditionValue( int.Parse(xn["SkillOnCondition0" + (i+1)].InnerText) , int.Parse(xn["OnValue0" + (i+1)].InnerText) , float.Parse(xn["OnValueTime0" + (i+1)].InnerText, CultureInfo.InvariantCulture)); }
				}
				for(int i=0 ; i < 3 ; i++ ){
					if(xn["SkillOffCondition0" + (i+1)].InnerText != "0"){OffCondition[i] = new SkillConditionValue( int.Parse(xn["SkillOffCondition0" + (i+1)].InnerText) , int.Parse(xn["OffValue0" + (i+1)].InnerText) , float.Parse(xn["OffValueTime0" + (i+1)].InnerText, CultureInfo.InvariantCulture));}
				}
			}
		}
		// SkillCheck is false here, so the first check is always scheduled from the On range. With
		// no matching record both bounds are 0, and the check is due as soon as Time.time moves
		// on.
		if(!SkillCheck){ SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOnCheckTime_Min, SkillOnCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
		else		   { SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOffCheckTime_Min, SkillOffCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
	}
	
	// 배열의 형태로 SkillAIData 정리 한 것!
	public Enemy_SkillAIScript(XmlNode xn)
	{
		// Same parsing as the list constructor, but for a record the caller has already chosen.
		SkillIndex	= int.Parse(xn["Index"].InnerText);
		//스킬 온오프 체크변수
		SkillCheck	= false;
		
		// 스킬 온/오프 기본 시간
		SkillOnCheckTime_Min = float.Parse(xn["MinOnSkillTiming"].InnerText, CultureInfo.InvariantCulture);
		SkillOnCheckTime_Max = float.Parse(xn["MaxOnSkillTiming"].InnerText, CultureInfo.InvariantCulture);
		SkillOffCheckTime_Min = float.Parse(xn["MinOffSkillTiming"].InnerText, CultureInfo.InvariantCulture);
		SkillOffCheckTime_Max = float.Parse(xn["MaxOffSkillTiming"].InnerText, CultureInfo.InvariantCulture);
		
		//스킬 온오프 조건
		for(int i=0 ; i < 3 ; i++ ){
			if(xn["SkillOnCondition0" + (i+1)].InnerText != "0"){ OnCondition[i]  = new SkillConditionValue( int.Parse(xn["SkillOnCondition0" + (i+1)].InnerText) , int.Parse(xn["OnValue0" + (i+1)].InnerText) , float.Parse(xn["OnValueTime0" + (i+1)].InnerText, CultureInfo.InvariantCulture)); }
		}
		for(int i=0 ; i < 3 ; i++ ){
			if(xn["SkillOffCondition0" + (i+1)].InnerText != "0"){OffCondition[i] = new SkillConditionValue( int.Parse(xn["SkillOffCondition0" + (i+1)].InnerText) , int.Parse(xn["OffValue0" + (i+1)].InnerText) , float.Parse(xn["OffValueTime0" + (i+1)].InnerText, CultureInfo.InvariantCulture));}
		}
		if(!SkillCheck){ SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOnCheckTime_Min, SkillOnCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
		else		   { SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOffCheckTime_Min, SkillOffCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
	}

	/// <summary>
	/// Copies the settings and the pending schedule. The condition arrays are assigned by
	/// reference, so this copy and the source share the same slots. LocalTime and lastHullDamage
	/// start at 0.
	/// </summary>
	public Enemy_SkillAIScript(Enemy_SkillAIScript CopyData )
	{
		SkillIndex 			= CopyData.SkillIndex;
		SkillCheck 			= CopyData.SkillCheck;
		SkillOnCheckTime_Min= CopyData.SkillOnCheckTime_Min;
		SkillOnCheckTime_Max= CopyData.SkillOnCheckTime_Max;
		SkillOffCheckTime_Min= CopyData.SkillOffCheckTime_Min;
		SkillOffCheckTime_Max= CopyData.SkillOffCheckTime_Max;
		OnCondition			= CopyData.OnCondition;
		OffCondition		= CopyData.OffCondition;
		SkillRandomTime		= CopyData.SkillRandomTime;
		SkillRandomTimeInterval= CopyData.SkillRandomTimeInterval;


		
	}

	/// <summary>
	/// Gives an unconfigured skill AI fresh three-slot arrays of its own, which
	/// Copy_Enemy_SkillAIScript can copy into.
	/// </summary>
	public Enemy_SkillAIScript()
	{
		SkillIndex 			= 0;
		SkillCheck 			= false;
		SkillOnCheckTime_Min= 0f;
		SkillOnCheckTime_Max= 0f;
		SkillOffCheckTime_Min= 0f;
		SkillOffCheckTime_Max= 0f;
		OnCondition			= new SkillConditionValue[3];
		OffCondition		= new SkillConditionValue[3];
		SkillRandomTime		= 0f;
		SkillRandomTimeInterval= 0f;
	}

	/// <summary>
	/// Overwrites this object in place, copying condition slots one by one into its own arrays.
	/// Those arrays must be at least as long as the source's, or the loop throws. LocalTime and
	/// lastHullDamage are left as they were.
	/// </summary>
	public void Copy_Enemy_SkillAIScript(Enemy_SkillAIScript CopyData )
	{
		SkillIndex 			= CopyData.SkillIndex;
		SkillCheck 			= CopyData.SkillCheck;
		SkillOnCheckTime_Min= CopyData.SkillOnCheckTime_Min;
		SkillOnCheckTime_Max= CopyData.SkillOnCheckTime_Max;
		SkillOffCheckTime_Min= CopyData.SkillOffCheckTime_Min;
		SkillOffCheckTime_Max= CopyData.SkillOffCheckTime_Max;
		for(int i=0 ; i < CopyData.OnCondition.Length ; i++) 	{ OnCondition[i]	= CopyData.OnCondition[i] ; }
		for(int i=0 ; i < CopyData.OffCondition.Length ; i++) 	{ OffCondition[i]	= CopyData.OffCondition[i];}
		SkillRandomTime		= CopyData.SkillRandomTime;
		SkillRandomTimeInterval= CopyData.SkillRandomTimeInterval;
		
		
		
	}

	// State 별로 변수값 On/Off 체크하는 함수
	public void		SkillCheckControl( bool status)
	{
		// Only sets the flag; IsSkillAiCheckTime uses it the next time it reschedules.
		SkillCheck = status;
	}

	// 스킬 온오프 상태 체크
	public int ConditionCheck(bool ToggleStatus, User_Ship US, Enemy_Ship ES)
	{
		// Returns 1 when every on slot passes and 0 when any off slot passes. Otherwise it returns
		// -1, which includes the case where both ships are null.
		int ret = -1;

		if(ToggleStatus){
			// Counts passed slots in order; the first failing slot ends the loop, so 1 comes only
			// after all three pass.
			int ConditionCheckNum = 0;
			for (int i=0 ; i < OnCondition.Length ; i++)
			{
				// Check is only ever set to true, so when both ships are given, a pass from either
				// counts.
				int AllyCount = 0;
				bool Check = false;

				if(US != null){
					switch(OnCondition[i].SkillCondition){
					// Power must be above SkillValue percent of its maximum; code 104 instead
					// needs hull below SkillValue percent.
					case 103:	if(((US.IS.SC.varPower  / US.IS.SC.ui_MaxPower) * 100) > OnCondition[i].SkillValue) 	{Check = true;}break;
					case 104:	if(((US.IS.SC.varHull   / US.IS.SC.ui_MaxHull)  * 100) < OnCondition[i].SkillValue) 	{Check = true;}break;
					// Passes once SkillTime seconds have gone by since LocalTime.
					case 112:	if(LocalTime + OnCondition[i].SkillTime <= Time.time  ){ Check = true; } break;

					// Takes hull lost since the previous 121 check as a percent of maximum, then
					// stores the current reading. With max 1000, last 1000 and current 800, the
					// drop is 20, which passes a SkillValue of 20.
					case 121:	if(lastHullDamage <= 0) {lastHullDamage = US.IS.SC.ui_MaxHull;}
						if((((lastHullDamage - US.IS.SC.varHull)   / US.IS.SC.ui_MaxHull)  * 100) >= OnCondition[i].SkillValue) 	{Check = true;}
						lastHullDamage = US.IS.SC.varHull;	break;

					// Counts ships in the ally list within this ship's View_Range and passes at
					// SkillValue or more. Code 132 does the same over the enemy list.
					case 131:	for(int j=0; j<US.LM.allyListData.Count;j++) { if(Vector3.Distance (US.LM.allyListData[j].shipOBJ.transform.position, US.transform.position) <= (US.shipData.View_Range )) { AllyCount++; } } if(AllyCount >= OnCondition[i].SkillValue ){Check = true;} break;
					case 132:	for(int j=0; j<US.LM.enemyListData.Count;j++) { if(Vector3.Distance (US.LM.enemyListData[j].shipOBJ.transform.position, US.transform.position) <= (US.shipData.View_Range )) { AllyCount++; } } if(AllyCount >= OnCondition[i].SkillValue ){Check = true;} break;

					// Passes when the Enemy_AI entry at AI_MovePatternNum has Index equal to
					// SkillValue.
					case 141:	if(US.Enemy_AI[US.AI_MovePatternNum].Index == OnCondition[i].SkillValue) {Check = true;} break;
					// Unknown codes pass, and so does 0 in an unfilled slot, so empty slots never
					// block the on result.
					default: Check = true; break;
					
				}}
				if(ES != null){
					switch(OnCondition[i].SkillCondition){
					case 103:	if(((ES.IS.SC.varPower  / ES.IS.SC.ui_MaxPower) * 100) > OnCondition[i].SkillValue) 	{Check = true;}break;
					case 104:	if(((ES.IS.SC.varHull   / ES.IS.SC.ui_MaxHull)  * 100) < OnCondition[i].SkillValue) 	{Check = true;}break;
					case 112:	if(LocalTime + OnCondition[i].SkillTime <= Time.time  ){ Check = true; } break;

					case 121:	if(lastHullDamage <= 0) {lastHullDamage = ES.IS.SC.ui_MaxHull;}
						if((((lastHullDamage - ES.IS.SC.varHull)   / ES.IS.SC.ui_MaxHull)  * 100) >= OnCondition[i].SkillValue) 	{Check = true;}
						lastHullDamage = ES.IS.SC.varHull;	break;
						
					// For the enemy ship the lists are swapped: 131 counts its enemy list and 132
					// counts its ally list.
					case 131:	for(int j=0; j<ES.LM.enemyListData.Count;j++) { if(Vector3.Distance (ES.LM.enemyListData[j].shipOBJ.transform.position, ES.transform.position) <= (ES.shipData.View_Range )) { AllyCount++; } } if(AllyCount >= OnCondition[i].SkillValue ){Check = true;} break;
					case 132:	for(int j=0; j<ES.LM.allyListData.Count;j++) { if(Vector3.Distance (ES.LM.allyListData[j].shipOBJ.transform.position, ES.transform.position) <= (ES.shipData.View_Range )) { AllyCount++; } } if(AllyCount >= OnCondition[i].SkillValue ){Check = true;} break;
						
					case 141:	if(ES.Enemy_AI[ES.AI_MovePatternNum].Index == OnCondition[i].SkillValue) {Check = true;} break;
					default: Check = true; break;
						
					}}


				// 스킬 온 조건이 모두 통과되지 않으면 루프 종료
				if(Check == false)break;
				ConditionCheckNum++;
				// Recording LocalTime here restarts the clock for codes 112 and 211.
				if(ConditionCheckNum == 3){ ret = 1; LocalTime = Time.time;}
			}
		}

		else{
			for(int i=0 ; i < OffCondition.Length ; i++)
			{
				int AllyCount = 0;
				bool Check = false;
				
				// Empty slots are skipped. Unknown codes reach default without passing, so only
				// the listed codes can turn a skill off.
				if((OffCondition[i].SkillCondition) == 0 ) continue;
				if(US != null){
				switch(OffCondition[i].SkillCondition){
				case 132:
					// Passes when fewer than SkillValue enemy-list ships are within View_Range;
					// code 232 repeats this test.
					for(int j=0; j<US.LM.enemyListData.Count;j++) { if(Vector3.Distance (US.LM.enemyListData[j].shipOBJ.transform.position, US.transform.position) <= (US.shipData.View_Range )) { AllyCount++; } } if(AllyCount < OffCondition[i].SkillValue ){Check = true;} break;
				case 202:   if(((US.IS.SC.varPower  / US.IS.SC.ui_MaxPower) * 100) < OffCondition[i].SkillValue) 	{Check = true;}break;
				// The off timer reads SkillValue, not SkillTime, as the seconds since LocalTime.
				case 211:   if(LocalTime + OffCondition[i].SkillValue <= Time.time  ){ Check = true; } break;
				case 232:
					for(int j=0; j<US.LM.enemyListData.Count;j++) { if(Vector3.Distance (US.LM.enemyListData[j].shipOBJ.transform.position, US.transform.position) <= (US.shipData.View_Range )) { AllyCount++; } } if(AllyCount < OffCondition[i].SkillValue ){Check = true;} break;
				// Code 261 always passes, unless an earlier slot has already decided the result.
				case 261 :  Check = true; break;
				default: break;
			}}
				if(ES != null){
					switch(OffCondition[i].SkillCondition){

					case 132:
						// For the enemy ship these count the ally list and pass when the count is
						// at most SkillValue. The user-ship branch needs strictly fewer.
						for(int j=0; j<ES.LM.allyListData.Count;j++) { if(Vector3.Distance (ES.LM.allyListData[j].shipOBJ.transform.position, ES.transform.position) <= (ES.shipData.View_Range )) { AllyCount++; } } if(AllyCount <= OffCondition[i].SkillValue ){Check = true;} break;
					case 202:   if(((ES.IS.SC.varPower  / ES.IS.SC.ui_MaxPower) * 100) < OffCondition[i].SkillValue) 	{Check = true;}break;
					case 211:   if(LocalTime + OffCondition[i].SkillValue <= Time.time  ){ Check = true; } break;
					case 232:
						for(int j=0; j<ES.LM.allyListData.Count;j++) { if(Vector3.Distance (ES.LM.allyListData[j].shipOBJ.transform.position, ES.transform.position) <= (ES.shipData.View_Range )) { AllyCount++; } } if(AllyCount <= OffCondition[i].SkillValue ){Check = true;} break;
					case 261 :  Check = true; break;
					default: break;
					}}
				
				// The first passing off slot decides the result.
				if(Check){ ret = 0; break; }
			}
		}
		return ret;
		
	}
	
	// 변수 값 온오프 체크 함수
	public bool IsSkillAiCheckTime()
	{
		bool ret = false;

		// Nothing happens until the scheduled time has passed. After that, a new interval is drawn
		// whether or not this call returns true.
		if(SkillRandomTime < Time.time){
			// With interval 2 due at 10, a call at 13 is 3 late, under 4, and returns true. A call
			// at 15 is 5 late and returns false.
			if(SkillRandomTimeInterval*2 > (Time.time-SkillRandomTime)) ret = true;

			// Float Random.Range can return either bound, so a range with equal bounds gives a
			// fixed wait.
			if(!SkillCheck){ SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOnCheckTime_Min, SkillOnCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
			else		   { SkillRandomTimeInterval = UnityEngine.Random.Range (SkillOffCheckTime_Min, SkillOffCheckTime_Max); SkillRandomTime = Time.time + SkillRandomTimeInterval; }
		}

		return ret;
	}
}
