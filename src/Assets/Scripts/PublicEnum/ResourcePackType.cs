/*
 * Resource packs: three for res1 (0 to 2), then three for res2 (3 to 5).
 */
namespace Assets.Scripts.PublicEnum
{
    public enum ResourcePackType
    {
        Res1Pack1,
        Res1Pack2,
        Res1Pack3,
        Res2Pack1,
        Res2Pack2,
        Res2Pack3
    }
}
