/*
 * Response shape for the neighbours request in ConstellationInfo: an array of
 * ConstellationAdapter.
 */
using Assets.Scripts.Adapters.Map3DAdapter;

public class ConstellationNeighborsAdapter {
 
  public ConstellationAdapter[] constellations;

}
