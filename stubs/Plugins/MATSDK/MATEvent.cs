// Stands in for the tracking SDK's event.
namespace MATSDK
{
    public class MATEvent
    {
        public string name;
        public string attribute1;

        public MATEvent(string name)
        {
            this.name = name;
        }
    }
}
