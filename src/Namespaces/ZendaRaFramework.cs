// Named only by the using lines of Projectile_Wiard.cs; no type of the game lives here. The class
// of that name is ZendaRa.ZendaRaFramework, so global-namespace files must qualify it.
namespace ZendaRaFramework
{
}
