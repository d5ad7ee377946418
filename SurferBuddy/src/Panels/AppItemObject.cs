/*
 * Holds four strings for one item. set overwrites all of them at once, and ToString joins them
 * with commas.
 */
namespace SurferBuddy.Panels
{
    public class AppItemObject
    {
        public string key = "";
        public string label = "";
        public string url = "";
        public string path = "";
        public AppItemObject() { }
        public AppItemObject(string key, string label, string path, string url)
        {
            this.key = key;
            this.url = url;
            this.label = label;
            this.path = path;
        }
        public void set(string key, string label, string path, string url)
        {
            this.key = key;
            this.label = label;
            this.path = path;
            this.url = url;
        }
        public override string ToString()
        {
            // The fields come out in key, label, path, url order with no escaping, so
            // "a","b","c","d" gives "a,b,c,d".
            return key + "," + label + "," + path + "," + url;
        }
    }
}
