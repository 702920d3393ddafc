/// <summary>
/// 敌人输入
/// </summary>
public class EnemyInput : ZendaRa.StrategyGameKit.BaseInput
{

}
