using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One AI pattern record, read from the Ingame_Enemy_AI_Status XML by its Index. It holds up to
/// five conditions, point-choice settings, one effect range, a limit time and an attack order.
/// </summary>
public class IngameEnemyAI {
	// AI 인덱스
	public int AIpattern;
	
	public int AIPatternPlayCount { get; set; }
	
	// 현재 AI 부모 리스트 위치의 조건 8대 기준 수치 Max Min 2개
	// ㅡ이게 있는 이유는 AI 공통 조건 하나를 수정하면 모든 몬스터에게 다 적용되는구조라서(조건은 겹치는 경우는 없을거라고 판단)
	//보스몬스터가 사망한후 그 다음 행동을 취하기 위해서의 조건으로 이용되거나 의외의 활용법이 있을것으로 예상
	// 게이머 시점이 반영됨 / 몬스터 시점이 반영됨 / 몬스터 시점의 수치를 감안하여 타겟 타입이 필요함
	public int[] AIpatternNum = new int[5];
	/// <summary>
	/// Min is a float and Max an int, matching how each is parsed below. Case 72 stores a pattern
	/// index in Min.
	/// </summary>
	public float[] AIpatternConditionMin = new float[5];
	public int[] AIpatternConditionMax = new int[5];
	
	// AI 포인트 설정을 위한 구간 시간 및 변수
	public int PointConditionType { get; set; }			// 1. Targetting 타겟에게 다가간다(타겟을 중심으로 선회가 발생되지 않음) 2. Evasion 타겟을 바라보면서 타겟에게서 멀어진다
	public int PointMaxAngle	{ get; set; }			// 타겟의 중심 앙각으로 부터 몇도의 가중치가 있는가
	public int PointDistanceType	{ get; set; }		// 캐릭터가 움직이는 길이의 표준값 / 요게 높을수록 더 먼 적들을 찾아서 쳐들어감 # x
	public int SafePointMin	{ get; set; }				// 타겟으로부터 안전한 지점의 수치값 최소값 0을 곱해주세요
	public int SafePointMax	{ get; set; }				// 타겟으로부터 안전한 지점의 수치값 최대값 0을 곱해주세요
	
	// AI 구간 시간 및 퍼센트
	public int EffectConditionType	{ get; set; }		// 몬스터가 현재 처한 상황을 게임 시스템 내의 조건으로 target condition 판별하는 랜덤값을 이용하여 수치값 구간 분할
	public float EffectMinValue		{ get; set; }		// 수치의 최소값 effect condition이 적용되는 기준조건
	public float EffectMaxValue		{ get; set; }		// 수치의 최대값 effect condition이 적용되는 기준조건
	
	// AI 제한시간
	public int AIPatternLimitTime		{ get; set; }	// AI 부모 리스트 위치의 제한시간
	public int CurrentAIPatternLimitTime{ get; set; }	// 현재 AI 부모 리스트 위치의 남은 제한 시간
	
	public int AIRandomValue			{ get; set; }	// 난수
	
	// 공격 범위 우선순위
	public int[] AttackAISearch = new int[3];			// 몹의 Enemy무기에 각각 우선순위 번호를 몹의 공격 범위 내에 들면 pick up 우선순위는 Search부터
	
	// 생성자
	public IngameEnemyAI(string AIIndex) {
		// An index of "0" reads no XML and leaves every field at its default zero.
		if(AIIndex == "0") return;
		
		// 적의 스테이터스 XML 파일
		TextAsset EnemyStatus = Resources.Load("XML/Enemy/Ingame_Enemy_AI_Status") as TextAsset;
		
		// xml 선언
		XmlDocument xmlDoc = new XmlDocument();
		
		// xml text 읽어들이기
		xmlDoc.LoadXml(EnemyStatus.text);
		
		// xml Node 선언
		XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Status");
		
		// Every Status node is scanned. If two share this Index, the later one overwrites the
		// fields. Each element read below must exist on a matching node; a missing one yields null
		// and throws.
		foreach (XmlNode node in nodeList) {
			if(node["Index"].InnerText == AIIndex) {
				AIpattern = int.Parse(node["Index"].InnerText);
				// Slots 1 to 5 fill array indices 0 to 4. Names are built as "ConditionType0"+i,
				// so this only works for single-digit slots. A slot whose type is "0" is skipped
				// and keeps zeros. MaxValue must be integer text, or int.Parse throws.
				for(int i = 1; i <= 5; i++) {
					if(node["ConditionType0"+i].InnerText != "0") {
						AIpatternNum[i-1] = int.Parse(node["ConditionType0"+i].InnerText);
						AIpatternConditionMin[i-1] = float.Parse(node["MinValue0"+i].InnerText, CultureInfo.InvariantCulture);
						AIpatternConditionMax[i-1] = int.Parse(node["MaxValue0"+i].InnerText);
					}
				}
				
				// LimitTime seeds both the limit and the remaining time.
				int A = int.Parse(node["LimitTime"].InnerText);
				AIPatternLimitTime = A; CurrentAIPatternLimitTime = A;
				PointConditionType = int.Parse(node["PointConditionType"].InnerText);
				PointMaxAngle = int.Parse(node["PointMaxAngle"].InnerText);
				PointDistanceType = int.Parse(node["PointDistanceType"].InnerText);
				SafePointMin = int.Parse(node["PointMinCheck"].InnerText);
				SafePointMax = int.Parse(node["PointMaxCheck"].InnerText);
				// Only the first effect condition, suffix 01, is read.
				EffectConditionType = int.Parse(node["EffectConditionType01"].InnerText);
				EffectMinValue = float.Parse(node["EffectMinValue01"].InnerText, CultureInfo.InvariantCulture);
				EffectMaxValue = float.Parse(node["EffectMaxValue01"].InnerText, CultureInfo.InvariantCulture);
				
				// AttackOrder02 and 03 are read only when 01 is non-zero. Otherwise all three stay
				// 0.
				if(node["AttackOrder01"].InnerText != "0") {
					AttackAISearch[0] = int.Parse(node["AttackOrder01"].InnerText);
					AttackAISearch[1] = int.Parse(node["AttackOrder02"].InnerText);
					AttackAISearch[2] = int.Parse(node["AttackOrder03"].InnerText);
				}
			}
		}
	}
	
	/// <summary>
	/// sequence is the index into the condition arrays, 0 to 4. Pattern numbers with no check here,
	/// including 17 and 31, return false.
	/// </summary>
	public bool ConditionCheck(int PatternNum, Enemy_Unit E, int sequence, GameMng IngameMng) {
		int A = sequence;
		int TargetCount=0;
		switch (PatternNum) {
		case 1 : // AI 아무일도 하지 않는 Reverie
			return true;
		case 12 : // 타겟이 몬스터를 주시하는 경우 - 게임 요소
			RaycastHit hit;
			for (int i = 0; i < IngameMng.PU.Count; i++) {
				// Both ends of the sight line sit at a fixed height of 5.5, whatever the real
				// heights. A unit counts only when the first hit's root is that unit's own object.
				Vector3 LookPoint = new Vector3(E.transform.position.x, 5.5f, E.transform.position.z);
				Vector3 TargetPoint = new Vector3(IngameMng.PU[i].transform.position.x, 5.5f, IngameMng.PU[i].transform.position.z);
				if(!IngameMng.PU[i].Dead && Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= E.ViewDistance && Physics.Linecast(LookPoint, TargetPoint, out hit) && hit.transform.root.gameObject == IngameMng.PU[i].gameObject) {
					TargetCount++;
				}
			}
			// For example, a Min of 2 needs at least two living units watching within
			// ViewDistance.
			if(TargetCount >= AIpatternConditionMin[A]) {
				return true;
			}
			break;
		case 14 : // 타겟이 미션 오브젝트를 주시하는 경우 - 게임 요소
			for(int i = 0; i < IngameMng.MissionObject.Count; i++) {
				Vector3 LookPoint = new Vector3(E.transform.position.x, 5.5f, E.transform.position.z);
				Vector3 TargetPoint = new Vector3(IngameMng.MissionObject[i].transform.position.x, 5.5f, IngameMng.MissionObject[i].transform.position.z);
				// Objects without IngameMissionObject are skipped. The first thing the ray hits
				// must carry the MissionCollider tag.
				if(IngameMng.MissionObject[i].GetComponent<IngameMissionObject>() != null && !IngameMng.MissionObject[i].GetComponent<IngameMissionObject>().Dead && Vector3.Distance(IngameMng.MissionObject[i].transform.position, E.transform.position) <= E.ViewDistance && Physics.Linecast(LookPoint, TargetPoint, out hit) && hit.transform.tag == "MissionCollider") {
					TargetCount++;
				}
			}
			if(TargetCount >= 1) {
				return true;
			}
			break;
		case 16 : // 타겟의 엄호차량 - 게임 요소
			for (int i = 0; i < IngameMng.PTU.Count; i++) {
				// Counted by distance alone, with no sight or Dead test.
				if(Vector3.Distance(IngameMng.PTU[i].transform.position, E.transform.position) <= E.ViewDistance) {
					TargetCount++;
				}
			}
			if(TargetCount >= 1) {
				return true;
			}
			break;
		case 17 : // 타겟와 근접 - 게임 요소
			break;
		case 31 : // 타겟의 현재 HP - 타겟 요소
			break;
		case 41 : // 몬스터에서 타겟 간거리
			// Finds the nearest unit, dead or alive, starting from 20000. If none is that close,
			// Vec stays at the world origin and the test below measures against it.
			float distance = 20000.0f;
			Vector3 Vec = Vector3.zero;
			for(int i = 0; i < IngameMng.PU.Count; i++) {
				if(Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= distance) {
					distance = Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position);
					Vec = IngameMng.PU[i].transform.position;
				}
			}
			// True when the nearest unit is at least Min away.
			if(Vector3.Distance(Vec, E.transform.position) >= AIpatternConditionMin[A]) {
				return true;
			}
			break; 
		case 72 : // 특정 AI 패턴의 실행 횟수
			
			for(int i = 0; i < E.AIList.Count; i++) {
				// Min holds a pattern index and Max a play count. For example, with Min 3 and Max
				// 2, this is true once any entry with pattern 3 has played twice or more.
				if(E.AIList[i].AIpattern == AIpatternConditionMin[A] && E.AIList[i].AIPatternPlayCount >= AIpatternConditionMax[A]) {
					return true;
				}
			}
			
			break; 
			
		}
		return false;
	}
	
	/// <summary>
	/// One candidate spot and its sight-line count for scoring.
	/// </summary>
	private struct TarT{
		public Transform Trans;
		public int SafePoint;
	}

	
	/// <summary>
	/// Returns a move destination. Type 0 returns the current position. Types 1 and 2 pick from
	/// EDSList. Any other type returns Vector3.zero.
	/// </summary>
	public Vector3 PointChoice(Enemy_Unit E, GameMng IngameMng) {
		// Candidates must lie within MoveDistance, at least 1 away, and not at CurrentTargetVec3.
		float distance = E.MoveDistance; // E.MoveDistance 하드코딩으로 수정하면 캐릭의 성향에 따라서 길이가 막 잡아나가는 놈도 나올 수 있음 
		float Temp = 20000;
		Vector3 Vec = Vector3.zero;
		List<TarT> tarT = new List<TarT>();
		RaycastHit hit;
		
		// 공격형 AI
		if(PointConditionType == 0) {
			return E.transform.position;
		}
		
		// 회피기동형 AI
		else if(PointConditionType == 1) {
			for (int i = 0; i < IngameMng.PU.Count; i++) {
				if(Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= Temp) {
					Temp = Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position);
					Vec = IngameMng.PU[i].transform.position;
				}
			}
			if(E.WayPointCheck.Count == 0) {
				// LookAt runs first because the angle filter below uses transform.forward. The
				// PointMaxAngle cone is therefore centred on the nearest unit, or on the first
				// waypoint when one exists.
				E.transform.LookAt(Vec);
			} else {
				E.transform.LookAt(E.WayPointCheck[0]);
			}
			// Reset so the result is Vector3.zero when no candidate passes the SafePoint filter.
			Vec = Vector3.zero;
			// 이동지점을 탐색하여 이동지점 중에 이동하면 안전한 위치를 찾아가는 구간
			for(int i = 0; i < E.EnemyScript.EDSList.Count; i++) {
				float threatDistance = Vector3.Distance(E.transform.position, E.EnemyScript.EDSList[i].position);
				if(threatDistance <= distance && threatDistance >= 1 && E.EnemyScript.EDSList[i].position != E.CurrentTargetVec3){
					float threatAngle = Vector3.Angle(E.transform.forward, E.EnemyScript.EDSList[i].position - E.transform.position);
					if(threatAngle <= PointMaxAngle) {
						TarT NewTarT = new TarT();
						NewTarT.Trans = E.EnemyScript.EDSList[i];
						NewTarT.SafePoint = 0;
						tarT.Add(NewTarT);
					}
				}
			}
			if(tarT.Count != 0) {
				for(int i = 0; i < tarT.Count; i++) {
					int Count = 0;
					for(int j = 0; j < IngameMng.PU.Count; j++) {
						if(!IngameMng.PU[j].Dead) {
							// Type 1 scores cover. It counts living units whose line to the spot,
							// raised 1 unit at both ends, first hits something else, and it counts
							// every dead unit. A line that hits nothing adds 0.
							if(Physics.Linecast(tarT[i].Trans.position + (new Vector3(0, 1, 0)), IngameMng.PU[j].transform.position + (new Vector3(0, 1, 0)), out hit) && hit.transform.root.gameObject != IngameMng.PU[j].gameObject) {
								Count ++;
							}
						}
						else {
							Count++;
						}
					}
					TarT NewTarT = new TarT();
					NewTarT.Trans = tarT[i].Trans;
					NewTarT.SafePoint = Count;
					tarT[i] = NewTarT;
				}
				// Candidates farther than 2000 are never chosen.
				Temp = 2000;
			// 거리가 인접한가?
				List<TarT> NewCheckTarT = new List<TarT>();
				for(int i = 0; i < tarT.Count; i++) {
					// The SafePoint range is inclusive. Among the kept spots the nearest wins, and
					// a tie goes to the later one because of <=.
					if(tarT[i].SafePoint >= SafePointMin && tarT[i].SafePoint <= SafePointMax) {
						NewCheckTarT.Add(tarT[i]);
					}
				}
				foreach (TarT TT in NewCheckTarT) {
					if(Vector3.Distance(E.transform.position, TT.Trans.position) <= Temp) {
						Temp = Vector3.Distance(E.transform.position, TT.Trans.position);
						Vec = TT.Trans.position;
					}															
				}
			} else {
				for (int i = 0; i < IngameMng.PU.Count; i++) {
					if(Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= Temp) {
						Temp = Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position);
						Vec = IngameMng.PU[i].transform.position;
					}
				}
				// Fallback is a point 10 units straight away from the nearest unit. If both stand
				// at the same position, Normalize gives zero and the result is the unit's own
				// position.
				Vec = E.transform.position + Vector3.Normalize(E.transform.position - Vec) * 10;
			}
			
		}
		
		// 도주형 AI
		else if(PointConditionType == 2) {			
			for (int i = 0; i < IngameMng.PU.Count; i++) {
				if(Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= Temp) {
					Temp = Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position);
					Vec = IngameMng.PU[i].transform.position;
				}
			}
			// Type 2 faces away from the nearest unit, or away from the first waypoint when one
			// exists.
			Vec = E.transform.position + Vector3.Normalize(E.transform.position - Vec) * 10;
			if(E.WayPointCheck.Count == 0) {
				E.transform.LookAt(Vec);
			} else {
				E.transform.LookAt(E.transform.position + Vector3.Normalize(E.transform.position - E.WayPointCheck[0].position) * 10);
			}
			Vec = Vector3.zero;
			// 이동지점을 탐색하여 이동지점 중에 이동하면 안전한 위치를 찾아가는 구간
			
			for(int i = 0; i < E.EnemyScript.EDSList.Count; i++) {
				float threatDistance = Vector3.Distance(E.transform.position, E.EnemyScript.EDSList[i].position);
				if(threatDistance <= distance && threatDistance >= 1 && E.EnemyScript.EDSList[i].position != E.CurrentTargetVec3){
					float threatAngle = Vector3.Angle(E.transform.forward, E.EnemyScript.EDSList[i].position - E.transform.position);
					if(threatAngle <= PointMaxAngle) {
						TarT NewTarT = new TarT();
						NewTarT.Trans = E.EnemyScript.EDSList[i];
						NewTarT.SafePoint = 0;
						tarT.Add(NewTarT);
					}
				}
			}
			if(tarT.Count != 0) {
				for(int i = 0; i < tarT.Count; i++) {
					int Count = 0;
					for(int j = 0; j < IngameMng.PU.Count; j++) {
						if(!IngameMng.PU[j].Dead) {
							// Unlike type 1, this counts living units with a clear line to the
							// spot, measured at ground positions with no lift. Dead units add 0,
							// so the SafePoint range means visibility here.
							if(Physics.Linecast(tarT[i].Trans.position, IngameMng.PU[j].transform.position, out hit) && hit.transform.root.gameObject == IngameMng.PU[j].gameObject) {
								Count ++;
							}
						}
					}
					TarT NewTarT = new TarT();
					NewTarT.Trans = tarT[i].Trans;
					NewTarT.SafePoint = Count;
					tarT[i] = NewTarT;
				}
				Temp = 2000;
				List<TarT> NewCheckTarT = new List<TarT>();
				for(int i = 0; i < tarT.Count; i++) {
					if(tarT[i].SafePoint >= SafePointMin && tarT[i].SafePoint <= SafePointMax) {
						NewCheckTarT.Add(tarT[i]);
					}
				}
				foreach (TarT TT in NewCheckTarT) {
					if(Vector3.Distance(E.transform.position, TT.Trans.position) <= Temp) {
						Temp = Vector3.Distance(E.transform.position, TT.Trans.position);
						Vec = TT.Trans.position;
					}															
				}
			} else {
				for (int i = 0; i < IngameMng.PU.Count; i++) {
					if(Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position) <= Temp) {
						Temp = Vector3.Distance(IngameMng.PU[i].transform.position, E.transform.position);
						Vec = IngameMng.PU[i].transform.position;
					}
				}
				Vec = E.transform.position + Vector3.Normalize(E.transform.position - Vec) * 10;
			}
			
		}
		
		
		return Vec;
	}
	
	
}
