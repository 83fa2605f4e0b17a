// Stands in for the HTTP library's response as the network layer reads it: status, reason and body text.
namespace HTTPScripts
{
    public class Response
    {
        public int status;
        public string message;
        public string Text;
    }
}
