/*
 * The load events the framework reports; LoadingSceneManager acts only on LOAD_SUCCESS.
 */
namespace ZendaRa
{
    /// <summary>
    /// 框架加载事件
    /// </summary>
    public enum LoadEvenetType
    {
        LOAD_SUCCESS,
        READ_PROFILE_COMPLETE,
        NETWORK_TIMEOUT,
    }
}
