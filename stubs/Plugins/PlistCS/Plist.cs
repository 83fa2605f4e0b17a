// Stands in for PlistCS's Plist reader: parses with plist-cil and hands back dictionaries, lists, strings and numbers.
using System.Collections.Generic;
using System.Text;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        public static object readPlistSource(string source)
        {
            return ToPlain(PropertyListParser.Parse(Encoding.UTF8.GetBytes(source)));
        }

        private static object ToPlain(NSObject item)
        {
            NSDictionary dict = item as NSDictionary;
            if (dict != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> entry in dict)
                {
                    result[entry.Key] = ToPlain(entry.Value);
                }
                return result;
            }
            NSArray array = item as NSArray;
            if (array != null)
            {
                List<object> result = new List<object>();
                foreach (NSObject entry in array)
                {
                    result.Add(ToPlain(entry));
                }
                return result;
            }
            return item.ToObject();
        }
    }
}
