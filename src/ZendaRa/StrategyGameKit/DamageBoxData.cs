/*
 * A plain serializable record of one damage box, holding fields for damage rate, target and team
 * choice, hit count, box shape, size and offset, effect paths and timings, parent and target
 * shifts, knock-up height, screen shake, and the ids of a buff and a tone. It has no behaviour and
 * checks nothing, so the code that reads it gets every value as stored, including empty ids or
 * paths and zero durations.
 */
using UnityEngine;
using System;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Area damage definition, referenced by id from damageBoxDataDictionary.
    /// </summary>
    [Serializable]
    public class DamageBoxData
    {
        public string id;

        public float damageRate;

        public AttackTargetType attackTargetType;

        public AttackTeamType attackTeamType;

        public AttackCountType attackCountType;

        public BoxType boxType;

        public Vector3 offset;

        public Vector2 boxSize;

        public string effectResourcePath;

        public bool showEffectOnlyWhenTouchGround;

        public OffsetType particleOffsetType;

        public Vector2 particleOffset;

        public float effectDelayTime;

        public float delayTime;

        public float duration;

        public float particleLayerFactor;

        public float parentShiftTime;

        public float parentShift;

        public bool canBlastUp;

        public float blastUpHeigh;

        public float targetShiftTime;

        public float targetShift;

        public float targetHoldDuration;

        public string targetEffectResourcePath;

        public string buffId;

        public string toneId;

        public float shockScreenAmplitude;

        public float shockScreenTime;

        public bool isPauseOnce;

        public float particleDuration;
    }
}
