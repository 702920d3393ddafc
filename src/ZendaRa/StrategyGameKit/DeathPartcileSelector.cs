using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 死亡特效选择: shows the variant of a death effect that belongs to the dead unit's team.
    /// </summary>
    public class DeathPartcileSelector : MonoBehaviour
    {
        public GameObject playerParticle;

        public GameObject opponentParticle;

        public void SetTeamType(TeamType teamType)
        {
            if (playerParticle != null)
            {
                playerParticle.SetActive(teamType == TeamType.Player);
            }
            if (opponentParticle != null)
            {
                opponentParticle.SetActive(teamType == TeamType.Opponent);
            }
        }
    }
}
