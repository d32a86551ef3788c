namespace BizUnit.UIAutomation.Core
{
    using System;
    using System.Linq;
    using System.Windows.Automation;
    using BizUnit.UIAutomation.Core.Parser;

    /// <summary>
    /// Walks the UI Automation tree from the root, node by node of the parsed path, taking the first
    /// element that matches each node. Each path gets its own parser, as storyboard chains resolve
    /// on several threads at once.
    /// </summary>
    public class AutomationElementResolver : IAutomationElementResolver
    {
        #region IAutomationElementResolver Members
        public AutomationElement Resolve(AutomationElement rootElement, string elementPath)
        {
            AutomationElement current = rootElement;
            foreach (IPathNode node in new PathParser().Parse(elementPath))
            {
                current = FindFirst(current, node);
                if (current == null)
                {
                    return null;
                }
            }

            return current;
        }
        #endregion

        #region private methods
        private static AutomationElement FindFirst(AutomationElement context, IPathNode node)
        {
            foreach (AutomationElement candidate in context.FindAll(ScopeOf(node.ScopeRule), Condition.TrueCondition))
            {
                AutomationElement element = candidate;
                if (MatchesName(element, node.NodeName)
                    && (!node.IsConditioned || node.Condition.Evaluate(new PropertyContext(name => ReadProperty(element, name)))))
                {
                    return element;
                }
            }

            return null;
        }

        /// <summary>
        /// RootContext: the root itself or one of its children; CurrentContext: a child of the
        /// current element; ChildContext: any element below it.
        /// </summary>
        private static TreeScope ScopeOf(ScopeRule scopeRule)
        {
            switch (scopeRule)
            {
                case ScopeRule.RootContext:
                    return TreeScope.Element | TreeScope.Children;
                case ScopeRule.ChildContext:
                    return TreeScope.Descendants;
                default:
                    return TreeScope.Children;
            }
        }

        /// <summary>
        /// A name matches the control type, as "Button" or as its localized text; "*" matches all.
        /// </summary>
        private static bool MatchesName(AutomationElement element, string nodeName)
        {
            if (nodeName == null || nodeName == "*")
            {
                return true;
            }

            string controlType = element.Current.ControlType.ProgrammaticName;
            return string.Equals(controlType.Substring(controlType.LastIndexOf('.') + 1), nodeName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(element.Current.LocalizedControlType, nodeName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The automation property named like "Name" or "AutomationId", or null when the element has
        /// none by that name.
        /// </summary>
        private static IComparable ReadProperty(AutomationElement element, string propertyName)
        {
            AutomationProperty property = element.GetSupportedProperties()
                .FirstOrDefault(p => p.ProgrammaticName.EndsWith("." + propertyName + "Property", StringComparison.Ordinal));
            if (property == null)
            {
                return null;
            }

            object value = element.GetCurrentPropertyValue(property);
            AutomationIdentifier identifier = value as AutomationIdentifier;
            return identifier != null ? identifier.ProgrammaticName : value as IComparable;
        }
        #endregion private methods
    }
}
