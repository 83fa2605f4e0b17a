// Stands in for the iOS store's product info; no store answers here, so it holds only its id.
public class AppleIAPItem
{
    public string productId;
    public string currency;
}
