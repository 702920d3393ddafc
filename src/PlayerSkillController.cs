using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 玩家技能管理
/// </summary>
public class PlayerSkillController : MonoBehaviour
{
    private ZendaRa.StrategyGameKit.Character character;
    private Attacks_Player attacks;
    private void Start()
    {
        character = GetComponent<ZendaRa.StrategyGameKit.Character>();
        // Fetched in Start, while the listener is added in OnEnable, so an event arriving before
        // Start would find attacks null.
        attacks = GetComponent<Attacks_Player>();
    }

    void OnEnable()
    {
        ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.AddListener(ZendaRa.XJEventType.SKILL_RELEASE, OnSkillRelease);
    }

    void OnDisable()
    {
        ZendaRa.Singleton<ZendaRa.XJEventManager>.Instance.RemoveListener(ZendaRa.XJEventType.SKILL_RELEASE, OnSkillRelease);
    }

    void OnSkillRelease(object sender, System.EventArgs e)
    {
        // Assumes every SKILL_RELEASE sender passes MagicSkillEventArgs; any other type makes the
        // cast throw.
        MagicSkillEventArgs args = (MagicSkillEventArgs)e;
        attacks.PrepareAttackData(args.skillPosition, args.skillId);
    }
}
