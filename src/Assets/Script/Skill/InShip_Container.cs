/*
 * Manages a group of containers under a root object named "ContainerRoot" and releases them one at
 * a time as the ship's hull drops. InstContainer must run first: on the root it registers each
 * child container, links it back to the root and sets it up with the same skill data. Each frame
 * the root checks hull against the number of containers left and launches the one nearest the
 * closest ally ship. A launched container drifts forward with slowing speed, explodes on contact
 * with a "Player" collider or when its lifetime ends, and hides itself once its explosion effect
 * reports sequence 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class InShip_Container : MonoBehaviour
{

	public string teamTag;
	public InShip_Container instContainerRoot;
	public List< InShip_Container > instContainerOBJ;

	private float startTime;
	private float injectionStopTime;
	private float injectionLifeTime;
	private float injectionSpeed;
	private float containerDamage;

	public InShip_Skill _InShip_Skill;
	public int _SkillNum;

	public SkillFunction _SetSkill;

	public SkillOBJ ContainerData;
	private bool updateSequence;
	private int selectNum = -1;

	private ExplosionControl ExplosionEff;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		if( name.Equals( "ContainerRoot" ) )
		{
			if( instContainerOBJ.Count > 0 )
			{
				// The threshold is 0.1 per remaining container minus 0.1. With 5 left, the root
				// launches one once the hull ratio falls below 0.4. Each launch removes an entry,
				// so the next one needs a lower hull.
				if( ( instContainerOBJ.Count * 0.1f ) -0.1f > ( _InShip_Skill.IS.SC.varHull / _InShip_Skill.IS.SC.ui_MaxHull ) )
				{
					SelectInjectionContainer();
				}
			}
		}
		else
		{
			// startTime is set only by ContainerRandomInitialize, so a container that has not been
			// launched does nothing.
			if( startTime > 0 )
			{
				ContainerInjection();
				
				EndContainer();
			}
		}
    }


	public void InstContainer( InShip_Skill inShip_Skill, int skillNum )
	{
		_InShip_Skill = inShip_Skill;
		_SkillNum = skillNum;
		_SetSkill = inShip_Skill._SetSkill[ skillNum ];
		teamTag = _InShip_Skill.IS.SC.ThisTag;

		ContainerData = _SetSkill.ObjectStatus;

		int maxContainer = (int)_SetSkill.ObjectMaxCount;
		
		injectionStopTime = 0;
		
		injectionLifeTime = 0;
		
		injectionSpeed = 0;

		// Only the root walks its children. The children are set up by the same call, but their
		// own names skip this branch, so the setup does not recurse further.
		if( name.Equals( "ContainerRoot" ) )
		{
			for( int i = 0; i < transform.childCount; i ++ )
			{

				InShip_Container InCont = transform.GetChild( i ).GetComponent< InShip_Container >();

				instContainerOBJ.Add( InCont );


				InCont.instContainerRoot = this;

				InCont.InstContainer( inShip_Skill, skillNum );
			}
		}
		
	}

	public void SelectInjectionContainer()
	{
		float shipCompareDis = 0.0f;

		bool selectSystem = false;

		Vector3 shipCompareVec = Vector3.zero;

		// A distance of 0 means "not yet set", so the first ally seeds the search. If the ally
		// list is empty, the target stays at the world origin.
		for( int i = 0; i < _InShip_Skill.IS.LM.allyListData.Count; i ++ )
		{
			if( shipCompareDis == 0.0f )
			{
				shipCompareVec = _InShip_Skill.IS.LM.allyListData[ i ].shipOBJ.transform.position;

				shipCompareDis = ( shipCompareVec - this.transform.position ).sqrMagnitude;
			}
			else
			{
				float checkShipCompareDis = ( _InShip_Skill.IS.LM.allyListData[ i ].shipOBJ.transform.position - this.transform.position ).sqrMagnitude;
				
				if( shipCompareDis > checkShipCompareDis )
				{
					shipCompareVec = _InShip_Skill.IS.LM.allyListData[ i ].shipOBJ.transform.position;
					shipCompareDis = checkShipCompareDis;
				}
			}
		}

		shipCompareDis = 0.0f;

		for( int i = 0; i < instContainerOBJ.Count; i ++ )
		{
			float checkInstContainterDis = ( shipCompareVec - instContainerOBJ[ i ].transform.position ).sqrMagnitude;


			// Among the containers, the nearest one to the chosen ally wins. Once any container
			// faces the ally (angle under 90°), later containers that face away are skipped.
			if( shipCompareDis == 0.0f )
			{
				shipCompareDis = checkInstContainterDis;

				selectNum = i;
			}
			else
			{
				if( selectSystem )
				{
					if( Vector3.Angle( shipCompareVec - instContainerOBJ[ i ].transform.position, instContainerOBJ[ i ].transform.forward ) > 90.0f )
					{
						continue;
					}
				}
				else
				{
					if( Vector3.Angle( shipCompareVec - instContainerOBJ[ i ].transform.position, instContainerOBJ[ i ].transform.forward ) < 90.0f )
					{
						selectSystem = true;
					}				
				}

				if( shipCompareDis > checkInstContainterDis )
				{
					shipCompareDis = checkInstContainterDis;

					selectNum = i;
				}
			}
		}

		if( selectNum >= 0 )
		{
			// Turning off kinematic lets the velocity set in ContainerInjection move the body.
			// Removing the entry keeps it from being picked again and lowers the threshold in
			// Update.
			instContainerOBJ[ selectNum ].GetComponent< Rigidbody >().isKinematic = false;
			instContainerOBJ[ selectNum ].ContainerRandomInitialize( _SetSkill.effSpeed );

			instContainerOBJ.RemoveAt( selectNum );
			
			selectNum = -1;
		}

	}

	public void ContainerRandomInitialize( float speed )
	{
		startTime = Time.time;

		// For example, a roll of 3 means the container pushes forward for 3 seconds after launch.
		injectionStopTime = Time.time + UnityEngine.Random.Range( 2f, 4f );
		injectionLifeTime = Time.time + ContainerData.LifeTime;
		injectionSpeed = UnityEngine.Random.Range( speed, speed + 5 );

		containerDamage = ContainerData.UseDamage;

		for( int i = 0; i < transform.childCount; i ++ )
		{
			if( transform.GetChild( i ).name.Equals( "Capsule_Inject" ) )
			{
				transform.GetChild( i ).gameObject.SetActive( true );
				// The inject effect is reparented to the ship's parent, so it stays where it was
				// released instead of following the container.
				transform.GetChild( i ).parent = _InShip_Skill.IS.transform.parent;

				break;
			}
		}
	}

	void ContainerInjection()
	{
		// 컨테이너의 속도, 위치값 비례값 계산
		float InverseLerpValue = 0.0f;

		// 전진 시간과 현재 시간의 비례값을 구한다.
		if( injectionStopTime > Time.time )
		{
			transform.parent = _InShip_Skill.IS.transform.parent;

			// The arguments run from stop to start, so the value falls from 1 at launch to 0 at
			// the stop time. For example, with start 10, stop 13 and now 11.5, the value is 0.5
			// and the container moves at half speed.
			InverseLerpValue = Mathf.InverseLerp( injectionStopTime, startTime, Time.time );
			
			// 비례값을 0~1 사이로 고정
			InverseLerpValue = Mathf.Clamp01( InverseLerpValue );
			
			GetComponent< Rigidbody >().velocity = transform.forward * injectionSpeed * InverseLerpValue;
		}

	}

	void EndContainer()
	{
		// This fires every frame after the lifetime ends. After the first call the explosion child
		// has been reparented away, so later calls find nothing and ExplosionEff stays set.
		if( injectionLifeTime < Time.time )
		{
			ExplosionContainer();
		}

		if( ExplosionEff != null )
		{
			if( ExplosionEff.updateSequence == 2 )
			{
				gameObject.SetActive( false );
			}
		}
	}

	public void OnTriggerEnter( Collider other )
	{
		// 컨테이너가 폭발하지 않은 상태에서 충돌감지가 가능할 경우.
		// 미사일로 처리하면 다른 함대의 경우 자신의 함대를 감지하지 않을수도 있다.
		if( startTime > 0 )
		{
			if( other.CompareTag( "Player" ) )
			{
				ExplosionContainer();
			}
		}
	}

	public void ExplosionContainer()
	{

		for( int i = 0; i < transform.childCount; i ++ )
		{
			Transform getChild = transform.GetChild( i );
			if( getChild.name.Equals( "Capsule_Explosion" ) )
			{
				ExplosionEff = getChild.GetComponent< ExplosionControl >();
				// The ally list and skill data are handed to the explosion. Reparenting the effect
				// detaches it, so hiding this container does not hide it.
				ExplosionEff.InitDestruct( _InShip_Skill.IS.LM.allyListData, _SetSkill, null );

				getChild.gameObject.SetActive( true );
				getChild.parent = _InShip_Skill.IS.transform.parent;
				break;
			}
		}
	}
}
