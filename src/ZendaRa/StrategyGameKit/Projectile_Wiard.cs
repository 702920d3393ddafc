/*
 * Drives one pooled projectile from launch to recycle: it configures physics and rendering, flies
 * along one of four path types, filters what it hits and spawns damage boxes. CreateProjectile
 * takes an object from the pool, sets its position and collision layer, then calls Init on the
 * pooled subclass chosen by passThroughType. The first Init on an object also runs InitOnlyOnce,
 * which caches the rigidbody, colliders, renderers and ground references that later Inits reuse.
 * After launch, FixedUpdate turns the body and OnTriggerEnter2D or Update decide when
 * LauchDamageBox runs. The Remove coroutine returns the object to the pool after duration, and
 * each recycle path clears the shared hit records so the next Init starts empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using ZendaRa;
using DG.Tweening;
using System;
using Spine;

namespace ZendaRa.StrategyGameKit
{
    public class Projectile_Wiard : Projectile
    {
        // Projectile Internal

        protected HashSet<int> targetHashSet;

        /// <summary>
        /// Cleared together with targetHashSet at each recycle point and one frame after a ground
        /// hit via ClearHashSet.
        /// </summary>
        public List<int> TargetDamagedHashSet;
        /// <summary>
        /// Seconds until Remove recycles the object: distance / speed for straight paths,
        /// recycleDurationForParabola for parabolic ones.
        /// </summary>
        protected float duration;
        /// <summary>
        /// Aim character for this flight; null means the projectile flies to targetPosition alone.
        /// </summary>
        protected Character target;
        protected Vector3 targetPosition;

        /// <summary>
        /// Parabolic shots have no fixed range to divide by speed, so they are recycled after this
        /// fixed time unless something hits first.
        /// </summary>
        protected const float recycleDurationForParabola = 4f;

        protected Rigidbody2D rigidbody2D;
        public Rigidbody2D Rigidbody2D { get { return rigidbody2D; } }

        /// <summary>
        /// Set on a ground trigger and reset in Init; while true, FixedUpdate stops turning the
        /// body.
        /// </summary>
        protected bool touchGround = false;

        /// <summary>
        /// Shooter passed to Init; its facing, team and death state are read during flight and in
        /// LauchDamageBox.
        /// </summary>
        protected Character character;
        public Character Character { get { return character; } }

        /// <summary>
        /// Shooter position captured at launch.
        /// </summary>
        protected Vector3 characterPosition;

        protected ProjectileData projectileData;
        public ProjectileData ProjectileData { get { return projectileData; } }
        
        public LayerMask targetLayerMask;

        /// <summary>
        /// Seconds since the last Init, summed in Update; the 0.2 s check there keeps a shot from
        /// bursting right at its muzzle.
        /// </summary>
        protected float liveTime;

        /// <summary>
        /// Guards InitOnlyOnce so the component setup runs once per pooled object, not on every
        /// reuse.
        /// </summary>
        protected bool hasInitOnce;

        /// <summary>
        /// Starts at DamageBox.GROUND_LAYER and is replaced by the "Ground" layer index in
        /// InitOnlyOnce.
        /// </summary>
        protected int groundLayerId = DamageBox.GROUND_LAYER;

        /// <summary>
        /// Sorting range of the ground layer, copied from CharacterLoader and used by
        /// ChangeSortingOrder to map a factor into it.
        /// </summary>
        protected int groundSortingOrderMax;
        protected int groundSortingOrderMin;

        protected bool hasSpecialEffect;//是否包含特效

        /// <summary>
        /// A single instance reused for every damage box; LauchDamageBox clears and refills it
        /// before each CreateDamageBox.
        /// </summary>
        protected DamageBoxInfo damageBoxInfo;//伤害判定框信息

        /// <summary>
        /// Indexes 0 to 3 are read for the ids handled in Init and OnTriggerEnter2D.
        /// </summary>
        protected Sprite[] sprites;//精灵数组

        /// <summary>
        /// Ground collider handed to damage boxes when Update bursts a NoDamagePass shot in
        /// mid-air.
        /// </summary>
        protected Collider2D groundCollider2D;

        /// <summary>
        /// Set once a character hit passes every filter; afterwards only DamagePass projectiles
        /// handle more hits.
        /// </summary>
        protected bool isUsed;

        #region Private Fields




        /// <summary>
        /// Renderers of the damage box effect, stored with their starting orders so Init can
        /// re-stack them above the shooter.
        /// </summary>
        private ParticleSystemRenderer[] particleSystemRenderer;
        private int[] particleSystemRendererInitSortingOrder;
        private SpriteRenderer[] spriteRenderer;
        private int[] spriteRendererInitSortingOrder;

        /// <summary>
        /// Lowest starting order among those effect renderers; Init subtracts it so the lowest one
        /// lands at shooter + 1.
        /// </summary>
        private int minSortingOrder;
        #endregion

       

        /// <summary>
        /// Renderers of the projectile itself, each paired with its prefab order, filled by
        /// GetAllSpriteRendererAndParticleRenderer.
        /// </summary>
        private SpriteRendererConfig[] spriteRendererConfig;
        private ParticleSystemRendererConfig[] particleSystemRendererConfig;

        /// <summary>
        /// Keeps a renderer next to its starting order, so ChangeSortingOrder always adds its
        /// offset to that base and repeated Inits do not pile offsets up.
        /// </summary>
        private class SpriteRendererConfig
        {
            public SpriteRenderer SpriteRenderer;
            public int InitSortingOrder;
        }

        private class ParticleSystemRendererConfig
        {
            public ParticleSystemRenderer ParticleSystemRenderer;
            public int InitSortingOrder;
        }

        #region Unity API

        /// <summary>
        /// 只有第一次生成Projectile时才会执行
        /// </summary>
        private void InitOnlyOnce()
        {
            // Overrides the field default with the index actually named "Ground", which
            // OnTriggerEnter2D compares against.
            groundLayerId = LayerMask.NameToLayer("Ground");    //拿到Ground层的Layer值并赋值

            // Reuses a prefab rigidbody if present and adds one otherwise, so Init can always set
            // its body type and velocity.
            rigidbody2D = GetComponent<Rigidbody2D>();
            damageBoxInfo = new DamageBoxInfo();

            if (rigidbody2D == null)
            {
                rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
            }

            targetHashSet = new HashSet<int>();
            TargetDamagedHashSet = new List<int>();
            // Needs a "BGRoot"-tagged object holding a "Collider" descendant with a "Ground" child
            // that carries a BoxCollider2D; a missing link raises a NullReferenceException here.
            groundCollider2D = GameObject.FindWithTag("BGRoot").transform.FindDeepChild("Collider").Find("Ground").GetComponent<BoxCollider2D>();

            //检测飞行器特效是否错误——错误则无特效
            if (projectileData.resourcePath.Equals("-1"))
            {
                hasSpecialEffect = false;
            }
            else
            {
                hasSpecialEffect = true;
            }
            if (hasSpecialEffect)
            {
                // Resources.Load yields null when nothing is at the path, and Instantiate then
                // throws; the catch turns that into a warning so setup continues without the
                // effect.
                GameObject effect = Resources.Load("Particle/Prefab/" + projectileData.resourcePath) as GameObject;
                try
                {
                    Instantiate(effect, transform); //将飞行器特效挂载在飞行器下,后续修改层级直接改父物体          
                }
                catch (Exception)
                {
                    Debug.LogWarning("飞行器特效找不到      --   " + projectileData.resourcePath);
                }


                // Places every child, the effect included, at particleOffset, mirrored through
                // OverturnAxis when the shooter faces -1; this runs only once, so later reuses
                // keep the first shooter's placement.
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (character.FacingDirection == -1)
                    {
                        transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3().OverturnAxis(Axis.Y);
                    }
                    else
                    {
                        transform.GetChild(i).localPosition = projectileData.particleOffset.ToVector3();
                    }
                }
            }
            // These bounds must be read before the first ChangeSortingOrder call in Init, which
            // depends on them.
            this.groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;
            this.groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;

            // The renderers must be collected after the effect is instantiated so its renderers
            // are included, and before the sorting layer is set and before ChangeSortingOrder uses
            // the config arrays.
            GetAllSpriteRendererAndParticleRenderer();
            SetAllSpriteRendererAndParticleRendererSortingLayer();

            // Builds a trigger collider matching the data; a box type other than Square or Circle
            // adds no collider here.
            switch (projectileData.boxType)
            {
                case BoxType.Square:
                        BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
                        if (box == null)
                        {
                            box = gameObject.AddComponent<BoxCollider2D>();
                        }

                        box.size = projectileData.projectileBoxSize;
                        box.isTrigger = true;
                        box.offset = Vector2.zero;
                        break;
                case BoxType.Circle:
                        CircleCollider2D circle = gameObject.GetComponent<CircleCollider2D>();
                        if (circle == null)
                        {
                            circle = gameObject.AddComponent<CircleCollider2D>();
                        }

                        // projectileBoxSize.x is taken as the diameter: a size of (0.6, 0.4) gives
                        // radius 0.3 and ignores y.
                        circle.radius = projectileData.projectileBoxSize.x / 2;
                        circle.isTrigger = true;
                        circle.offset = Vector2.zero;
                        break;
            }

            // Sprite set swapped in when certain projectile ids stay on the ground.
            sprites = WiardGameData.Instance.UISpriteArray.halfWeaponSprites;
            /*得到武器掉落在地板上的图片*/


            
            //子弹落地后子弹出现在最下层特效的最前一层 
            if (damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                // The starting order of each effect renderer is saved once; Init offsets from
                // these saved values, never from the current ones.
                particleSystemRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();     //获取伤害框效果的所有粒子系统并储存
                particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];
                int index = 0;
                foreach (ParticleSystemRenderer particleSystemRenderer in particleSystemRenderer)
                {
                    particleSystemRendererInitSortingOrder[index++] = particleSystemRenderer.sortingOrder;  //获取粒子系统sortingOrder
                }

                spriteRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();     //获取伤害框效果的所有精灵系统并储存
                spriteRendererInitSortingOrder = new int[spriteRenderer.Length];
                index = 0;
                foreach (SpriteRenderer spriteRenderer in spriteRenderer)
                {
                    spriteRendererInitSortingOrder[index++] = spriteRenderer.sortingOrder;  //获取精灵sortingOrder
                }

                // Starts at int.MaxValue so the first order seen always replaces it; with orders
                // 3, 5 and 4 the result is 3.
                minSortingOrder = int.MaxValue;//最大整数值

                for (int i = 0; i < particleSystemRendererInitSortingOrder.Length; i++)//最小层级为伤害框里面特效最下面的sortingOrder
                {
                    if (particleSystemRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = particleSystemRendererInitSortingOrder[i];
                    }
                }

                for (int i = 0; i < spriteRendererInitSortingOrder.Length; i++)
                {
                    if (spriteRendererInitSortingOrder[i] < minSortingOrder)
                    {
                        minSortingOrder = spriteRendererInitSortingOrder[i];
                    }
                }
            }
        }
        /// <summary>
        /// 子弹的整体配置
        /// </summary>
        /// <param name="projectileData"></param>子弹的各种信息如“播放啥音乐”这个子弹的速度旋转方式如何旋转等等
        /// <param name="parent"></param>子弹是谁射出来的也就是飞行器
        /// <param name="target"></param>子弹是要打谁的也就是攻击目标
        /// <param name="targetPosition"></param>子弹的目的地
        /// <param name="attackDataId"></param>子弹伤害的ID号比如最后一击、二连击、三连击等等
        public virtual void Init(ProjectileData projectileData, Character parent, Character target, Vector3 targetPosition, string attackDataId)
        {
            // The fields are assigned before InitOnlyOnce because its effect placement reads
            // character.FacingDirection and its branches read projectileData.
            character = parent;//赋值子弹是谁射出来的也就是飞行器
            this.projectileData = projectileData;//赋值子弹的各种信息如“播放啥音乐”这个子弹的速度旋转方式如何旋转等等
            this.targetPosition = targetPosition;//赋值子弹的目的地
            this.target = target;//赋值子弹是要打谁的也就是攻击目标  
            characterPosition = parent.transform.position;//获取飞行器的当前坐标
            AttackDataId = attackDataId;//赋值子弹伤害的ID号比如最后一击、二连击、三连击等等
            // Resetting liveTime and isUsed is what lets a pooled object fly again as a fresh
            // shot.
            liveTime = 0;
            isUsed = false;
            if (!hasInitOnce)
            {
                InitOnlyOnce();
                hasInitOnce = true;
            }

            // bombTouchGround is written into the data from whether the shooter is the leader
            // player.
            if (parent.IsLeaderPlayer == true)    //我方可以使炸弹翻转
            {
                projectileData.bombTouchGround = true;
            }
            else
            {
                projectileData.bombTouchGround = false;
            }

            // A recycled object may have been left Static by a ground hit, so the body is made
            // Dynamic again before a velocity is given.
            rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            rigidbody2D.mass = 1;
            rigidbody2D.gravityScale = projectileData.gravityScale;

            // Uses the shooter's SortingOrder when particleLayerFactor is negative and a spot in
            // the ground range otherwise; see ChangeSortingOrder.
            ChangeSortingOrder(parent, projectileData.particleLayerFactor);//改变子弹时在爆炸合集里面的层级

            //判断子弹类型并处理
            switch (projectileData.pathType)
            {
                // Straight aimed shot: speed along the line to the aim point, life equal to the
                // time needed to cover distance.
                case PathType.StraightLine_AimTarget:   //直线且瞄准目标的子弹
                    // For example distance 12 and speed 6 give 2 seconds before Remove recycles
                    // it.
                    duration = projectileData.distance / projectileData.speed;//计算子弹持续时间并赋值
                    Vector2 direction = Vector2.zero;
                    // A NoDamagePass shot aims at the target's feet height, and for a grounded
                    // target it leads x by 0.2 s of that target's velocity.
                    if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                    {
                        if (target != null)
                        {
                            if (target.FacingDirection == -1)
                            {
                                if (target.State == CharacterState.GROUND)
                                {
                                    // The local targetPosition changes here and is copied into the
                                    // field afterwards, because Update compares the projectile's
                                    // height with that field.
                                    targetPosition = new Vector3(targetPosition.x - target.CurrentVelocity.x * 0.2f, target.transform.position.y, 0);
                                }
                                else
                                {
                                    targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                                }
                            }
                            // With facing 1, grounded and CurrentVelocity.x = 5, the aim x moves
                            // by 5 * 0.2 = 1.0.
                            if (target.FacingDirection == 1)
                            {
                                if (target.State == CharacterState.GROUND)
                                {
                                    targetPosition = new Vector3(targetPosition.x + target.CurrentVelocity.x * 0.2f, target.transform.position.y, 0);
                                }
                                else
                                {
                                    targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                                }
                            }
                        }
                        else
                        {
                            // Without a target the aim point is lowered by 1, so Update bursts the
                            // shot once it falls below that point.
                            targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                        }

                        this.targetPosition = targetPosition;
                    }


                    // Both facings run the same steps here; the direction is the raw offset from
                    // the projectile to the aim point.
                    if (target == null)         //无目标
                    {
                        if (parent.FacingDirection == -1)
                        {
                            projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);//改变子弹角度
                            direction = (targetPosition - transform.position).ToVector2();      //我方面向左（飞行器面向左）
                        }
                        if (parent.FacingDirection == 1)
                        {
                            projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                            direction = (targetPosition - transform.position).ToVector2();      //我方面向右
                        }
                    }
                    else
                    {
                        // With a target, a NoDamagePass shot aims at the adjusted targetPosition
                        // and every other type aims at the target's AimPoint.
                        if (parent.FacingDirection == -1)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                                direction = (targetPosition - transform.position).ToVector2();
                            }
                            else
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, target.AimPoint);
                                direction = (target.AimPoint - transform.position).ToVector2();
                            }
                        }
                        if (parent.FacingDirection == 1)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, targetPosition);
                                direction = (targetPosition - transform.position).ToVector2();
                            }
                            else
                            {
                                projectileData.ChangeDegreeAndRotation(transform.position, target.AimPoint);
                                direction = (target.AimPoint - transform.position).ToVector2();
                            }
                        }
                    }
                    //子弹角度和偏航量获得完后，计算其转动后发射方向
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
                    // Normalizing makes the speed independent of distance: an offset of (3, 4)
                    // with speed 10 becomes velocity (6, 8).
                    rigidbody2D.velocity = direction.normalized * projectileData.speed;
                    break;
                // Aimed lob: ChangeSpeedAndDegree is called with 0.2f to set speed and degree from
                // the two points, and the velocity comes from those values.
                case PathType.Parabola_AimTarget:
                    //如果子弹是抛物线，则子弹的持续时间赋初始值4秒
                    duration = recycleDurationForParabola;
                    // As in the straight case, a NoDamagePass lob keeps only the target's foot
                    // height, or one unit below the aim point when there is no target.
                    if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                    {
                        if (target != null)
                        {
                            targetPosition = new Vector3(targetPosition.x, target.transform.position.y, 0);
                        }
                        else
                        {
                            targetPosition = new Vector3(targetPosition.x, targetPosition.y - 1, 0);
                        }

                        this.targetPosition = targetPosition;
                    }
                    // The direction computed in this branch is not used for the parabola; only the
                    // speed and degree set by ChangeSpeedAndDegree feed the velocity below.
                    if (target == null)             //抛物线无目标
                    {
                        if (parent.FacingDirection == -1)
                        {
                            projectileData.ChangeSpeedAndDegree(transform.position, targetPosition, 0.2f);
                            direction = (targetPosition - transform.position).ToVector2();
                        }

                        if (parent.FacingDirection == 1)
                        {
                            projectileData.ChangeSpeedAndDegree(transform.position, targetPosition, 0.2f);
                            direction = (targetPosition - transform.position).ToVector2();
                        }
                    }
                    else
                    {
                        if (parent.FacingDirection == -1)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, target.transform.position, 0.2f);
                            }
                            else
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, target.AimPoint, 0.2f);
                            }
                        }
                        if (parent.FacingDirection == 1)
                        {
                            if (projectileData.passThroughType == PassThroughType.NoDamagePass)
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, target.transform.position, 0.2f);
                            }
                            else
                            {
                                projectileData.ChangeSpeedAndDegree(transform.position, target.AimPoint, 0.2f);
                            }
                        }
                    }
                    // Facing -1 negates both components: speed 10 at 30 degrees gives (8.66, 5)
                    // facing right and (-8.66, -5) facing left.
                    if (character.FacingDirection == -1)
                    {
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), -projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }
                    break;
                // Fixed-angle straight shot: the body turns to degree and velocity follows degree,
                // with no aim point involved.
                case PathType.StraightLine_NoTarget:

                    duration = projectileData.distance / projectileData.speed;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, projectileData.degree));
                    if (parent.FacingDirection == -1)
                    {
                        // Unlike the parabola cases, only x is negated for facing -1, so speed 10
                        // at 30 degrees gives (-8.66, 5).
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }

                    break;
                // Fixed-angle lob with the fixed recycle time; its velocity uses the same form as
                // the aimed parabola.
                case PathType.Parabola_NoTarget:
                    duration = recycleDurationForParabola;
                    if (character.FacingDirection == -1)
                    {
                        rigidbody2D.velocity = new Vector2(-projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), -projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }
                    else
                    {
                        rigidbody2D.velocity = new Vector2(projectileData.speed * Mathf.Cos(projectileData.degree * Mathf.PI / 180f), projectileData.speed * Mathf.Sin(projectileData.degree * Mathf.PI / 180f));
                    }
                    break;
            }


            // This must come after the path switch because it reads the velocity set there; when
            // an effect exists, the effect child's own z rotation is taken off so the effect
            // points along the path.
            if (projectileData.rotateType == RotateType.WithVelocity)
            {
                if (hasSpecialEffect)
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, CalculateAngle(rigidbody2D.velocity) -transform.GetChild(0).localRotation.eulerAngles.z));
                }
                else
                {
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, CalculateAngle(rigidbody2D.velocity)));
                }
            }

            touchGround = false;
            // Ground-remaining shots reset the sprite for two ids and turn the particles back on,
            // undoing what a ground landing switched in and hid; other ids keep their sprite.
            if (projectileData.groundRemain)
            {
                switch (projectileData.id)
                {
                    case "10111":
                        GetComponentInChildren<SpriteRenderer>().sprite = sprites[2];
                        break;
                    case "10411":
                        GetComponentInChildren<SpriteRenderer>().sprite = sprites[3];
                        break;                    
                }
                ShowAllParticle();
            }

            // The launch sound plays on every Init, pooled reuse included.
            AudioManager.Instance.PlayTone(projectileData.toneId);  //播放声音

            if (parent != null)
            {
                if (particleSystemRenderer != null)
                {
                    for (int i = 0; i < particleSystemRenderer.Length; i++)
                    {
                        // Re-stacks the effect just above the shooter and keeps its inner order:
                        // starting orders 3, 5 and 4 with min 3 and a shooter order of 10 give 11,
                        // 13 and 12.
                        particleSystemRenderer[i].sortingOrder = character.SkeletonMesRender[0].sortingOrder + 1 + (particleSystemRendererInitSortingOrder[i] - minSortingOrder);
                    }
                }

                if (spriteRenderer != null)
                {
                    for (int i = 0; i < spriteRenderer.Length; i++)
                    {
                        spriteRenderer[i].sortingOrder = character.SkeletonMesRender[0].sortingOrder + 1 + (spriteRendererInitSortingOrder[i] - minSortingOrder);
                    }
                }
            }
            // Starts the lifetime timer; the coroutine runs on this object, so Remove's
            // StopAllCoroutines also ends any older timer.
            StartCoroutine(Remove(duration));//延迟duration时间执行remove方法删除子弹
            // Clears only TargetDamagedHashSet; targetHashSet is cleared on each recycle path
            // instead.
            ClearHashSet();
        }

        /// <summary>
        /// The loop count comes from this object's child count, while the objects switched off are
        /// children of the first grandchild.
        /// </summary>
        private void HideAllParticle()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// The same traversal as HideAllParticle, switching the objects back on for a new flight.
        /// </summary>
        private void ShowAllParticle()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(0).GetChild(0).GetChild(i).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Only NoDamagePass shots burst in mid-air; other types wait for a trigger or the Remove
        /// timer.
        /// </summary>
        private void Update()
        {
            liveTime += Time.deltaTime;     //利用delta累积计时
            if (projectileData.passThroughType == PassThroughType.NoDamagePass)     //非伤害穿透
            {
                if (target != null)     //有瞄准对象
                {
                    // A target being blasted upward is measured against BlastUp_baseY rather than
                    // its current position.
                    if (target.CurrentMovement is BlastUpMovement_Common)   //如果目标正在高飞
                    {
                        if (transform.position.y < target.BlastUp_baseY && liveTime > 0.2f)  //如果子弹位于目标高度之下并且存在时间大于0.2秒，启动伤害框
                        {
                            // damageBoxs is a '|'-separated list of damage box ids, each launched
                            // in order by LauchDamageBox.
                            string[] damageBoxArray = projectileData.damageBoxs.Split('|');
                            // The coroutine runs on ZendaRaFramework rather than here, so its
                            // delayed boxes still appear after this object is returned to the pool
                            // on the next line.
                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, AttackDataId, groundCollider2D));
                            ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                            targetHashSet.Clear();
                            TargetDamagedHashSet.Clear();
                            return;
                        }
                    }
                    else
                    {
                        if (transform.position.y < target.transform.position.y && liveTime > 0.2f)
                        {
                            string[] damageBoxArray = projectileData.damageBoxs.Split('|');
                            ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, AttackDataId, groundCollider2D));
                            ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                            targetHashSet.Clear();
                            TargetDamagedHashSet.Clear();
                            return;
                        }
                    }
                }
                else
                {
                    // With no target, the burst happens once the shot falls below the aim point
                    // that Init lowered or set.
                    if (transform.position.y < targetPosition.y && liveTime > 0.2f)
                    {
                        string[] damageBoxArray = projectileData.damageBoxs.Split('|');
                        ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, AttackDataId, groundCollider2D));
                        ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                        targetHashSet.Clear();
                        TargetDamagedHashSet.Clear();
                        return;
                    }
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D collider)  //子弹碰撞检测
        {
            // A ground contact first runs the landing logic, then falls through to the character
            // checks below.
            if (collider.gameObject.layer == groundLayerId) //碰撞层为地面层
            {
                touchGround = true;
                // A leader player's shot bursts on the ground and recycles at once, skipped when
                // isPooled shows it is already back in the pool.
                if(this.character.IsLeaderPlayer)
                {                   
                        LaunchDamageBoxOrProjectile(collider);
                        if (!isPooled)
                        {
                            ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                            // ClearHashSet runs after a delay of one frame's deltaTime rather than
                            // right away.
                            Invoke("ClearHashSet", Time.deltaTime);
                        }
                        targetHashSet.Clear();
                        return;                    
                }
                else
                {
                    // Shots from anyone else that have groundRemain set stay where they land
                    // instead of being recycled.
                    if(projectileData.groundRemain)
                    {                       
                        // A Static body stops moving at the landing point; Init sets it back to
                        // Dynamic when the object is reused.
                        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                        switch (projectileData.id)
                        {
                            case "10111":
                                GetComponentInChildren<SpriteRenderer>().sprite = sprites[0];
                                break;
                            case "10411":
                                GetComponentInChildren<SpriteRenderer>().sprite = sprites[1];
                                break;
                        }
                        // Hides the flight particles while the shot lies on the ground;
                        // ShowAllParticle in Init turns them back on.
                        HideAllParticle();
                    }
                }
            }

            // Colliders that do not resolve to a character, ground included, end here.
            Character character = collider.GetCharacter();
            if (character == null)
            {
                return;
            }

            if (character.IsDead)
            {
                return;
            }

            // For NotPass and NoDamagePass only the first valid hit counts; DamagePass goes on to
            // hit each new character.
            if (isUsed && projectileData.passThroughType != PassThroughType.DamagePass)    //不是伤害类穿透，仅允许触发第一次碰撞
            {
                return;
            }

            // The id is recorded before the team and type filters, so a character rejected below
            // is not checked again during this flight.
            int currInstanceID = collider.GetCharacter().InstanceId;    //获取碰撞对象的ID
            if (!targetHashSet.Add(currInstanceID))    //该目标已经记录过则返回
            {
                return;
            }

            // Here a set ToSelf bit rejects everyone except the shooter; the shooter shares its
            // own team, so it also needs the ToAllTeammate bit to pass the check two lines down.
            if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0 && character != this.character)
                return;

            // Without the opponent bit every other team is ignored; the next check does the same
            // for the shooter's own team.
            if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && character.TeamType != this.character.TeamType)
                return;

            if ((projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0 && character.TeamType == this.character.TeamType)
                return;

            // Each unit kind needs its matching AttackTargetType bit: for example a Sky unit is
            // ignored unless ToSky is set.
            if ((projectileData.attackTargetType & AttackTargetType.ToGround) == 0 && character.CharacterData.selfType == CharacterType.Ground)
                return;

            if ((projectileData.attackTargetType & AttackTargetType.ToSky) == 0 && character.CharacterData.selfType == CharacterType.Sky)
                return;

            if ((projectileData.attackTargetType & AttackTargetType.ToBuilding) == 0 && character.CharacterData.selfType == CharacterType.Building)
                return;
            // A leader player's shots skip any character marked IsBase.
            if (this.character.IsLeaderPlayer && character.IsBase)//设置武器不能攻击对方高塔
            return;
            // isUsed is set only after every filter passed, so rejected contacts do not use up a
            // single-hit shot.
            isUsed = true;
            LaunchDamageBoxOrProjectile(collider);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// 获取子弹中所有的SpriteRenderer和ParticleSystemRenderer组件
        /// 并记录下它们原来的SortingOrder，修改过层级后还可以恢复修改之前的排序信息。
        /// </summary>
        private void GetAllSpriteRendererAndParticleRenderer()
        {

            // GetComponentsInChildren includes this object's own renderers as well as those of the
            // instantiated effect.
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            spriteRendererConfig = new SpriteRendererConfig[spriteRenderers.Length];
            ParticleSystemRenderer[] particleSystemRenderers = GetComponentsInChildren<ParticleSystemRenderer>();
            particleSystemRendererConfig = new ParticleSystemRendererConfig[particleSystemRenderers.Length];

            // The two arrays line up with the returned renderers index for index.
            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i] = new SpriteRendererConfig();
                spriteRendererConfig[i].SpriteRenderer = spriteRenderers[i];
                spriteRendererConfig[i].InitSortingOrder = spriteRenderers[i].sortingOrder;
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i] = new ParticleSystemRendererConfig();
                particleSystemRendererConfig[i].ParticleSystemRenderer = particleSystemRenderers[i];
                particleSystemRendererConfig[i].InitSortingOrder = particleSystemRenderers[i].sortingOrder;
            }
        }

        /// <summary>
        /// 将子弹中所有的SpriteRenderer和ParticleSystemRenderer的SortingLayerName
        /// 设置为"Character"。
        /// </summary>
        private void SetAllSpriteRendererAndParticleRendererSortingLayer()
        {
            //设置子弹中所有的SpriteRenderer和ParticleSystemRenderer的SortingLayerName为"Character"。
            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                // Moves every projectile renderer to the "Character" sorting layer so it sorts
                // against characters; the orders are set by ChangeSortingOrder.
                spriteRendererConfig[i].SpriteRenderer.sortingLayerName = "Character";
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i].ParticleSystemRenderer.sortingLayerName = "Character";
            }
        }

        /// <summary>
        /// 改变子弹时在爆炸合集里面的层级
        /// </summary>
        /// <param name="character">飞行器</param>
        /// <param name="sortingFactor">层级系数</param>
        private void ChangeSortingOrder(Character character, float sortingFactor)
        {
            // offset is added to each renderer's saved starting order, not its current one.
            int offset;
            // A negative factor puts the projectile one order above the shooter.
            if (sortingFactor < 0)
            {
                offset = character.SortingOrder + 1;//主角层
            }
            else    //如果特殊层级大于0则为地面上爆炸层
            {
                // Maps the factor into the ground range, truncated toward zero: with min 0 and max
                // 320, factor 2.5 gives (1.6 / 3.2) * 320 = 160, and factor 0 gives -90.
                offset = (int)(groundSortingOrderMin + (sortingFactor - 0.9f) / (1.2f + 2f) * (groundSortingOrderMax - groundSortingOrderMin));
            }

            // Each renderer keeps its gap from the others: starting orders 0 and 2 with offset 160
            // become 160 and 162.
            for (int i = 0; i < spriteRendererConfig.Length; i++)
            {
                spriteRendererConfig[i].SpriteRenderer.sortingOrder = spriteRendererConfig[i].InitSortingOrder + offset;
            }

            for (int i = 0; i < particleSystemRendererConfig.Length; i++)
            {
                particleSystemRendererConfig[i].ParticleSystemRenderer.sortingOrder = particleSystemRendererConfig[i].InitSortingOrder + offset;
            }
        }

        /// <summary>
        /// 发射伤害判定框（击中同时发射）
        /// </summary>
        /// <param name="collider"></param>
        private void LaunchDamageBoxOrProjectile(Collider2D collider)   //启动伤害框子子弹
        {
            // Splits the same '|'-separated id list that Update uses.
            string[] damageBoxArray = projectileData.damageBoxs.Split('|');
            switch (projectileData.passThroughType)
            {
                // A NotPass shot ends on its first hit: boxes launch from the framework host and
                // the object returns to the pool at once.
                case PassThroughType.NotPass:    //子弹类型为普通子弹
                    ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, AttackDataId, collider));
                    ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
                    targetHashSet.Clear();
                    TargetDamagedHashSet.Clear();
                    break;
                // A DamagePass shot launches boxes and keeps flying; targetHashSet stops it from
                // hitting the same character again.
                case PassThroughType.DamagePass:     //子弹为伤害穿透
                    ZendaRaFramework.Instance.StartCoroutine(LauchDamageBox(damageBoxArray, AttackDataId, collider));
                    // NoDamagePass has no case here, so its trigger hits launch nothing; it bursts
                    // only through Update or the leader-player ground path.
                    break;
            }
        }
        #endregion

        #region 处理子弹二次运动
        /// <summary>
        /// Runs each physics step, before a landing, to keep the body turned the way rotateType
        /// asks.
        /// </summary>
        private void FixedUpdate()
        {
            if (!touchGround) 
            {
                //未碰到地，速度方向与auto一致
                if (projectileData.rotateType == RotateType.WithVelocity)
                {
                    if (hasSpecialEffect)
                    {
                        // Setting the rigidbody rotation keeps the turn in step with the physics;
                        // the effect child's local z is taken off as in Init.
                        rigidbody2D.rotation = CalculateAngle(rigidbody2D.velocity) - transform.GetChild(0).localRotation.eulerAngles.z;
                    }
                    else
                    {
                        rigidbody2D.rotation = CalculateAngle(rigidbody2D.velocity);
                    }


                }
                else if (projectileData.rotateType == RotateType.Random)     //如果速度方向随机则转动
                {
                    // Inside FixedUpdate, Time.deltaTime gives the fixed step, so rotationSpeed is
                    // in degrees per second; the negative forward axis turns the body clockwise.
                    transform.Rotate(-Vector3.forward * projectileData.rotationSpeed * Time.deltaTime, Space.Self);//绕着Z轴旋转子弹的角度
                }
                else
                {
                    //Keep，速度方向保持初始方向
                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Ends the lifetime started in Init; NotPass hits and bursts may already have recycled the
        /// object before this runs.
        /// </summary>
        private IEnumerator Remove(float duration)  //子弹回收
        {
            yield return Yielders.GetWaitForSeconds(duration);
            // isPooled keeps an object already returned to the pool from being returned again.
            if (!isPooled)
            {
                ResourceManager.Instance.ReturnObjectToPool(this.gameObject);
            }
            // Both hit records are cleared on every timer expiry, so a reused object starts with
            // no remembered targets.
            targetHashSet.Clear();
            TargetDamagedHashSet.Clear();

            // Also stops any LauchDamageBox coroutines that were started on this object;
            // subclasses that start it here lose their pending boxes.
            StopAllCoroutines();
        }

        private void ClearHashSet()      //清除合集内子弹所选目标
        {
            TargetDamagedHashSet.Clear();
        }

        /// <summary>
        /// Empty override: ground contact is handled in OnTriggerEnter2D instead.
        /// </summary>
        public override void HitGround()
        {
            
        }
        #endregion
        #region  子弹发射

        /// <summary>
        /// 在世界创建一个子弹
        /// </summary>
        /// <param name="projectileData"></param>子弹的各种信息如“播放啥音乐”这个子弹的速度旋转方式如何旋转等等
        /// <param name="character"></param>子弹是谁射出来的也就是飞行器
        /// <param name="basePosition"></param>子弹发射的初始位置
        /// <param name="direction"></param>子弹发射的方向
        /// <param name="target"></param>子弹是要打谁的也就是攻击目标
        /// <param name="targetPosition"></param>子弹的目的地
        /// <param name="attackDataId"></param>子弹伤害的ID号比如最后一击、二连击、三连击等等
        public static void CreateProjectile(ProjectileData projectileData, Character character, Vector3 basePosition, Vector2 direction,
                            Character target, Vector3 targetPosition, string attackDataId)
        {
            // Each pass-through type has its own pooled component type, under the pool key
            // "Projectile/" plus the projectile id.
            GameObject projectileObject;
            switch (projectileData.passThroughType)     //判定子弹穿透类型
            {
                case PassThroughType.DamagePass:     //伤害穿透直接从对象池获取一个以projectileid为名的伤害穿透的组件
                    projectileObject = ResourceManager.Instance.GetObjectFromPool("Projectile/" + projectileData.id, true, 1, typeof(Projectile_DamagePass), true);
                    break;
                case PassThroughType.NoDamagePass:          //非伤穿通
                    projectileObject = ResourceManager.Instance.GetObjectFromPool("Projectile/" + projectileData.id, true, 1, typeof(Projectile_NoDamagePass), true);
                    break;
                case PassThroughType.NotPass:          //无穿透
                    projectileObject = ResourceManager.Instance.GetObjectFromPool("Projectile/" + projectileData.id, true, 1, typeof(Projectile_SingleDamage), true);
                    break;
                // An unlisted type is pooled as Projectile_SingleDamage, but the Init switch below
                // has no case for it.
                default:
                   projectileObject = ResourceManager.Instance.GetObjectFromPool("Projectile/" + projectileData.id, true, 1, typeof(Projectile_SingleDamage), true);
                    break;
            }
            //修改子弹的初始位置
            if (character.FacingDirection == -1)
            {
                // The spawn offset goes through OverturnAxis(Axis.X) for facing -1 and is used as
                // given for facing 1; other facing values leave the pooled position unchanged.
                projectileObject.transform.position = basePosition + projectileData.projectileOffset.OverturnAxis(Axis.X);
            }
            if (character.FacingDirection == 1)
            {
                projectileObject.transform.position = basePosition + projectileData.projectileOffset;
            }
            //修改子弹刚体的各种参数
            if (character.TeamType == TeamType.Player)
            {
                // The checks run in order and later matches overwrite earlier ones: a Player shot
                // with only ToAllOpponent gets "PlayerProjectile", and one with both team bits
                // ends on "AllProjectile".
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }

                // ToSelf puts a Player shot on the opponent projectile layer, overriding the two
                // checks above.
                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("AllProjectile");
                }
            }
            else if (character.TeamType == TeamType.Opponent)
            {
                // The Opponent side mirrors the Player side with the two layer names swapped.
                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) == 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("OpponentProjectile");
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) == 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToSelf) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("PlayerProjectile");
                }

                if ((projectileData.attackTeamType & AttackTeamType.ToAllOpponent) != 0 && (projectileData.attackTeamType & AttackTeamType.ToAllTeammate) != 0)
                {
                    projectileObject.layer = LayerMask.NameToLayer("AllProjectile");
                }
            }

            // Projectile_Wiard is looked up as the common base, then cast to the subclass matching
            // passThroughType.
            Projectile_Wiard projectileComponent = projectileObject.GetComponent<Projectile_Wiard>();  //直接获取飞行器组件
            // The cast only succeeds when the pooled object carries the subclass added in the
            // first switch.
            switch (projectileData.passThroughType)         //判定子弹穿透类型
            {
                case PassThroughType.DamagePass:     //伤害穿透
                    Projectile_DamagePass damagePassProjectile = (Projectile_DamagePass)projectileComponent;
                    damagePassProjectile.Init(projectileData, character, target, targetPosition, attackDataId);     //发射一个伤害穿透子弹
                    break;
                case PassThroughType.NoDamagePass:
                    Projectile_NoDamagePass noDamagePassProjectile = (Projectile_NoDamagePass)projectileComponent;
                    noDamagePassProjectile.Init(projectileData, character, target, targetPosition, attackDataId);     //发射一个非伤穿透子弹
                    break;
                case PassThroughType.NotPass:
                    Projectile_SingleDamage noPassProjectile = (Projectile_SingleDamage)projectileComponent;
                    noPassProjectile.Init(projectileData, character, target, targetPosition, attackDataId);      //发射一个无穿透子弹
                    break;
            }
        }

        /// <summary>
        /// Virtual so subclasses can change how the listed boxes launch; it is started on
        /// ZendaRaFramework and is not stopped when this object is recycled.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] damageBoxArray, string attackDataId, Collider2D collider)   //启动伤害框
        {
            for (int i = 0; i < damageBoxArray.Length; i++)     //遍历启动子弹自带伤害框
            {
                string damageBoxId = damageBoxArray[i];
                // Each id in damageBoxs must be a key of damageBoxDataDictionary, or the lookup
                // throws KeyNotFoundException.
                DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];
                // Delays add up across the list: boxes with delays 0.5 and 0.3 appear at 0.5 s and
                // 0.8 s.
                if (damageBoxData.delayTime > 0)        //如果伤害框延迟时间大于0就等待延迟
                {
                    yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
                }


                // Once the shooter is dead, no further boxes from this list are created. This runs
                // on the framework's host, so the projectile's own recycle timer keeps running.
                if (character.IsDead)   //飞行器挂了则停止
                {
                    yield break;
                }

                // Clearing before refilling keeps values from the previous box out of this one.
                damageBoxInfo.Clear();
                damageBoxInfo.ParentProjectile = this;
                damageBoxInfo.AttackId = attackDataId;
                damageBoxInfo.Collider2D = collider;
                // The projectile's rotation is read when each box is made, so a delayed box gets
                // its angle from that moment.
                damageBoxInfo.angle = transform.rotation.eulerAngles.z;     //角度
                DamageBox.CreateDamageBox(damageBoxData, character, damageBoxInfo);     //发射伤害框

            }
        }

        /// <summary>
        /// 根据速度方向，计算出旋转的角度
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static float CalculateAngle(Vector2 direction)
        {
            // Returns the direction's angle in degrees, from -180 to 180, found by quadrant: (1,
            // 1) gives 45 and (-1, -1) gives -135.
            if (direction.y > 0)
            {
                if (direction.x > 0)
                {
                    // First quadrant: atan(y / x) directly.
                    return Mathf.Atan(direction.y / direction.x) * 180 / Mathf.PI;
                }
                // For y > 0 and x <= 0, atan(-x / y) measures from the +y axis and 90 is added:
                // (-1, 1) gives 45 + 90 = 135 and (0, 1) gives 90.
                return Mathf.Atan(-direction.x / direction.y) * 180 / Mathf.PI + 90f;
            }
            else if (direction.y == 0)
            {
                if (direction.x > 0)
                {
                    return 0;
                }
                else if (direction.x == 0)
                {
                    // A zero vector has no direction and returns float.MaxValue.
                    return float.MaxValue;
                }
                // A flat leftward direction returns -180.
                return -180;
            }
            else
            {
                if (direction.x > 0)
                {
                    // Fourth quadrant: (1, -1) gives -atan(1) = -45.
                    return -Mathf.Atan(-direction.y / direction.x) * 180 / Mathf.PI;
                }
                if (direction.x == 0)
                {
                    // Straight down gives -90.
                    return -90f;
                }
                // Third quadrant: (-1, -1) gives -180 + atan(1) = -135.
                return -180 + Mathf.Atan(direction.y / direction.x) * 180 / Mathf.PI;
            }
        }

        #endregion
    }
}
