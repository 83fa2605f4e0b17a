/*
 * Per-planet entry of StarInhabitantAdapter, holding inhabitant id, planet id and rang.
 */
namespace Assets.Scripts.Adapters.Map3DAdapter
{
  public class PlanetAdapter
  {
    public int inhabitantId;

    public int planetId;

    public int rang;
  }
}
