// Named only by the using lines of WaistRotator.cs; no type of the game lives here.
namespace ReaFrame
{
}
