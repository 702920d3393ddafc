// Named only by the using lines of Projectile_Wiard.cs; no type of the game lives here.
namespace ZendaRa.Game
{
}
