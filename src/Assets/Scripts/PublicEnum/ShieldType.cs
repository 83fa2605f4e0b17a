/*
 * Shield kinds count up from Null at 0. Story parts start at 100 with gaps, so StoryPart2 is 101
 * and StoryPart4 is 103.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ShieldType
    {
        Null,
        AntiDamage,
        AntiFreeze,
        AddDamage,
        HealHeath,
        Magnet,
        SlowEnemy,
        StoryPart1 = 100,
        StoryPart2 = 101,
        StoryPart4 = 103,
        StoryPart6 = 105,
        StoryPart7 = 106,
        StoryPart9 = 108,
        StoryPart10 = 109,
        StoryPart12 = 111
    }
}
