/// <summary>
/// What a tappable home-scene object is: a carousel hero, the magic lab, the tower or the hero
/// beside the menu.
/// </summary>
public enum SelectItemType
{
    Character,
    Shop,
    Tower,
    Player
}
