/*
 * Star entry of ConstellationAdapter.relativeStars: number, name and square position.
 */
namespace Assets.Scripts.Adapters.Map3DAdapter
{
  public class StarAdapter
  {

    public int starNumber;

    public string starName;

    public int randomSquarePosition;

  }
}
