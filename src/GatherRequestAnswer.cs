/// <summary>
/// Answer to a gather request, giving resource amounts in the collector and in storage.
/// </summary>
public class GatherRequestAnswer
{
  public int resourceInCollector;

  public int resourceInStorage;
}
