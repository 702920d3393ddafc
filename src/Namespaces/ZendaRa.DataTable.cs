// Named only by the using lines of AttackData.cs; no type of the game lives here.
namespace ZendaRa.DataTable
{
}
