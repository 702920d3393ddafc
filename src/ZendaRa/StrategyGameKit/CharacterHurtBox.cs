/*
 * Turns a hit from a damage box into health loss, knockback, a hit reaction and attached buffs for
 * the character this box belongs to. Init must run first: it binds the character, reads two damage
 * factors from the global config and caches the attack data dictionary that Damage reads.
 * Damage(DamageInfo) pushes the target, computes and rounds the damage and lowers Blood. It then
 * either ends in death or picks a hit state, and finally hands buff ids to DealWithBuffIfExist,
 * which applies them through BuffSystem unless an immunity buff blocks them. The parameterless
 * Damage only runs the death check and the plain hit state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit {
    /// <summary>
    /// Character and Damage(DamageInfo) are virtual, so subclasses can replace the owner lookup or
    /// the whole hit handling.
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour, IHurtable {
        //被攻击位置
        public CharacterPart hurtPosition;

        //所属角色
        protected Character character;

        //伤害计算参数
        private float factor1;

        //伤害计算参数
        private float factor2;

        //临时保存攻击数据
        private Dictionary<string, AttackData> attackDataDictionary;

        //初始化
        public void Init(Character character){
            // Must be called before any Damage call; until then character and attackDataDictionary
            // are null and both factors are zero.
            this.character=character;

            // Entries 8 and 9 of the global list feed the defence reduction formula in Damage.
            factor1=StrategyGameData.Instance.globalDataConfig.globalDataList[8].value;
            factor2=StrategyGameData.Instance.globalDataConfig.globalDataList[9].value;
            // Keeps a reference to the config's dictionary, so later changes to that dictionary
            // are seen here.
            attackDataDictionary=StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        }


        //所属角色
        public virtual Character Character {
            get {
                return this.character;
            }
        }

        //受到伤害
        public virtual void Damage(DamageInfo info) {
            // Order matters: knockback happens before damage, so a killing hit still pushes the
            // target, and the death check returns before hit reactions and buffs are applied.
            Character attacker=info.DamageBox.Character;
            DamageBoxData damageBoxData=info.DamageBox.DamageBoxData;
            Vector3 damageBoxPosition=info.DamageBox.transform.position;


            // Super armor blocks both the push and its effect; the push goes opposite to the way
            // the target faces, whichever side the attacker is on.
            if(damageBoxData.targetShift>0f&&!this.character.ContainsBuff(BuffType.Buff_SuperArmor)){
                this.character.PushCharacter(damageBoxData.targetShift,damageBoxData.targetShiftTime,-this.character.FacingDirection);

                // A path of "-1" means no effect is played.
                if(!damageBoxData.targetEffectResourcePath.Equals("-1")){
                    ParticleManager.Instance.PlayEffect(ParticleManager.RootPath+damageBoxData.targetEffectResourcePath,
                        Quaternion.identity,
                        damageBoxPosition,
                        this.character.transform,
                        this.character.FacingDirection);
                }
            }

            // Stays "-1" unless the attacker is the leader player with a card level above zero;
            // only then is it used to look up skill level data.
            string skillLevelId="-1";
            float value;

            //玩家攻击
            if(info.DamageBox.Character.IsLeaderPlayer){
                //存在技能卡片
                if(attackDataDictionary[info.DamageBox.AttackDataId].Level>0){
                    // The level id is the attack id followed by the next level as two digits: id
                    // "1001" at Level 3 gives "100104", and at Level 9 gives "100110".
                    if(attackDataDictionary[info.DamageBox.AttackDataId].Level<9){
                        skillLevelId=info.DamageBox.AttackDataId+"0"+(attackDataDictionary[info.DamageBox.AttackDataId].Level+1);
                    }
                    else{
                        skillLevelId=info.DamageBox.AttackDataId+(attackDataDictionary[info.DamageBox.AttackDataId].Level+1);
                    }


                    // Defence cuts damage by D*f1/(D*f1+1), which stays below 1 for non-negative
                    // values: with DefenceValue 100 and factor1 0.01 the multiplier is
                    // 1-0.5+factor2. The skill level's addValue1 then scales the result, and the
                    // attack's damageAddedValue is added.
                    value=(attacker.AttackValue)
                    *(1-this.character.DefenceValue*factor1/(this.character.DefenceValue*factor1+1)+factor2)
                    *StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue1
                    +StrategyGameData.Instance.attackDataConfig.attackDataDictionary[info.DamageBox.AttackDataId].damageAddedValue;
                        

                }
                //不存在技能卡片
                else{
                    // Without a card the damage box's own damageRate takes the place of addValue1;
                    // the rest of the formula is unchanged.
                    value=(attacker.AttackValue)
                    *(1-this.character.DefenceValue*factor1/(this.character.DefenceValue*factor1+1)+factor2)
                    *info.DamageBox.DamageBoxData.damageRate
                    +StrategyGameData.Instance.attackDataConfig.attackDataDictionary[info.DamageBox.AttackDataId].damageAddedValue;

                }

            }
            //非玩家攻击
            else{
                // Other attackers use neither a rate nor the added value, and factor2 is added to
                // the final product rather than to the multiplier: attack 50, multiplier 0.5 and
                // factor2 1 give 26.
                value=(attacker.AttackValue)
                *(1-this.character.DefenceValue*factor1/(this.character.DefenceValue*factor1+1))+factor2;
            }



            // The attacker's final damage buff gets the last say before rounding.
            if(attacker.ContainsBuff(BuffType.Buff_FinalDamageChange)){
                value=attacker.GetComponent<Buff_FinalDamageChange>().CalculateDamage(value);
            }

            //取整
            value=Mathf.Round(value);

            // Attacks flagged ToSelf skip health loss but still go through the death check, hit
            // reaction and buffs below. The clamp keeps Blood within 0..MaxBlood, so a negative
            // value heals only up to MaxBlood.
            if((info.DamageBox.DamageBoxData.attackTeamType&AttackTeamType.ToSelf)==0)
                this.character.Blood=Mathf.Clamp(this.character.Blood-value,0,this.character.MaxBlood);



            /**进入变成，失败情况**/
            if(this.character.Blood<=0){
                // A frozen or already launched character at zero health keeps its state and gets
                // no buffs; any other character becomes DEAD. Both paths return early.
                if(this.character.ContainsBuff(BuffType.Buff_Freeze)||this.character.State==CharacterState.BEAT_UP)
                    return;

                this.character.State=CharacterState.DEAD;
                return;
            }
            /**进入变成，失败情况**/



            /**受击逻辑**/
            //二连击

            if(this.character.State==CharacterState.BEAT_UP){
                // While launched, each extra hit in the air adds a fifth of the blast height to
                // the remaining upward velocity, without the timeScale factor used at the first
                // launch.
                if(!this.character.Grounded&&info.DamageBox.DamageBoxData.blastUpHeigh>0){
                    this.character.BlastUpMovement.BlastVelocityRemain+=info.DamageBox.DamageBoxData.blastUpHeigh*0.2f;
                }
            }
            else{
                //特大号受击，浮起来
                if(damageBoxData.canBlastUp){
                    // A launch needs a BlastUpMovement and is blocked by freeze or super armor;
                    // when it is blocked, this branch does nothing, so no DAMAGE state is set
                    // either.
                    if(this.character.BlastUpMovement!=null&&!this.character.ContainsBuff(BuffType.Buff_Freeze)&&!this.character.ContainsBuff(BuffType.Buff_SuperArmor)){
                        this.character.State=CharacterState.BEAT_UP;
                        this.character.BlastUpMovement.BlastVelocityRemain=info.DamageBox.DamageBoxData.blastUpHeigh*Time.timeScale*0.2f;
                    }
                }
                else{
                    //地上小受击
                    //判断是否处于昏迷状态
                    if(this.character.State!=CharacterState.BUFF_DIZZY&&this.character.State!=CharacterState.BUFF_FROZEN){
                        // Dizzy and frozen states are kept; otherwise the DamageMovement receives
                        // this hit's info.
                        this.character.State=CharacterState.DAMAGE;
                        this.character.DamageMovement.DamageInfo=info;
                    }
                }
            }
            /**受击逻辑**/


            //玩家攻击
            if(info.DamageBox.Character.IsLeaderPlayer){
                // Follows the same leader and card split as the damage formula and reuses
                // skillLevelId. An addValue2 within 0.0001 of -1 means no override; any other
                // value is passed to DealWithBuffIfExist as the override.
                if(attackDataDictionary[info.DamageBox.AttackDataId].Level>0){

                    //-1为非法后置
                    if(Mathf.Abs(StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue2+1)<0.0001f){
                        DealWithBuffIfExist(info);
                    }
                    else{
                        DealWithBuffIfExist(info, true, 
                            StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue2);
                    }
                }
                //无卡片情况下
                else{
                    DealWithBuffIfExist(info);
                }
            }
            else{
                DealWithBuffIfExist(info);
            }
        }

        /// <summary>
        /// Hit without a damage source: it uses the same death check, except that only freeze, not
        /// BEAT_UP, prevents DEAD, and the DamageMovement gets null info.
        /// </summary>
        public void Damage() {

            /**进入变成，失败情况**/
            if(this.character.Blood<=0){
                if(this.character.ContainsBuff(BuffType.Buff_Freeze))
                    return;

                this.character.State=CharacterState.DEAD;
                return;
            }
            /**进入变成，失败情况**/


            //判断是否处于昏迷状态
            if(this.character.State!=CharacterState.BUFF_DIZZY&&this.character.State!=CharacterState.BUFF_FROZEN){
                this.character.State=CharacterState.DAMAGE;
                this.character.DamageMovement.DamageInfo=null;
            }
        }


        /// <summary>
        /// 处理攻击附加,如没有进行覆盖，则不需要传入覆盖数据
        /// </summary>
        /// <param name="overrideValue">是否进行数据覆盖</param>
        /// <param name="value">覆盖数值</param>
        protected void DealWithBuffIfExist(DamageInfo info, 
            bool overrideValue=false, 
            float value=0f){
            // buffId holds ids separated by '|'; ids missing from the buff dictionary are skipped,
            // so an unknown entry adds nothing.
            string[] buffIdArray=info.DamageBox.DamageBoxData.buffId.Split('|');
            for (int i=0; i < buffIdArray.Length; i++) {
                Dictionary<string,BuffData> buffDataDictionary = StrategyGameData.Instance.attackDataConfig.buffDataDictionary;
                if (buffDataDictionary.ContainsKey (buffIdArray [i])) {
                    BuffData data = buffDataDictionary [buffIdArray [i]];
                    switch (data.buffType) {
                    case BuffType.Buff_Freeze:
                        // Freeze is blocked by either the permanent or the temporary anti-freeze
                        // buff.
                        if(!this.character.ContainsBuff (BuffType.Buff_AntiFreeze) 
                            &&!this.character.ContainsBuff (BuffType.Buff_AntiFreeze_Temp)){
                            if(overrideValue){
                                // The override value goes into the BuffInfo; the attacker is
                                // passed before this character.
                                BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data, value), info.DamageBox.Character, this.character );
                            }
                            else{
                                BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data), info.DamageBox.Character, this.character);
                            }
                        }
                        break;

                    case BuffType.Buff_Dizzy:
                        // Dizzy is blocked only by AntiDizzy.
                        if(!this.character.ContainsBuff (BuffType.Buff_AntiDizzy)){
                            if(overrideValue){
                                BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data, value), info.DamageBox.Character, this.character);
                            }
                            else{
                                BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data), info.DamageBox.Character, this.character);
                            }
                        }
                        break;

                    // Every other buff type is added without any immunity check.
                    default:
                        if(overrideValue){
                            BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data, value), info.DamageBox.Character, this.character);
                        }
                        else{
                            BuffSystem.GetInstance ().AddSingleBuff (new BuffInfo(data), info.DamageBox.Character, this.character);
                        }
                        break;
                    }
                }
            }
        }
    }
}
