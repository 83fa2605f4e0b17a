/*
 * Response to the star inhabitance request: an array of PlanetAdapter entries.
 */
using Assets.Scripts.Adapters.Map3DAdapter;

public class StarInhabitantAdapter {

  public PlanetAdapter[] planets;


}
