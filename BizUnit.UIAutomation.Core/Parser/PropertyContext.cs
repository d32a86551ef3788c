/*
 * Gives conditions the properties of one element and fills a cache on demand. Properties added up
 * front or found earlier come from the dictionary. Any other name is asked of the callback once,
 * and the answer, found or not, is cached.
 */
namespace BizUnit.UIAutomation.Core.Parser
{
    using System.Collections.Generic;
    internal class PropertyContext : IPropertyContext
    {
        private GetPropertyValueCallBack getPropertyValue;
        /// <summary>
        /// Uses the default string comparer, so property names are case-sensitive.
        /// </summary>
        private readonly IDictionary<string, IProperty> properties = new Dictionary<string, IProperty>();

        public PropertyContext(GetPropertyValueCallBack callbacks)
        {
            getPropertyValue = callbacks;
        }

        public void AddProperty(IProperty property)
        {
            // Dictionary.Add throws ArgumentException when the name is already present, including
            // a name cached by an earlier lookup.
            properties.Add(property.Name, property);
        }

        public IProperty GetProperty(string propertyName)
        {
            IProperty property;
            if (!properties.TryGetValue(propertyName, out property))
            {
                var value = getPropertyValue(propertyName);
                if (value == null)
                {
                    // A null result is cached as EmptyProperty, so a missing attribute is not
                    // asked for again. The lookup returns null, as later ones do.
                    properties.Add(propertyName, Property.EmptyProperty);
                }
                else
                {
                    properties.Add(propertyName, property = new Property(propertyName, value, false));
                }
            }
            else
            {
                // A reference check against the shared marker, so a cached miss reads as null, the
                // same as on the first lookup.
                if (property == Property.EmptyProperty)
                {
                    property = null;
                }
            }
            return property;
        }
    }
}
