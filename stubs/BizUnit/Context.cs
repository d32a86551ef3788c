// Stand-in for BizUnit's Context: values shared by the steps of one test case and their settings.
namespace BizUnit
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;

    public class Context
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void Add(string key, object value)
        {
            this.values[key] = value;
        }

        public string GetValue(string key)
        {
            object value;
            return this.values.TryGetValue(key, out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
        }

        public string ReadConfigAsString(XmlNode config, string xpath)
        {
            XmlNode node = config.SelectSingleNode(xpath);
            if (node == null)
                throw new ApplicationException(string.Format("The setting {0} is missing", xpath));
            return node.InnerText;
        }

        public bool ReadConfigAsBool(XmlNode config, string xpath)
        {
            return bool.Parse(this.ReadConfigAsString(config, xpath));
        }

        public int ReadConfigAsInt32(XmlNode config, string xpath)
        {
            return int.Parse(this.ReadConfigAsString(config, xpath), CultureInfo.InvariantCulture);
        }
    }
}
