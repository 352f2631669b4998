/*
 * Serializable data holder grouping the values used to create one enemy.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ENEMYCREATEINFO
{
	public ENEMYINFO enemyinfo = new ENEMYINFO();
	/// <summary>
	/// Starts null until assigned, unlike enemyinfo.
	/// </summary>
	public List<EnemyAI> list_type;
	public Vector3 pos;
	public C_SINGLEINFO info;
	public float plus_speed = 0.0f;
}
