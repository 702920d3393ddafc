// Named only by the using lines of PlayerScrollHelper.cs; no type of the game lives here.
namespace ZendaRa.StrategyGameKit.Modules
{
}
