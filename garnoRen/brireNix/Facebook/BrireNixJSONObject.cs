using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace garnoRen.brireNix.Facebook
{
    /// <summary>
    /// A parsed JSON value. Parsing is done by the framework's JavaScriptSerializer.
    /// </summary>
    public class BrireNixJSONObject
    {
        private readonly object value;

        private BrireNixJSONObject(object value)
        {
            this.value = value;
        }

        public static BrireNixJSONObject CreateFromString(string json)
        {
            return new BrireNixJSONObject(new JavaScriptSerializer().DeserializeObject(json));
        }

        /// <summary>
        /// The members of a JSON object; a name the object lacks gives null.
        /// </summary>
        public Members Dictionary
        {
            get { return new Members(value as IDictionary<string, object>); }
        }

        /// <summary>
        /// The value as text.
        /// </summary>
        public string String
        {
            get { return Convert.ToString(value, CultureInfo.InvariantCulture); }
        }

        public class Members
        {
            private readonly IDictionary<string, object> members;

            internal Members(IDictionary<string, object> members)
            {
                this.members = members;
            }

            public BrireNixJSONObject this[string name]
            {
                get
                {
                    object member;
                    if (members == null || !members.TryGetValue(name, out member))
                        return null;
                    return new BrireNixJSONObject(member);
                }
            }
        }
    }
}
