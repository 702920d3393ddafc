// Named only by the using lines of QuitGameContext.cs; no type of the game lives here.
namespace ZendaRa.Modules
{
}
