/*
 * Holds an attack's AttackData together with its current cooldown, both set at construction.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public class Attack
	{
		public AttackData attackData;

		public float CurrentCD;
	

		public Attack(AttackData attackData, float currentCD)
		{
			this.attackData=attackData;

			this.CurrentCD=currentCD;
		}
	}
}
