/*
 * Constellation record: number, x and y coordinates, and its related StarAdapter stars.
 */
using Assets.Scripts.Adapters.Map3DAdapter;

public class ConstellationAdapter
{
  public int constellationNumber;

  public int xCoordinate;

  public int yCoordinate;

  public StarAdapter[] relativeStars;
}
