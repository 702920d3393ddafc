/*
 * Spawns pooled hit areas that, for a set duration, find characters overlapping a square or
 * circle, filter them by team, target type and earlier hits, and pass a DamageInfo to their hurt
 * boxes. CreateDamageBox takes an object from the pool, places it from the owner or a parent
 * projectile plus an offset, may start an effect, stores that effect in the DamageBoxInfo and then
 * calls Init. Init picks the physics layer mask from the owner's team and the box's team flags,
 * sorts the effect's renderers, plays a tone and starts Remove, which returns the object to the
 * pool after the duration. Update runs the overlap test each frame until the box is used or
 * removed, and after a hit moves the effect's sorting order just above the struck character.
 */
namespace ZendaRa.StrategyGameKit
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class DamageBox : PoolObject
    {
        /// <summary>
        /// Size of the preallocated hit, hurt-box and tag arrays; an overlap test records at most
        /// this many colliders per frame and drops the rest.
        /// </summary>
        private const int MAX_HIT = 31;

        protected float duration;

        /// <summary>
        /// Instance ids of characters already handled in this life, whether or not they passed the
        /// filters; Remove clears it when the life ends.
        /// </summary>
        protected HashSet<int> targetHashSet;

        protected DamageBoxData damageBoxData;

        protected Character character;

        //伤害框对应技能数据
        protected Projectile_Wiard parentProjectile;

        /// <summary>
        /// Renderers of the current effect object, captured by InitOnlyOnce and null for a later
        /// life without an effect; the matching InitSortingOrder arrays keep each renderer's
        /// authored order at the same index.
        /// </summary>
        private ParticleSystemRenderer[] particleSystemRenderer;
        //特效的sorting
        private int[] particleSystemRendererInitSortingOrder;

        private SpriteRenderer[] spriteRenderer;
        //Sprite 渲染器的Sorting
        private int[] spriteRendererInitSortingOrder;

        //特效和Sprite中最小值
        private int minSortingOrder;
        /// <summary>
        /// Reused output buffer for the overlap tests in Update.
        /// </summary>
        protected RaycastHit2D[] raycastHit2DArray;

        /// <summary>
        /// Filtered targets of the current frame, filled from index 0 up to targetAdd; hurtPosition
        /// holds each one's collider tag at the same index.
        /// </summary>
        protected CharacterHurtBox[] targetCharacterHurBoxArray;

        //射线检测对象
        protected int layerMask;

        /// <summary>
        /// Layer index compared with the info's collider layer when showEffectOnlyWhenTouchGround
        /// decides whether the effect spawns.
        /// </summary>
        static public int GROUND_LAYER = 8;

        // 被attack命中的人体类型
        private string[] hurtPosition;

        public string AttackDataId;

        //该伤害框是否包含特效
        private bool hasParticle = false;

        /// <summary>
        /// False until the first Init has run InitOnlyOnce, so the buffers and hash set exist
        /// before Update or Remove use them.
        /// </summary>
        private bool hasInit;

        /// <summary>
        /// Range read from CharacterLoader in InitOnlyOnce, into which SetParticleSortingOrder maps
        /// particleLayerFactor.
        /// </summary>
        private float groundSortingOrderMax;

        private float groundSortingOrderMin;

        /// <summary>
        /// Set once a First-mode hit picks its target; Update then stops testing for the rest of
        /// this life, and Init resets it.
        /// </summary>
        private bool isUsed;
        //用于存储伤害框初始化必要数据，不局限于怪物
        private DamageBoxInfo damageBoxInfo;

        public DamageBox()
        {
        }

        public DamageBoxData DamageBoxData
        {
            get
            {
                return damageBoxData;
            }
        }

        //新增属性，用于只有伤害框 没有子弹
        public Character Character
        {
            get
            {
                return character;
            }
        }

        //投射子弹的目标（粒子碰撞用）
        public Character projectileHitCharacter { get; set; }

        /// <summary>
        /// Runs from the first Init, and again from each Init that brings an effect object, so the
        /// renderer lists are those of this life's effect.
        /// </summary>
        public virtual void InitOnlyOnce()
        {
            // Because this re-runs for each life that brings an effect object, these buffers and
            // targetHashSet are reallocated then rather than kept from the earlier life.
            groundSortingOrderMax = CharacterLoader.Instance.GroundSortingOrderMax;

            groundSortingOrderMin = CharacterLoader.Instance.GroundSortingOrderMin;

            raycastHit2DArray = new RaycastHit2D[MAX_HIT];

            targetCharacterHurBoxArray = new CharacterHurtBox[MAX_HIT];

            hurtPosition = new string[MAX_HIT];

            targetHashSet = new HashSet<int>();

            // With no effect object the renderer arrays are left untouched here; Init nulls them
            // for later lives without an effect.
            if (damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                particleSystemRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<ParticleSystemRenderer>();

                particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];

                int i = 0;

                foreach (ParticleSystemRenderer temp in particleSystemRenderer)
                {
                    // Records each renderer's authored sortingOrder so later re-sorting keeps the
                    // renderers in the same order relative to each other.
                    particleSystemRendererInitSortingOrder[i++] = temp.sortingOrder;
                }

                spriteRenderer = damageBoxInfo.DamageBoxEffectGameObject.GetComponentsInChildren<SpriteRenderer>();

                spriteRendererInitSortingOrder = new int[spriteRenderer.Length];

                i = 0;

                foreach (SpriteRenderer temp in spriteRenderer)
                {
                    spriteRendererInitSortingOrder[i++] = temp.sortingOrder;
                }

				// The smallest authored order across both renderer kinds; particle orders 5 and 7
				// with a sprite at 6 give 5, so the offsets used later are 0, 2 and 1. With no
				// renderers it stays int.MaxValue, but then no offset is computed from it.
				minSortingOrder = int.MaxValue;

				for (int i0 = 0; i0 < particleSystemRendererInitSortingOrder.Length; i0++) {
					if (particleSystemRendererInitSortingOrder [i0] < minSortingOrder) {
						minSortingOrder = particleSystemRendererInitSortingOrder [i0];
					}
				}

				for (int i1 = 0; i1 < spriteRendererInitSortingOrder.Length; i1++) {
					if (spriteRendererInitSortingOrder [i1] < minSortingOrder) {
						minSortingOrder = spriteRendererInitSortingOrder [i1];
					}
				}
            }
        }



        /// <summary>
        /// Called on every spawn from the pool; reassigns all per-life state before InitOnlyOnce,
        /// because the effect object must already be in damageBoxInfo when InitOnlyOnce
        /// reads it.
        /// </summary>
        public virtual void Init(DamageBoxData damageBoxData, Character parent, DamageBoxInfo damageBoxInfo)
        {
            //一次性伤害框
            isUsed = false;

            // The object comes back from the pool with the previous life's values, so each of
            // these is reassigned on every spawn.
            character = parent;

            this.damageBoxInfo = damageBoxInfo;

            //投射子弹的目标（粒子碰撞用）: no launch here names one, so it is cleared for this life
            projectileHitCharacter = null;

            this.damageBoxData = damageBoxData;

            // Copied from the info each life so it names the attack that spawned this box.
            AttackDataId = damageBoxInfo.AttackId;

            parentProjectile = damageBoxInfo.ParentProjectile;

            // Remove waits this many seconds before returning the box to the pool.
            duration = damageBoxData.duration;

            //Awake 调用时 还没有赋值character
            if (!hasInit || damageBoxInfo.DamageBoxEffectGameObject != null)
            {
                // Runs on the first life even without an effect, so the buffers exist, and again
                // whenever a new effect object arrives so its renderers are captured.
                InitOnlyOnce();
                hasInit = true;
            }
            else
            {
                // A life without an effect sorts no renderers of an earlier life's effect.
                particleSystemRenderer = null;
                spriteRenderer = null;
            }
            // Within each team branch the checks run in order and a later match replaces an
            // earlier mask: ToSelf overrides a single-side mask, and opponents plus teammates
            // together override that with three layers.
            if (character != null)
            {
                if (character.TeamType == TeamType.Player)
                {
                    // For a Player owner, ToAllOpponent alone gives Enemy and EnemyBase, and
                    // ToAllTeammate alone gives Player and EnemyBase.
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                    }
                }
                else if (character.TeamType == TeamType.Opponent)
                {
                    // An Opponent owner mirrors the Player case with Player and Enemy swapped and
                    // PlayerBase in place of EnemyBase.
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("PlayerBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("PlayerBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("PlayerBase"));
                    }

                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                    {
                        layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("PlayerBase"));
                    }
                }
            }
            else
            {                // 此情况只会在 无Character 值时调用

                // With no owner the masks are the same as for a Player-team owner.
                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == AttackTeamType.None)
                {
                    layerMask = (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                {
                    layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != AttackTeamType.None)
                {
                    layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                }

                if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) != AttackTeamType.None && (damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) != AttackTeamType.None)
                {
                    layerMask = (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("EnemyBase"));
                }
            }

            // Sorting runs after InitOnlyOnce so it works on this life's renderers, or does
            // nothing when they were cleared.
            SetParticleSortingOrder(damageBoxData.particleLayerFactor);

            // The tone plays on each spawn, before any hit is found.
            AudioManager.Instance.PlayTone(damageBoxData.toneId);
            //伤害框自我移除
            StartCoroutine(Remove());
        }

        /// <summary>
        /// Ends a life: after duration seconds it hands the object back to the pool unless isPooled
        /// is already set, then clears targetHashSet so the next life starts with no recorded
        /// targets.
        /// </summary>
        IEnumerator Remove()
        {
            //持久时间
            yield return Yielders.GetWaitForSeconds(duration);

            if (!isPooled)
                ResourceManager.Instance.ReturnObjectToPool(gameObject);

            targetHashSet.Clear();
        }

        /// <summary>
        /// Moves each effect renderer to the Character sorting layer and, for a non-negative
        /// factor, spreads its order linearly over the ground range while keeping its authored
        /// offset.
        /// </summary>
        private void SetParticleSortingOrder(float sortingFactor)
        {
            if (particleSystemRenderer != null)
            {
                for (int i = 0; i < particleSystemRenderer.Length; i++)
                {
                    particleSystemRenderer[i].sortingLayerName = "Character";

                    // A negative particleLayerFactor keeps the authored order and changes only the
                    // layer.
                    if (this.damageBoxData.particleLayerFactor < 0)
                    {
                        continue;
                    }

                    // Factor 0.9 maps to groundSortingOrderMin and about 4.1 to
                    // groundSortingOrderMax; with min 0, max 320 and factor 2.5 this gives 0 +
                    // (1.6 / 3.2) * 320 = 160, and a renderer authored 2 above minSortingOrder
                    // gets 162, with any fraction dropped by the int cast.
                    particleSystemRenderer[i].sortingOrder = (int)(groundSortingOrderMin + (((sortingFactor - 0.9f) / 3.1999998f) * (groundSortingOrderMax - groundSortingOrderMin)) + (particleSystemRendererInitSortingOrder[i] - minSortingOrder));
                }
            }

            if (this.spriteRenderer != null)
            {
                for (int i = 0; i < spriteRenderer.Length; i++)
                {
                    spriteRenderer[i].sortingLayerName = "Character";

                    if (this.damageBoxData.particleLayerFactor < 0)
                    {
                        continue;
                    }

                    spriteRenderer[i].sortingOrder = (int)(groundSortingOrderMin + (((sortingFactor - 0.9f) / 3.1999998f) * (groundSortingOrderMax - groundSortingOrderMin)) + (spriteRendererInitSortingOrder[i] - minSortingOrder));
                }
            }
        }

        /// <summary>
        /// Each frame until the box is used, takes the colliders overlapping the box, keeps the
        /// hurt boxes that pass the filters, then hits either the single nearest one
        /// (AttackCountType.First) or all of them.
        /// </summary>
        void Update()
        {
            if (isUsed)
            {
                return;
            }

            int hitNumber = 0;

            switch (damageBoxData.boxType)
            {
                case BoxType.Square:
                    // A zero direction with distance 0 makes the cast an overlap test at the box
                    // position; damageBoxInfo.angle rotates the square.
                    hitNumber = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize, damageBoxInfo.angle, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    // The circle radius is half of boxSize.x; boxSize.y is not used in this case.
                    hitNumber = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x, transform.position.y), damageBoxData.boxSize.x / 2, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }

            if (hitNumber <= 0)
            {
                return;
            }

            int targetAdd = 0;

            int targetCharacterInstanceId = 0;

            for (int j = 0; j < hitNumber; j++)
            {
                // Searches the collider's object and its parents, so several colliders of one
                // character resolve to the same hurt box.
                CharacterHurtBox characterHurtBox = raycastHit2DArray[j].collider.transform.GetComponentInParent<CharacterHurtBox>();

                if (characterHurtBox == null)
                {
                    continue;
                }

                //粒子系统用
                if (projectileHitCharacter != null && projectileHitCharacter != characterHurtBox.Character)
                {
                    // When a projectile target is set, colliders of every other character are
                    // ignored.
                    continue;
                }

                // Characters flagged IsLeaderPlayer are skipped before being recorded.
                if (characterHurtBox.Character.IsLeaderPlayer)
                {
                    continue;
                }

                targetCharacterInstanceId = characterHurtBox.Character.InstanceId;

                //避免存储重复值。
                if (targetHashSet.Contains(targetCharacterInstanceId))
                {
                    continue;
                }

                // The id is recorded before the team and target-type filters, so a character
                // rejected below is also not reconsidered in later frames of this life.
                targetHashSet.Add(targetCharacterInstanceId);

                //对自身造成伤害
                if ((damageBoxData.attackTeamType & AttackTeamType.ToSelf) != AttackTeamType.None && characterHurtBox.Character == character)
                {
                    // With ToSelf set, the owner passes without the team and target-type filters;
                    // other characters still go through them in the else branch.
                    targetCharacterHurBoxArray[targetAdd] = characterHurtBox;

                    hurtPosition[targetAdd] = raycastHit2DArray[j].collider.gameObject.tag;

                    targetAdd++;
                }
                else
                {
                    //对敌对所有人造成伤害
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllOpponent) == AttackTeamType.None && characterHurtBox.Character.TeamType != character.TeamType)
                    {
                        // Opponents are rejected unless ToAllOpponent is set, and teammates unless
                        // ToAllTeammate is set.
                        continue;
                    }
                    //队友所有人都可
                    if ((damageBoxData.attackTeamType & AttackTeamType.ToAllTeammate) == AttackTeamType.None && characterHurtBox.Character.TeamType == character.TeamType)
                    {
                        continue;
                    }
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToGround) == AttackTargetType.None && characterHurtBox.Character.CharacterData.selfType == CharacterType.Ground)
                    {
                        // Ground, Sky and Building characters each need the matching
                        // AttackTargetType flag.
                        continue;
                    }
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToSky) == AttackTargetType.None && characterHurtBox.Character.CharacterData.selfType == CharacterType.Sky)
                    {
                        continue;
                    }
                    if ((damageBoxData.attackTargetType & AttackTargetType.ToBuilding) == AttackTargetType.None && characterHurtBox.Character.CharacterData.selfType == CharacterType.Building)
                    {
                        continue;
                    }
                    // An attack owned by the leader player does not hit bases.
                    if (character.IsLeaderPlayer && characterHurtBox.Character.IsBase)
                    {
                        continue;
                    }

                    targetCharacterHurBoxArray[targetAdd] = characterHurtBox;

                    hurtPosition[targetAdd] = raycastHit2DArray[j].collider.gameObject.tag;

                    targetAdd++;
                }
            }

            if (targetAdd <= 0)
            {
                return;
            }

            // One DamageInfo is shared by every target hit this frame; its CharacterPart is
            // reassigned before each Damage call.
            DamageInfo damageInfo = new DamageInfo(this);

            // First mode hits one target: the closest along x to the owner, with ties broken by
            // the higher sorting order.
            if (damageBoxData.attackCountType == AttackCountType.First)
            {
                float minDistance = float.MaxValue;

                // 处理被伤害的角色 的相对角位置 对距离进行比较
                float characterPositionX = character.transform.position.x;
                int lastTargetCharacterHurBoxArrayIndex = 0;
                // Distances within 0.03 of the minimum count as equal; distances 1.00, 1.02 and
                // 1.50 keep the first two.
                float distanceEqualCriteria = 0.03f;
                int targetIndex = -1;

                for (int i = 0; i < targetAdd; i++)
                {
                    float distance = Mathf.Abs(characterPositionX - targetCharacterHurBoxArray[i].transform.position.x);

                    if (minDistance > distance)
                    {
                        minDistance = distance;
                    }
                }


                // 范围内 前方对象
                for (int i = 0; i < targetAdd; i++)
                {
                    float distance = Mathf.Abs(characterPositionX - targetCharacterHurBoxArray[i].transform.position.x);
                    //避免精度问题
                    if (Mathf.Abs(distance - minDistance) < distanceEqualCriteria)
                    {
                        // Compacts the near targets to the front of both arrays; the write index
                        // never passes the read index, so no unread entry is overwritten.
                        hurtPosition[lastTargetCharacterHurBoxArrayIndex] = hurtPosition[i];
                        targetCharacterHurBoxArray[lastTargetCharacterHurBoxArrayIndex++] = targetCharacterHurBoxArray[i];
                    }
                }

                // 距离相等对象中最高的
                int sortingOrderCriteria = int.MinValue;
                // Among the near targets the highest SortingOrder wins; on a tie the earlier index
                // stays because the comparison is strict.
                for (int i = 0; i < lastTargetCharacterHurBoxArrayIndex; i++)
                {
                    int  compareInExtremeSortingOrder = targetCharacterHurBoxArray[i].Character.SortingOrder;
                    if (sortingOrderCriteria < compareInExtremeSortingOrder)
                    {
                        sortingOrderCriteria = compareInExtremeSortingOrder;
                        targetIndex = i;
                    }
                }

                if (targetIndex != -1)
                {
                    // Head and Body tags map to their parts; any other tag counts as Body.
                    switch (hurtPosition[targetIndex])
                    {
                        case "Head":
                            targetCharacterHurBoxArray[targetIndex].hurtPosition = CharacterPart.Head;

                            break;
                        case "Body":
                            targetCharacterHurBoxArray[targetIndex].hurtPosition = CharacterPart.Body;

                            break;
                        default:
                            targetCharacterHurBoxArray[targetIndex].hurtPosition = CharacterPart.Body;

                            break;
                    }

                    damageInfo.CharacterPart = targetCharacterHurBoxArray[targetIndex].hurtPosition;

                    // A dead target takes no damage, but the box still ends below and may still
                    // shake the camera.
                    if (!targetCharacterHurBoxArray[targetIndex].Character.IsDead)
                    {
                        if (damageBoxData.isPauseOnce)
                        {
                            // In this mode the owner's animation is held with a count of 1.
                            character.AnimationBridge.AnimationStuck(1);
                        }


                        //对投射物体炸弹等承担伤害人数上限
                        if(parentProjectile!=null){
                            //是否伤害数字曾对当前目标 造成过伤害

                            if (parentProjectile.TargetDamagedHashSet.Contains(targetCharacterHurBoxArray[targetIndex].Character.InstanceId))
                            {
                            }
                            else
                            {
                                // The set lives on the parent projectile, so all boxes sharing it
                                // damage a given character at most once; a target already in it is
                                // chosen but takes no damage.
                                parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurBoxArray[targetIndex].Character.InstanceId);
                                targetCharacterHurBoxArray[targetIndex].Damage(damageInfo);
                            }
                        }else{
                            targetCharacterHurBoxArray[targetIndex].Damage(damageInfo);}

                        



                        if (particleSystemRenderer != null)
                        {
                            for (int i = 0; i < particleSystemRenderer.Length; i++)
                            {
                                // Places the effect one above the target's first skeleton renderer
                                // while keeping each renderer's authored offset; a target order of
                                // 40 and an offset of 2 give 43.
                                particleSystemRenderer[i].sortingOrder = targetCharacterHurBoxArray[targetIndex].Character.SkeletonMesRender[0].sortingOrder + 1 + (particleSystemRendererInitSortingOrder[i] - minSortingOrder);
                            }
                        }
                        if (spriteRenderer != null)
                        {
                            for (int i = 0; i < spriteRenderer.Length; i++)
                            {
                                spriteRenderer[i].sortingOrder = targetCharacterHurBoxArray[targetIndex].Character.SkeletonMesRender[0].sortingOrder + 1 + (spriteRendererInitSortingOrder[i] - minSortingOrder);
                            }
                        }
                    }

                    //屏幕震动
                    if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
                    {
                        XJEventManager.Instance.PostNotification(XJEventType.CAMERA_SHAKE, character, new CameraShakeEventArgs(damageBoxData.id));
                    }

                    // Set even when the chosen target was dead or already damaged by the
                    // projectile, so a First box makes at most one selection per life.
                    isUsed = true;
                }



            }
            else
            {
                // All-targets mode leaves isUsed false, so the box keeps testing each frame until
                // Remove, and targetHashSet is what stops repeat hits on the same character.
                for (int i = 0; i < targetAdd; i++)
                {
                    // Only Head and Body tags are mapped here; any other tag leaves the hurt box's
                    // hurtPosition as it was.
                    switch (hurtPosition[i])
                    {
                        case "Head":
                            targetCharacterHurBoxArray[i].hurtPosition = CharacterPart.Head;

                            break;
                        case "Body":
                            targetCharacterHurBoxArray[i].hurtPosition = CharacterPart.Body;

                            break;
                    }

                    damageInfo.CharacterPart = targetCharacterHurBoxArray[i].hurtPosition;

                    if (!targetCharacterHurBoxArray[i].Character.IsDead)
                    {     //对投射物体炸弹等承担伤害人数上限
                        if(parentProjectile!=null){
                            //是否伤害数字曾对当前目标 造成过伤害

                            if (parentProjectile.TargetDamagedHashSet.Contains(targetCharacterHurBoxArray[i].Character.InstanceId))
                            {
                                // A target this projectile has already damaged is skipped and the
                                // loop moves on.
                                continue;
                            }
                            else
                            {
                                parentProjectile.TargetDamagedHashSet.Add(targetCharacterHurBoxArray[i].Character.InstanceId);
                                targetCharacterHurBoxArray[i].Damage(damageInfo);
                            }
                        }else{
                            targetCharacterHurBoxArray[i].Damage(damageInfo);}





                    }
                }

                // Picks the filtered target with the highest SortingOrder, dead ones included, so
                // the effect can be sorted above it.
                int topTargetIndex = 0;
                int lastSortingOrder = int.MinValue;
                for (int i = 0; i < targetAdd; i++)
                {
                    int  compareInExtremeSortingOrder = targetCharacterHurBoxArray[i].Character.SortingOrder;
                    if (lastSortingOrder < compareInExtremeSortingOrder)
                    {
                        lastSortingOrder = compareInExtremeSortingOrder;
                        topTargetIndex = i;
                    }
                }

                // 取得层级上限的角色后
                if (particleSystemRenderer != null)
                {
                    for (int i = 0; i < particleSystemRenderer.Length; i++)
                    {
                        // Unlike First mode, every renderer gets the same order, one above that
                        // target's first skeleton renderer, without the authored offsets.
                        particleSystemRenderer[i].sortingOrder = targetCharacterHurBoxArray[topTargetIndex].Character.SkeletonMesRender[0].sortingOrder + 1;
                    }
                }

                //精灵的排序
                if (spriteRenderer != null)
                {
                    for (int i = 0; i < spriteRenderer.Length; i++)
                    {
                        spriteRenderer[i].sortingOrder = targetCharacterHurBoxArray[topTargetIndex].Character.SkeletonMesRender[0].sortingOrder + 1;
                    }
                }

                if (damageBoxData.isPauseOnce)
                {
                    // The count passed is every filtered target this frame, including dead or
                    // already-damaged ones.
                    character.AnimationBridge.AnimationStuck(targetAdd);
                }

                //屏幕震动
                if (damageBoxData.shockScreenTime > 0 && damageBoxData.shockScreenAmplitude > 0)
                {
                    XJEventManager.Instance.PostNotification(XJEventType.CAMERA_SHAKE, character, new CameraShakeEventArgs(damageBoxData.id));
                }
            }
        }
        //伤害框创建生产流程

        // 伤害数据，角色，伤害框的信息
        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, DamageBoxInfo damageBoxInfo)
        {
            // Fetches a pooled object under the "damage_box" key; if the pool returns null nothing
            // is spawned.
            GameObject damageBoxObject = ResourceManager.Instance.GetObjectFromPool("damage_box", true, 5, typeof(DamageBox), true);
            if (damageBoxObject != null)
            {
                //对角色的偏移位置 新生成的damagebox 位置
                if (character != null)
                {
                    // Offset x is mirrored by FacingDirection, so offset (1.5, 0.2, 0) facing -1
                    // places the box 1.5 to the left and 0.2 up. A parent projectile supplies both
                    // position and rotation; otherwise rotation is reset to identity, and with no
                    // character the pooled object keeps its previous transform.
                    if (damageBoxInfo.ParentProjectile != null)
                    {
                        damageBoxObject.transform.position = damageBoxInfo.ParentProjectile.transform.position +
                        new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                        damageBoxObject.transform.rotation = damageBoxInfo.ParentProjectile.transform.rotation;
                    }
                    else
                    {
                        damageBoxObject.transform.position = character.transform.position + new Vector3(character.FacingDirection * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                        damageBoxObject.transform.rotation = Quaternion.identity;
                    }
                }
                GameObject particle = null;
                DamageBox damageBox = damageBoxObject.GetComponent<DamageBox>();
                //粒子特效不为-1
                if (!damageBoxData.effectResourcePath.Equals("-1"))
                //设置一个 是否有粒子的bool参数。
                {
                    // A path of "-1" skips the effect; any other path is loaded under
                    // ParticleManager.RootPath.
                    damageBox.hasParticle = true;

                    // With showEffectOnlyWhenTouchGround the effect spawns only when the info's
                    // collider is on GROUND_LAYER; otherwise particle stays null and the box has
                    // no effect renderers this life.
                    if (damageBoxData.showEffectOnlyWhenTouchGround)
                    {
                        if (damageBoxInfo.Collider2D != null && damageBoxInfo.Collider2D.gameObject.layer == GROUND_LAYER)
                        {
                            Vector3 offset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);

                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, offset + damageBoxObject.transform.position, null
                                , character.FacingDirection, false, damageBoxData.particleDuration);
                        }
                    }
                    else if (damageBoxData.particleOffsetType == OffsetType.World)
                    {
                        // A world offset is added unrotated.
                        Vector3 offset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);

                        particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, Quaternion.identity, offset + damageBoxObject.transform.position, null
                            , character.FacingDirection, false, damageBoxData.particleDuration);
                    }
                    else
                    {
                        // A local offset is rotated by the box's z angle, so (1, 0) at 90 degrees
                        // becomes (0, 1), and the effect also takes the box rotation.
                        Vector3 offset = new Vector3(damageBoxData.particleOffset.x * Mathf.Cos(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) - damageBoxData.particleOffset.y * Mathf.Sin(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180),
                                            damageBoxData.particleOffset.x * Mathf.Sin(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180) + damageBoxData.particleOffset.y * Mathf.Cos(damageBoxObject.transform.rotation.eulerAngles.z * Mathf.PI / 180), 0);

                        particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath, damageBoxObject.transform.rotation, offset + damageBoxObject.transform.position, null
                            , character.FacingDirection, false, damageBoxData.particleDuration);
                    }
                }
                else
                {
                    damageBox.hasParticle = false;
                }

                // Must be set before Init so that InitOnlyOnce can gather the effect's renderers.
                damageBoxInfo.DamageBoxEffectGameObject = particle;

                damageBox.Init(damageBoxData, character, damageBoxInfo);
            }
        }

		//_damagebox  漂浮物
        public static void CreateDamageBox(DamageBoxData damageBoxData,
                                            Vector3 position, DamageBoxInfo damageBoxInfo)
        {
            // This overload pools by data id under "DamageBox/" and faces right: the offset x is
            // not mirrored and effects get facing 1.
            GameObject damageBoxObject = ResourceManager.Instance.GetObjectFromPool("DamageBox/" + damageBoxData.id, true, 2, typeof(DamageBox), true);
            if (damageBoxObject != null)
            {
                damageBoxObject.transform.position = position + new Vector3(1 * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
                damageBoxObject.transform.rotation = Quaternion.identity;
                GameObject particle = null;
                DamageBox damageBox = damageBoxObject.GetComponent<DamageBox>();

                if (!damageBoxData.effectResourcePath.Equals("-1"))
                //设置一个 是否有粒子的bool参数。
                {
                    damageBox.hasParticle = true;
                    // Without the ground-only rule the effect uses the world offset; this overload
                    // has no rotated-offset branch.
                    if (damageBoxData.showEffectOnlyWhenTouchGround)
                    {
                        if (damageBoxInfo.Collider2D != null && damageBoxInfo.Collider2D.gameObject.layer == GROUND_LAYER)
                        {
                            Vector3 offset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);

                            particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath,
                                Quaternion.identity,
                                offset + damageBoxObject.transform.position, null, 1, false, damageBoxData.particleDuration);
                        }
                    }

                    else
                    {
                        Vector3 offset = new Vector3(damageBoxData.particleOffset.x, damageBoxData.particleOffset.y, 0);

                        particle = ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.effectResourcePath,
                            Quaternion.identity,
                            offset + damageBoxObject.transform.position, null, 1, false, damageBoxData.particleDuration);
                    }
                }
                else
                {
                    damageBox.hasParticle = false;
                }
                damageBoxInfo.DamageBoxEffectGameObject = particle;

                // The character from FightSceneManager.Instance.MainPlayer becomes the owner, so
                // the layer mask and team filters follow that character's team.
                damageBox.Init(damageBoxData, FightSceneManager.Instance.MainPlayer, damageBoxInfo);
            }
        }
    }
}
