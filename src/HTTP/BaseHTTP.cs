/*
 * Declares an empty public class in the HTTP namespace, with no members.
 */
using System.IO.Compression;

namespace HTTP {
	public class BaseHTTP {
	}
}
