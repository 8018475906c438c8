/*
 * Spawns and drives a set of mines from a root object that holds their per-mine state in parallel
 * arrays indexed by instNum. InstMine clones the mine and explosion templates ObjectMaxCount times
 * and gives each mine copy a link back to the root and its index. MineRandomInitialize then fans
 * the mines out and starts them. On the root, Update slows each mine to a stop, explodes the mines
 * when a lifetime ends, and clears starter once every mine is inactive. Trigger contacts on a mine
 * copy are sent back to the root's ExplosionMine, which damages the hit ship.
 */
using System.Collections.Generic;
using UnityEngine;

public class InShip_MineOBJ : MonoBehaviour
{

	public string teamTag;
	public bool isRootOBJ;

	public GameObject mineOBJ;
	public GameObject mineExplosionEFF;

	public InShip_MineOBJ instMineRoot;
	public int instNum;
	public List<GameObject> instMineOBJ;
	public List<ParticleSystem> instMineExplosionEFF;

	public bool starter;
	private float startTime;
	float[] injectionStopTime;
	float[] injectionLifeTime;
	float[] injectionSpeed;
	Vector3[] injectionVec;
	private float mineDamage;

	public InShip_Skill _InShip_Skill;
	public int _SkillNum;

	public SkillFunction _SetSkill;

	public SkillOBJ MineData;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		// Only the root runs movement and lifetime. The mine copies react only through
		// OnTriggerEnter.
		if( isRootOBJ && startTime > 0 )
		{
			MineMove();
			EndMine();
		}
    }


	public void InstMine( InShip_Skill inShip_Skill, int skillNum )
	{

		_InShip_Skill = inShip_Skill;
		_SkillNum = skillNum;
		_SetSkill = inShip_Skill._SetSkill[ skillNum ];
		teamTag = _InShip_Skill.IS.SC.ThisTag;

		MineData = _SetSkill.ObjectStatus;

		int maxMine = (int)_SetSkill.ObjectMaxCount;

		injectionVec = new Vector3[ maxMine ];

		injectionStopTime = new float[ maxMine ];

		injectionLifeTime = new float[ maxMine ];

		injectionSpeed = new float[ maxMine ];
		

		for( int i = 0; i < maxMine; i ++ )
		{
			// Each copy carries its own InShip_MineOBJ, which is what lets OnTriggerEnter on a
			// copy reach the root.
			instMineOBJ.Add( Instantiate( mineOBJ, transform.position, Quaternion.identity ) as GameObject );

			instMineOBJ[ i ].transform.parent = this.transform;

			GameObject mineExplosionRootEFF = Instantiate( mineExplosionEFF, transform.position, Quaternion.identity ) as GameObject;

			// Only the first child particle system of each explosion instance is kept and indexed
			// alongside its mine.
			instMineExplosionEFF.Add( mineExplosionRootEFF.transform.GetChild( 0 ).GetComponent< ParticleSystem >() );

			instMineExplosionEFF[ i ].transform.parent = this.transform;;

			InShip_MineOBJ mineObjectControl = instMineOBJ[ i ].GetComponent< InShip_MineOBJ >();

			mineObjectControl.instMineRoot = this;

			mineObjectControl.teamTag = teamTag;

			mineObjectControl.instNum = i;

			instMineOBJ[ i ].SetActive( false );

			instMineExplosionEFF[ i ].gameObject.SetActive( false );


		}

		// The templates are hidden after cloning, so only the copies appear in play.
		mineOBJ.SetActive( false );

		mineExplosionEFF.SetActive( false );

	}


	public void MineRandomInitialize( float speed )
	{
		starter = true;

		startTime = Time.time;



		for( int i = 0; i < instMineOBJ.Count; i ++ )
		{
			// The yaw spreads evenly around the root's facing. For example, useAngle 60 gives a
			// random angle between -30° and 30°.
			instMineOBJ[ i ].transform.localEulerAngles = Vector3.up * UnityEngine.Random.Range( -_SetSkill.useAngle * 0.5f, _SetSkill.useAngle * 0.5f );

			instMineOBJ[ i ].transform.position = transform.position;

			// The launch direction is saved now, so turning the mine later does not change its
			// path.
			injectionVec[ i ] = instMineOBJ[ i ].transform.TransformDirection( Vector3.forward );	



			injectionStopTime[ i ] = startTime + UnityEngine.Random.Range( 2f, 4f );
			injectionLifeTime[ i ] = startTime + MineData.LifeTime;
			injectionSpeed[ i ] = UnityEngine.Random.Range( speed, speed + 5 );
			mineDamage = MineData.UseDamage;


			instMineExplosionEFF[ i ].gameObject.SetActive( false );

			// 게임오브젝트 활성화
			instMineOBJ[ i ].SetActive( true );			
		}
	}

	void MineMove()
	{
		// 기뢰의 속도, 위치값 비례값 계산
		float InverseLerpValue = 0.0f;


		for( int i = 0; i < instMineOBJ.Count; i ++ )
		{
			// 전진 시간과 현재 시간의 비례값을 구한다.
			if( injectionStopTime[ i ] > Time.time )
			{
				// Each mine eases from full speed at launch to 0 at its own stop time. The
				// reversed InverseLerp range gives 1 at startTime and 0 at the stop time.
				InverseLerpValue = Mathf.InverseLerp( injectionStopTime[ i ], startTime, Time.time );

				// 비례값을 0~1 사이로 고정
				InverseLerpValue = Mathf.Clamp01( InverseLerpValue );

				instMineOBJ[ i ].GetComponent< Rigidbody >().velocity = injectionVec[ i ] * injectionSpeed[ i ] * InverseLerpValue;
			}
		}
	}

	void EndMine()
	{
		int instMineCheckCount = 0;

		for( int i = 0; i < instMineOBJ.Count; i ++ )
		{
			// 마인 기뢰 지속시간을 넘우가면 단순한 사망으로 처리.
			if( injectionLifeTime[ i ] < Time.time )
			{
				// A null target makes ExplosionMine detonate every mine that is still active, not
				// only mine i.
				ExplosionMine( null, i );
			}

			// 모든 마인 비활성화가 되었을 때, 기뢰를 설치한 함대의 발사를 비활성화한다.
			if( !instMineOBJ[ i ].activeSelf )
			{
				instMineCheckCount ++;
			}

			// 기뢰등 을 설정한 함대 발사기능을 비활성화 한다.
			if( instMineCheckCount == instMineOBJ.Count )
			{
				starter = false;
			}
		}
	}

	public void OnTriggerEnter( Collider other )
	{
		// Player mines react to "Enemy_Ship" colliders. Mines of any other team react to "Player"
		// colliders.
		if( teamTag == "Player" )
		{
			if( other.tag == "Enemy_Ship" )
			{
				instMineRoot.ExplosionMine( other, instNum );
			}
		}
		else
		{
			if( other.tag == "Player" )
			{
				instMineRoot.ExplosionMine( other, instNum );			
			}
		}

	}

	public void ExplosionMine( Collider target, int instNum )
	{

		if( target != null )
		{

			Transform parentTrans = target.transform;

			// Climbs from the hit collider toward the root of its hierarchy until it finds an
			// InShip_Status. If none is found by the root, no damage is applied, but the mine
			// still explodes.
			while( true )
			{
				InShip_Status insStatus = parentTrans.GetComponent< InShip_Status >();
				
				if( insStatus == null )
				{
					if( parentTrans == target.transform.root )
						break;
					else
					{
						parentTrans = parentTrans.parent;
					}
				}
				else
				{
					// mineDamage is negated because ChangedHull takes a signed change to the hull.
					insStatus.ChangedHull( -mineDamage );
					insStatus.ChangeBreak(  MineData.BreakeType01,  MineData.BreakeType02,  MineData.BreakeType03 );


					break;
				}
			}			


			// The effect is moved to the mine before the mine is hidden, so the blast plays where
			// the mine was.
			instMineExplosionEFF[ instNum ].transform.position = instMineOBJ[ instNum ].transform.position;

			instMineExplosionEFF[ instNum ].gameObject.SetActive( true );

			instMineExplosionEFF[ instNum ].Play();

			instMineOBJ[ instNum ].SetActive( false );
		}
		else
		{
			for( int i = 0; i <  instMineOBJ.Count; i ++ )
			{
				if( instMineOBJ[ i ].activeSelf )
				{

					instMineExplosionEFF[ i ].transform.position = instMineOBJ[ i ].transform.position;
					
					instMineExplosionEFF[ i ].gameObject.SetActive( true );
					
					instMineExplosionEFF[ i ].Play();
					
					instMineOBJ[ i ].SetActive( false );	
				}
			}

		}
	}

}
