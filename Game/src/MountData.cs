/*
 * Plain data holder for one mount's stats. mMountTypeId is the key MountAndWingItem.SetData uses
 * for the item description lookup, and each Max field pairs with the current value before it.
 */
using UnityEngine;

public class MountData
{
	public int mMountTypeId;
	public int mMountID;
	public int mMountLife;
	public int mMountDefense;
	public int mMountDefenseMax;
	public int mMountMagicDefense;
	public int mMountMagicDefenseMax;
	public int mMountAttack;
	public int mMountAttackMax;
	public int mMountSpeed;
	public int mMountPower;
	public int mMountStar;
	public int mMountPhase;
	public float mMountExp;
	public float mMountExpMax;
	public string Name;
}
