// Stands in for the HTTP library's JSON encoder: hands on to System.Text.Json.
namespace HTTP
{
    public static class JsonSerializer
    {
        public static string Encode(object obj)
        {
            return System.Text.Json.JsonSerializer.Serialize(obj);
        }
    }
}
