// Stands in for the Google Play store's product info.
public class GoogleIABItem
{
}
