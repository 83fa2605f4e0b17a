// Stands in for the Google Play sign-in result.
public class GooglePlayConnectionResult
{
    public int code;

    public bool IsSuccess
    {
        get { return code == 0; }
    }
}
