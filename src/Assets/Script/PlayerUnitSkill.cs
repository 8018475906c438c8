/*
 * Applies a unit's researched skills to its Player_Unit (MPU) and weapons. Every public method
 * skips incomplete research and picks a skill from two-character codes inside ResearchIndex.
 * PassiveSkillEffect makes lasting stat changes and, for most groups, allocates the SkillCheck
 * flags. ActiveSkillApply and ActiveSkillRevert add and remove conditional buffs; SkillActive and
 * SkillDeActive toggle two of them directly. The flags let a buff be added once and removed only
 * if it was added, so PassiveSkillEffect must run for a group before any method that reads
 * SkillCheck for that group.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerUnitSkill : MonoBehaviour
{


	/// <summary>
	/// Every method edits this unit, and Start reads its XmlSlotNum, so it must be assigned before
	/// Start runs.
	/// </summary>
	public Player_Unit MPU;
	GameMng IngameMng;
	/// <summary>
	/// One flag per conditional buff in the current skill group; true means the buff is currently
	/// added to MPU. It stays null until PassiveSkillEffect runs for group 01, 02, 03, 06, 07, 08
	/// or 21, and the other methods index it without a null check.
	/// </summary>
	bool[] SkillCheck;

	/// <summary>
	/// Whatever this list holds beforehand is replaced in Start by the saved list for MPU's slot.
	/// </summary>
	public List<ResearchInfo> UnitSkillList = new List<ResearchInfo>();

	/// <summary>
	/// The size of IngameMng.PU seen at the end of the last ActiveSkillApply call, used to detect a
	/// change in the unit count.
	/// </summary>
	int PlayerCount;
	/// <summary>
	/// The MPU.DamageCount value already turned into dodge, so ActiveSkillApply adds only the
	/// difference.
	/// </summary>
	int DamageCount;

	void Start()
	{
		// GameMng is expected on the main camera; if it is missing, IngameMng is null and the
		// active methods that read PU will throw.
		IngameMng = Camera.main.GetComponent<GameMng>();
		UnitSkillList = XmlSaveLoad.Game_Data.UnitInfo[MPU.XmlSlotNum].UnitSkillList;
		// Starting value for the unit-count comparison in group 01 skill 06, before any
		// ActiveSkillApply call has stored a real count.
		PlayerCount = 3;
	}

	/// <summary>
	/// Makes lasting changes to MPU and its weapons, mostly by adding to them. Calling it twice for
	/// the same skill applies the change twice.
	/// </summary>
	public void PassiveSkillEffect(ResearchInfo TempSkill)
	{
		if (!TempSkill.ResearchCompleteCheck)
			return;

		// Characters 3–4 of ResearchIndex pick the group and characters 5–6 pick the skill, so the
		// index needs at least 7 characters or Substring throws.
		switch (TempSkill.ResearchIndex.Substring(3, 2))
		{
			case "01":
				// Each call for a group that allocates replaces the array, so any flags set
				// earlier go back to false.
				SkillCheck = new bool[2];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						MPU.MeleeWeaponDamageBuff = TempSkill.Effect[0];
						break;
					case "02":
						MPU.OrderDecrease = true;
						break;
					case "04":
						MPU.ShotgunFireBuff += TempSkill.Effect[0];
						break;
				}
				break;
			case "02":
				SkillCheck = new bool[1];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "02":
						MPU.GetParticleBuff += TempSkill.Effect[0];
						break;
					case "04":
						MPU.Supply.EquipDistance += TempSkill.Effect[0];
						break;
					case "05":
						MPU.Supply.EquipExplosionDistance += TempSkill.Effect[0];
						break;
					case "06":
						MPU.RemainMagazineBuff += TempSkill.Effect[0];
						break;
				}
				break;
			case "03":
				SkillCheck = new bool[3];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "02":
						MPU.OrderDecrease = true;
						break;
					case "05":
						MPU.GetGoldBuff += TempSkill.Effect[0];
						break;
					case "06":
						MPU.NoBulletBuff += TempSkill.Effect[0];
						break;
				}
				break;
			// Groups 04, 05 and 09 do not allocate SkillCheck; in this file their active skills do
			// not read it.
			case "04":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (MPU.MainWeapon != null)
						{
							MPU.MainWeapon.Distance += TempSkill.Effect[0];
						}
						MPU.SubWeapon.Distance += TempSkill.Effect[0];
						break;
				}
				break;
			case "05":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (MPU.MainWeapon != null)
						{
							MPU.MainWeapon.Distance += TempSkill.Effect[0];
						}
						MPU.SubWeapon.Distance += TempSkill.Effect[0];
						break;
				}
				break;
			case "06":
				SkillCheck = new bool[1];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "02":
						if (MPU.MainWeapon != null)
						{
							// Effect[0] is a percentage cut: an aim time of 2.0 with Effect 25
							// becomes 2.0 − 0.5 = 1.5.
							MPU.MainWeapon.CurrentAimtime -= MPU.MainWeapon.CurrentAimtime * (TempSkill.Effect[0] * 0.01f);
						}
						MPU.SubWeapon.CurrentAimtime -= MPU.SubWeapon.CurrentAimtime * (TempSkill.Effect[0] * 0.01f);
						break;
					case "04":
						MPU.MeleeWeaponDamageBuff += TempSkill.Effect[0];
						break;
				}
				break;
			case "07":
				SkillCheck = new bool[1];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "02":
						if (MPU.MainWeapon != null)
						{
							// A percentage cut that is clamped: an angle of 10 with Effect 30
							// drops to 7, but if MinAngle is 8 it is raised back to 8.
							MPU.MainWeapon.CurrentAngle -= MPU.MainWeapon.CurrentAngle * (TempSkill.Effect[0] * 0.01f);
							if (MPU.MainWeapon.CurrentAngle < MPU.MainWeapon.MinAngle)
							{
								MPU.MainWeapon.CurrentAngle = MPU.MainWeapon.MinAngle;
							}
						}
						MPU.SubWeapon.CurrentAngle -= MPU.SubWeapon.CurrentAngle * (TempSkill.Effect[0] * 0.01f);

						if (MPU.SubWeapon.CurrentAngle < MPU.SubWeapon.MinAngle)
						{
							MPU.SubWeapon.CurrentAngle = MPU.SubWeapon.MinAngle;
						}
						break;
					case "03":
						if (MPU.Supply.EquipIndex != null)
						{
							// A percentage increase rounded to an int: a distance of 10 with
							// Effect 20 becomes 12. It only applies when a supply item is
							// equipped.
							MPU.Supply.EquipDistance += Mathf.RoundToInt(MPU.Supply.EquipDistance * (TempSkill.Effect[0] * 0.01f));
						}
						break;
					case "04":
						MPU.OrderDecrease = true;
						break;
					case "05":
						if (MPU.MainWeapon != null)
						{
							MPU.MainWeapon.Distance += TempSkill.Effect[0];
						}
						MPU.SubWeapon.Distance += TempSkill.Effect[0];
						break;
				}
				break;
			case "08":
				SkillCheck = new bool[1];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "02":
						MPU.GetParticleBuff += TempSkill.Effect[0];
						break;
					case "04":
						MPU.OrderDecrease = true;
						break;
					case "05":
						MPU.MoveDistance += TempSkill.Effect[0];
						break;
				}
				break;

			case "09":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						MPU.GetParticleBuff += TempSkill.Effect[0];
						MPU.GetGoldBuff += TempSkill.Effect[1];
						break;
					case "02":
						MPU.RemainMagazineBuff += TempSkill.Effect[0];
						break;
					case "03":
						if (MPU.Supply.EquipIndex != null)
						{
							MPU.Supply.EquipDistance += Mathf.RoundToInt(MPU.Supply.EquipDistance * (TempSkill.Effect[0] * 0.01f));
						}
						break;
				}
				break;

			case "21":
				SkillCheck = new bool[1];
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (MPU.MainWeapon != null)
						{
							MPU.MainWeapon.Distance += TempSkill.Effect[0];
						}
						MPU.SubWeapon.Distance += TempSkill.Effect[0];
						break;
					case "02":
						// Adds Effect[0] both to the current magazine and to the amount reloaded
						// into the sub weapon.
						MPU.SubWeapon.Magazine += TempSkill.Effect[0];
						MPU.SubWeaponReloadBullet += TempSkill.Effect[0];
						break;
				}
				break;
		}

	}

	/// <summary>
	/// Meant to be called repeatedly. Each conditional buff is added once, when its condition holds
	/// and its flag is clear, and the flag is then set. Skills 04/05 "03" and 06 "01" use no flag
	/// and act on every call.
	/// </summary>
	public void ActiveSkillApply(ResearchInfo TempSkill)
	{
		if (!TempSkill.ResearchCompleteCheck)
			return;

		switch (TempSkill.ResearchIndex.Substring(3, 2))
		{
			case "01":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						// Fires only when both TurnBehaviour entries are 2 or less.
						if (MPU.TurnBehaviour[0] <= 2 && MPU.TurnBehaviour[1] <= 2 && !SkillCheck[0])
						{
							MPU.CriticalBuff += TempSkill.Effect[0];
							SkillCheck[0] = true;
						}
						break;
					case "06":
						// True whenever IngameMng.PU has changed size since the previous call (or
						// differs from 3 on the first call). The bonus is added once and stays
						// until ActiveSkillRevert removes it.
						if (PlayerCount != IngameMng.PU.Count && !SkillCheck[1])
						{
							MPU.DefaultDamage += TempSkill.Effect[0];
							SkillCheck[1] = true;
						}
						break;
				}
				break;
			case "02":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (MPU.TurnBehaviour[0] <= 2 && MPU.TurnBehaviour[1] <= 2 && !SkillCheck[0])
						{
							MPU.DamageReduce += TempSkill.Effect[0];
							SkillCheck[0] = true;
						}
						break;
				}
				break;
			case "03":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						// Unlike the other turn checks, this needs both TurnBehaviour entries to
						// be exactly 3.
						if (MPU.TurnBehaviour[0] == 3 && MPU.TurnBehaviour[1] == 3 && !SkillCheck[0])
						{
							MPU.DodgeBuff += TempSkill.Effect[0];
							MPU.MoveSpeed += TempSkill.Effect[1];
							SkillCheck[0] = true;
						}
						break;
				}
				break;
			case "04":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						// Caps the hit count at 30 / Effect[0], so the total dodge bonus is at
						// most about 30. With Effect 5 the cap is 6; if the count was 2 and is now
						// 4, dodge gains (4 − 2) × 5 = 10. If the count falls, the difference is
						// negative and the bonus is taken back.
						if (MPU.DamageCount > 30 / TempSkill.Effect[0])
						{
							MPU.DamageCount = 30 / TempSkill.Effect[0];
						}
						MPU.DodgeBuff += (MPU.DamageCount - DamageCount) * TempSkill.Effect[0];
						DamageCount = MPU.DamageCount;
						break;
				}
				break;
			case "05":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						if (MPU.DamageCount > 30 / TempSkill.Effect[0])
						{
							MPU.DamageCount = 30 / TempSkill.Effect[0];
						}
						MPU.DodgeBuff += (MPU.DamageCount - DamageCount) * TempSkill.Effect[0];
						DamageCount = MPU.DamageCount;
						break;
				}
				break;
			case "06":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						// Heals by Effect[0], up to MaxHealth, at most once per call when any
						// living unit has one of the listed indices. There is no flag, so every
						// call can heal again.
						for (int i = 0; i < IngameMng.PU.Count; i++)
						{
							if (!IngameMng.PU[i].Dead)
							{
								if (IngameMng.PU[i].Index == "2000107" || IngameMng.PU[i].Index == "2000108")
								{
									MPU.CurrentHealth += TempSkill.Effect[0];
									if (MPU.CurrentHealth > MPU.MaxHealth)
									{
										MPU.CurrentHealth = MPU.MaxHealth;
									}
									break;
								}
							}
						}
						break;
				}
				break;
			case "07":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (!SkillCheck[0])
						{
							// Gives both weapons Effect[0] extra damage once, when a living unit
							// with one of the listed indices is present. The break stops a second
							// match from adding it again.
							for (int i = 0; i < IngameMng.PU.Count; i++)
							{
								if (!IngameMng.PU[i].Dead)
								{
									if (IngameMng.PU[i].Index == "2000106" || IngameMng.PU[i].Index == "2000108")
									{
										if (MPU.MainWeapon != null)
										{
											MPU.MainWeapon.Damage += TempSkill.Effect[0];
										}
										MPU.SubWeapon.Damage += TempSkill.Effect[0];
										SkillCheck[0] = true;
										break;
									}
								}
							}
						}
						break;
				}
				break;
			case "08":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (!SkillCheck[0])
						{
							for (int i = 0; i < IngameMng.PU.Count; i++)
							{
								if (!IngameMng.PU[i].Dead)
								{
									if (IngameMng.PU[i].Index == "2000106" || IngameMng.PU[i].Index == "2000107")
									{
										MPU.CriticalBuff += TempSkill.Effect[0];
										SkillCheck[0] = true;
										break;
									}
								}
							}
						}
						break;
				}
				break;

			case "21":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						if (MPU.TurnBehaviour[0] <= 2 && MPU.TurnBehaviour[1] <= 2 && !SkillCheck[0])
						{
							MPU.DamageReduce += TempSkill.Effect[0];
							SkillCheck[0] = true;
						}
						break;
				}
				break;
		}
		// Runs for every completed skill, whichever branch was taken, so the group 01 skill 06
		// check compares against the count seen at the previous call.
		PlayerCount = IngameMng.PU.Count;
	}
	/// <summary>
	/// Removes buffs added by ActiveSkillApply or SkillActive, only where the matching flag is set,
	/// then clears the flag so a second revert does nothing.
	/// </summary>
	public void ActiveSkillRevert(ResearchInfo TempSkill)
	{
		if (!TempSkill.ResearchCompleteCheck)
			return;

		switch (TempSkill.ResearchIndex.Substring(3, 2))
		{
			case "01":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						if (SkillCheck[0])
						{
							MPU.CriticalBuff -= TempSkill.Effect[0];
							SkillCheck[0] = false;
						}
						break;
					case "06":
						if (SkillCheck[1])
						{
							MPU.DefaultDamage -= TempSkill.Effect[0];
							SkillCheck[1] = false;
						}
						break;
				}
				break;
			case "02":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (SkillCheck[0])
						{
							MPU.DamageReduce -= TempSkill.Effect[0];
							SkillCheck[0] = false;
						}
						break;
				}
				break;
			case "03":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (SkillCheck[0])
						{
							MPU.DodgeBuff -= TempSkill.Effect[0];
							MPU.MoveSpeed -= TempSkill.Effect[1];
							SkillCheck[0] = false;
						}
						break;
					case "03":
						if (SkillCheck[1])
						{
							MPU.CriticalBuff -= TempSkill.Effect[0];
							SkillCheck[1] = false;
						}
						break;
					case "04":
						// This flag is set by SkillActive for group 03 skill 04, not by
						// ActiveSkillApply.
						if (SkillCheck[2])
						{
							MPU.DodgeBuff -= TempSkill.Effect[0];
							SkillCheck[2] = false;
						}
						break;
				}
				break;
			case "07":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (SkillCheck[0])
						{
							if (MPU.MainWeapon != null)
							{
								MPU.MainWeapon.Damage -= TempSkill.Effect[0];
							}
							MPU.SubWeapon.Damage -= TempSkill.Effect[0];
							SkillCheck[0] = false;
						}
						break;
				}
				break;
			case "08":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "01":
						if (SkillCheck[0])
						{
							MPU.CriticalBuff -= TempSkill.Effect[0];
							SkillCheck[0] = false;
						}
						break;
				}
				break;
			case "21":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						if (SkillCheck[0])
						{
							MPU.DamageReduce -= TempSkill.Effect[0];
							SkillCheck[0] = false;
						}
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Adds a buff without ActiveSkillApply's turn conditions, still guarded by the flag.
	/// </summary>
	public void SkillActive(ResearchInfo TempSkill)
	{
		if (!TempSkill.ResearchCompleteCheck)
			return;

		switch (TempSkill.ResearchIndex.Substring(3, 2))
		{
			case "01":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						// Shares SkillCheck[0] with ActiveSkillApply's group 01 skill 03, so
						// whichever runs first blocks the other from adding the crit bonus again.
						if (!SkillCheck[0])
						{
							MPU.CriticalBuff += TempSkill.Effect[0];
							SkillCheck[0] = true;
						}
						break;
				}
				break;
			case "03":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "04":
						if (!SkillCheck[2])
						{
							MPU.DodgeBuff += TempSkill.Effect[0];
							SkillCheck[2] = true;
						}
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Unlike ActiveSkillRevert, this subtracts and clears the flag without checking it, so each
	/// call lowers the stat even if SkillActive has not raised it.
	/// </summary>
	public void SkillDeActive(ResearchInfo TempSkill)
	{
		if (!TempSkill.ResearchCompleteCheck)
			return;

		switch (TempSkill.ResearchIndex.Substring(3, 2))
		{
			case "01":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "03":
						MPU.CriticalBuff -= TempSkill.Effect[0];
						SkillCheck[0] = false;
						break;
				}
				break;
			case "03":
				switch (TempSkill.ResearchIndex.Substring(5, 2))
				{
					case "04":
						MPU.DodgeBuff -= TempSkill.Effect[0];
						SkillCheck[2] = false;
						break;
				}
				break;
		}
	}
}
