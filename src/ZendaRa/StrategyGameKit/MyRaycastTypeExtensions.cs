/*
 * Adds a bit-flag test to MyRaycastType: true when every bit of type is set in container.
 */
namespace ZendaRa.StrategyGameKit
{
    public static  class MyRaycastTypeExtensions
    {
        public static bool Contains(this MyRaycastType container, MyRaycastType type)
        {
            if ((container & type) == type)
            {
                return true;
            }
            return false;
        }
    }
}
