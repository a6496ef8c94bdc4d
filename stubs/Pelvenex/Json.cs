// Part of the replacement of the Pelvenex library, written from the bench's calls; a node of a
// JSON document over Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Pelvenex
{
    public class Json : IEnumerable<KeyValuePair<string, Json>>
    {
        internal JToken Token;

        public Json()
        {
            Token = new JObject();
        }

        internal Json(JToken token)
        {
            Token = token;
        }

        /// <summary>
        /// The child node under key; an absent child is created as an empty object, so that a
        /// writer can fill a new document.
        /// </summary>
        public Json this[string key]
        {
            get
            {
                JObject obj = (JObject)Token;
                JToken child = obj[key];
                if (child == null)
                {
                    child = new JObject();
                    obj[key] = child;
                }
                return new Json(child);
            }
        }

        public Json this[int index]
        {
            get { return new Json(Token[index]); }
        }

        public void Save(string path)
        {
            File.WriteAllText(path, Token.ToString());
        }

        public void Load(string path)
        {
            Token = JToken.Parse(File.ReadAllText(path));
        }

        public static Json ReadFromFile(string path)
        {
            Json json = new Json();
            json.Load(path);
            return json;
        }

        public static Json FromFile(string path)
        {
            return ReadFromFile(path);
        }

        public T To<T>()
        {
            return Token.ToObject<T>();
        }

        public IEnumerator<KeyValuePair<string, Json>> GetEnumerator()
        {
            foreach (JProperty p in ((JObject)Token).Properties())
                yield return new KeyValuePair<string, Json>(p.Name, new Json(p.Value));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A value node gives its value in the invariant culture, any other node its JSON text.
        /// </summary>
        public override string ToString()
        {
            JValue value = Token as JValue;
            if (value != null)
                return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            return Token.ToString();
        }
    }
}
