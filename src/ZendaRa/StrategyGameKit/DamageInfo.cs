/*
 * Carries one hit from a DamageBox to its target, with the body part and optional projectile
 * velocity and data, and defines event args for deaths and for passing a DamageInfo along.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit{
	public class DamageInfo
	{
		private DamageBox damageBox;

		public  DamageInfo (DamageBox damageBox, Vector3 causerVelocity, ProjectileData projectileData)
		{
			this.damageBox = damageBox;

			damageCauserVelocity = causerVelocity;

			ProjectileData = projectileData;
		}

		/// <summary>
		/// Box-only hits leave damageCauserVelocity at Vector3.zero and ProjectileData null;
		/// DamageBox.Update uses this form.
		/// </summary>
		public  DamageInfo (DamageBox damageBox)
		{
			this.damageBox = damageBox;
		}

		public DamageBox DamageBox {
			get { 
				return damageBox;
			}
		}

		public virtual CharacterPart CharacterPart { get; set; }

		public virtual string BoneName { get; set; }

		public virtual ProjectileData ProjectileData { get; set; }
		/// <summary>
		/// 投射物的速度，着重区分遮挡方向
		/// </summary>
		/// <value>The causer velocity.</value>
		public virtual Vector3 damageCauserVelocity { get; set; }
	}
}

public class DeathEventArgs : System.EventArgs
{
	public DeathEventArgs ()
	{
	}

	public DeathEventArgs (ZendaRa.StrategyGameKit.Character character, ZendaRa.StrategyGameKit.TeamType teamType)
	{
		this.Character = character;

		this.TeamType = teamType;
	}

	public DeathEventArgs(ZendaRa.StrategyGameKit.TeamType teamType){

		this.TeamType=teamType;
	}

	/// <summary>
	/// No constructor sets Killer, so it stays null unless assigned afterwards.
	/// </summary>
	public ZendaRa.StrategyGameKit.Character Killer { get; set; }
	public ZendaRa.StrategyGameKit.Character Character { get; set; }

	public ZendaRa.StrategyGameKit.TeamType TeamType { get; set; }
}


namespace ZendaRa.StrategyGameKit
{
	public class DamageInfoEventArgs : System.EventArgs
	{
		public DamageInfoEventArgs ()
		{
		}

		public DamageInfoEventArgs (DamageInfo damageInfo)
		{
			DamageInfo = damageInfo;
		}

		public DamageInfo DamageInfo { get; protected set; }

		/// <summary>
		/// DamageInfo has a protected setter, so this is how outside code swaps the carried hit on
		/// an existing args object.
		/// </summary>
		public virtual void UpdateDamageInfoEventArgs (DamageInfo damageInfo)
		{
			DamageInfo = damageInfo;
		}
	}
}
