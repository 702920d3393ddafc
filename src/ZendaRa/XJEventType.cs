/*
 * Keys for XJEventManager listeners. They cover character birth and death, attacks on the base,
 * win and loss, currency changes, camera shake, skill phases, purchases, ads, guide steps and red
 * points.
 */
namespace ZendaRa
{
    /// <summary>
    /// 全局事件类型
    /// </summary>
    public enum XJEventType
    {
        CHARACTER_BORN,
        CHARACTER_DEAD,
        BASE_IS_BEING_ATTACK,
        GAME_WIN,
        GAME_FAIL,
        CHANGE_GOLD,
        CHANGE_DIAMOND,
        CAMERA_SHAKE,
        SKILL_RELEASE,
        SKILL_RELEASE_END,
        SKILL_END,
        IAP_EVENT,
        WATCHADS_END,
        GUIDE_EVENT_START,
        GUIDE_EVENT_END,
        GUIDE_EVENT_BLOCK,
        DAILYGIFT_END,
        UNLOCK_REDPOINT,
    }
}
