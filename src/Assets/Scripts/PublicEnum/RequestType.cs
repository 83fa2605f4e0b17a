/*
 * The kinds of request, numbered 0 to 2: build, research and slots.
 */
namespace Assets.Scripts.PublicEnum
{
    public enum RequestType
    {
        Build,
        Research,
        Slots
    }
}
