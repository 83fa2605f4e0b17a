/*
 * Resource kinds, numbered 0 to 3, with resBoost last.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ResourseType
    {
        res1,
        res2,
        res3,
        resBoost
    }
}
