using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 玩家技能管理
/// </summary>
public class PlayerSkillController : MonoBehaviour
{
    private ZendaRa.StrategyGameKit.Character character;
    private Attacks_Player attacks;
    private void Awake()
    {
        character = GetComponent<ZendaRa.StrategyGameKit.Character>();
        // Fetched in Awake, before OnEnable adds the listener, so an event arriving before Start
        // finds attacks set.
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
