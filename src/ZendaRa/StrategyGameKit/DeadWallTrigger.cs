using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 死亡墙: a unit that walks into the battlefield edge on the enemy's side (the right edge for
    /// the player's units, the left one for the opponent's) has left the fight and dies.
    /// </summary>
    public class DeadWallTrigger : MonoBehaviour
    {
        private Character character;

        public void Init(Character character)
        {
            this.character = character;
        }

        /// <summary>
        /// Called by the Character when its position is clamped at an edge.
        /// </summary>
        public void Trigger(Direction direction)
        {
            if (character.IsDead || character.State == CharacterState.DEAD)
            {
                return;
            }
            if ((character.TeamType == TeamType.Player && direction == Direction.Right) ||
                (character.TeamType == TeamType.Opponent && direction == Direction.Left))
            {
                character.Blood = 0;
                character.State = CharacterState.DEAD;
            }
        }
    }
}
