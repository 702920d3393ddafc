using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 死亡线 of the endless mode: the enemy base there cannot fall, so a player unit that
    /// marches past the enemy's spawn line dies instead of camping at the base.
    /// </summary>
    public class DeadLine : MonoBehaviour
    {
        private Character character;

        private float lineX;

        public void Init(Character character)
        {
            this.character = character;
            lineX = FightSceneManager.Instance.PointConfig[1].EnemyBornPointX;
        }

        void Update()
        {
            if (character == null || character.IsDead || character.State == CharacterState.DEAD)
            {
                return;
            }
            if (character.transform.position.x > lineX)
            {
                character.Blood = 0;
                character.State = CharacterState.DEAD;
            }
        }
    }
}
