/*
 * Runs one generator that feeds the Kappa boss. Start registers it in GameMng.KappaGenerator at
 * SlotNum and builds its HP bar. Update watches for destruction, which costs the Kappa a tenth of
 * its max health and removes this generator from the Kappa's counts. Update also advances Turn on
 * frames when the Kappa's second order has ended: at 2 the generator rebuilds, and at 4 it enters
 * the boost stage. InstantObj and DestroyObj play the raise and collapse animations as timed
 * steps.
 */
using UnityEngine;
using System.Collections;

public class KappaGenerator : MonoBehaviour 
{
	private GameMng IngameMng;
	public Enemy_Kappa EK;

	//Status
	public int CurrentHealth, MaxHealth;

	public int Turn;

	//Etc
	public int SlotNum;

	//UI
	public GameObject EnemyUI;

	/// <summary>
	/// Becomes true once destruction has been handled, so the death block runs only once per life.
	/// </summary>
	private bool LiveCheck;

	private UIProgressBar HealthSlider;

	//------Default------
	
	void Start () 
	{
		IngameMng = Camera.main.GetComponent<GameMng>();
		IngameMng.KappaGenerator[SlotNum] = this;
		//UI
		EnemyUI = Instantiate(Resources.Load("Prefab/InGame/UI/Enemy_HP"), Vector3.zero, Quaternion.identity) as GameObject;
		EnemyUI.transform.FindChild("NameLabel").GetComponent<UILabel>().text = name;
		EnemyUI.GetComponent<UIFollowTarget>().target = transform.FindChild("Enemy_UITarget");
		EnemyUI.transform.parent = GameObject.Find("UI Root").transform;
		EnemyUI.transform.localScale = Vector3.one;
		HealthSlider = EnemyUI.GetComponentInChildren<UIProgressBar>();
	}
	
	/// <summary>
	/// Raises the generator in timed steps. The gate tweens play in reverse while the body rises;
	/// the legs unfold after 1.5 s, the gates turn back after 0.8 s more, and the normal top
	/// appears after another 0.8 s. It also counts itself into NormalGeneratorCount and sets Turn
	/// to 2.
	/// </summary>
	public IEnumerator InstantObj()
	{
		EK.NormalGeneratorCount++;
		Turn = 2;
		
		transform.FindChild("Generator/Generator_Fine/Gate_01").GetComponent<TweenRotation>().PlayReverse();
		transform.FindChild("Generator/Generator_Fine/Gate_02").GetComponent<TweenRotation>().PlayReverse();
		transform.FindChild("Gate").gameObject.SetActive(false);
		transform.FindChild("Generator").GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(1.5f);
		
		
		transform.FindChild("Leg_01").GetComponent<TweenRotation>().PlayForward();
		transform.FindChild("Leg_02").GetComponent<TweenRotation>().PlayForward();
		transform.FindChild("Leg_03").GetComponent<TweenRotation>().PlayForward();
		transform.FindChild("Leg_04").GetComponent<TweenRotation>().PlayForward();
		yield return new WaitForSeconds(0.8f);

		transform.FindChild("Generator/Generator_Fine/Gate_01").GetComponent<TweenRotation>().PlayForward();
		transform.FindChild("Generator/Generator_Fine/Gate_02").GetComponent<TweenRotation>().PlayForward();

		yield return new WaitForSeconds(0.8f);
		transform.FindChild("Generator/Kappa_G_Normal").gameObject.SetActive(true);
	}


	/// <summary>
	/// Plays the raise in reverse. Effects turn on and the tops hide, the legs fold over 0.8 s and
	/// the body lowers over 1.5 s. Then the gate and green light return and the effects are
	/// cleared.
	/// </summary>
	IEnumerator DestroyObj ()
	{
		transform.FindChild("Generator/Turret_Damaged").gameObject.SetActive(true);
		transform.FindChild("Generator/Turret_Explosion").gameObject.SetActive(true);

		transform.FindChild("Generator/Kappa_G_Normal").gameObject.SetActive(false);
		transform.FindChild("Generator/Kappa_G_PowerTop").gameObject.SetActive(false);
		transform.FindChild("Leg_01").GetComponent<TweenRotation>().PlayReverse();
		transform.FindChild("Leg_02").GetComponent<TweenRotation>().PlayReverse();
		transform.FindChild("Leg_03").GetComponent<TweenRotation>().PlayReverse();
		transform.FindChild("Leg_04").GetComponent<TweenRotation>().PlayReverse();
		yield return new WaitForSeconds(0.8f);
		
		transform.FindChild("Generator").GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(1.5f);
		
		
		transform.FindChild("Gate").gameObject.SetActive(true);
		transform.FindChild("Generator/Generator_Fine/Green_Color").gameObject.SetActive(true);
		transform.FindChild("Generator/Generator_Fine/RED_Color").gameObject.SetActive(false);

		transform.FindChild("Generator/Turret_Damaged").gameObject.SetActive(false);
		transform.FindChild("Generator/Turret_Explosion").gameObject.SetActive(false);
	}
	
	//------Update------
	
	void Update ()
	{
		//파괴 체킹
		if (!LiveCheck)
		{
			if (CurrentHealth <= 0)
			{
				transform.FindChild("Generator/Generator_Fine").gameObject.SetActive(false);
				transform.FindChild("Generator/Generator_Wreck").gameObject.SetActive(true);
			
				StartCoroutine(DestroyObj());
				LiveCheck = true;
				EK.NormalGeneratorCount--;
				// A generator lost during its boost stage also leaves the boost count.
				if (Turn >= 4)
				{
					EK.BoostGeneratorCount--;
				}
				// Starting from -1, three order-end ticks bring Turn to 2 (rebuild), and two more
				// bring it to 4 (boost).
				Turn = -1;

				// For example, a Kappa with 1200 max health loses 120.
				EK.CurrentHealth -= Mathf.RoundToInt(EK.MaxHealth * 0.1f);

				EnemyUI.SetActive(false);
			}
			else
			{
				HealthSlider.value = (float)CurrentHealth/(float)MaxHealth;
			}
		}

		//명령 끝났을때
		if (IngameMng.Ready && EK.OrderEnd[1])
		{
			// Turn grows on every frame where the Kappa's OrderEnd[1] is set while Ready. Values
			// past 4 trigger nothing more.
			Turn++;
			if (Turn == 2)
			{
				CurrentHealth = MaxHealth;
				EK.NormalGeneratorCount++;
				LiveCheck = false;
				EnemyUI.SetActive(true);
				
				transform.FindChild("Generator/Generator_Fine").gameObject.SetActive(true);
				transform.FindChild("Generator/Generator_Wreck").gameObject.SetActive(false);
				
				StartCoroutine(InstantObj());
			}
			else if (Turn == 4)
			{
				EK.BoostGeneratorCount++;
				transform.FindChild("Generator/Generator_Fine/Green_Color").gameObject.SetActive(false);
				transform.FindChild("Generator/Generator_Fine/RED_Color").gameObject.SetActive(true);
				
				transform.FindChild("Generator/Kappa_G_Normal").gameObject.SetActive(false);
				transform.FindChild("Generator/Kappa_G_PowerTop").gameObject.SetActive(true);
			}
		}
	}
}
