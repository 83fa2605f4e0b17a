// Stands in for the HTTP library's response: status, reason and body text, with headers.
using System.Net;

namespace HTTP
{
    public class Response
    {
        public int status = 200;
        public string message = "OK";
        public string Text;
        public WebHeaderCollection headers = new WebHeaderCollection();
    }
}
