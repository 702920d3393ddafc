/*
 * Record that ties a damage box's collider and effect object to its attack id, source projectile
 * and angle.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DamageBoxInfo
    {
        public string AttackId;

        public Projectile_Wiard ParentProjectile;

        public float angle;

        public Collider2D Collider2D;

        public GameObject DamageBoxEffectGameObject;

        /// <summary>
        /// Nulls only the references; angle keeps its value.
        /// </summary>
        public void Clear()
        {
            AttackId = null;
            ParentProjectile = null;
            Collider2D = null;
            DamageBoxEffectGameObject = null;
        }
    }
}
