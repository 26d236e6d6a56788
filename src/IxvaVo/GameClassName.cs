/*
 * Playable class names; None comes first, so a default value is 0.
 */
namespace IxvaVo
{
    public enum GameClassName
    {
        None,
        Barbarian,
        Bard,
        Druid,
        Cleric,
        Fighter,
        Monk,
        Paladin,
        Ranger,
        Rogue,
        Sorcerer,
        Warlock,
        Wizard
    }
}
