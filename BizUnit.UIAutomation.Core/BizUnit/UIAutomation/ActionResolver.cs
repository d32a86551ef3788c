/*
 * Turns an action name and a map of string properties into a ready IAction. A name without a dot
 * is looked up among the built-in actions in the assembly that holds IAction. A dotted name goes
 * to Type.GetType, so a type from another assembly needs an assembly-qualified name. Each property
 * entry is then set on the new instance by reflection.
 */
namespace BizUnit.UIAutomation
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;


    using BizUnit.UIAutomation.Core;

    #region IActionResolver interface
    interface IActionResolver
    {
        IAction ResolveAction(string actionName, IDictionary<string, string> properties);
    }
    #endregion

    class ActionResolver : IActionResolver
    {
        #region IActionResolver Members

        public IAction ResolveAction(string actionName, IDictionary<string, string> properties)
        {
            Type type;
            // For example, "ToggleAction" resolves to
            // BizUnit.UIAutomation.Core.Actions.ToggleAction.
            if (!actionName.Contains("."))
                type = typeof(IAction).Assembly.GetType("BizUnit.UIAutomation.Core.Actions." + actionName);
            else
                type = Type.GetType(actionName);

            // The type needs a public parameterless constructor; the built-in actions declare no
            // constructors, so each has one.
            IAction action = (IAction)Activator.CreateInstance(type);

            //Initialize the action properites
            foreach (var item in properties)
            {
                // The lookup is case-sensitive, so keys must match the property names exactly,
                // such as Row and Column for GotoGridCellAction.
                PropertyInfo pInfo = type.GetProperty(item.Key);
                // Enum properties such as ScrollAmount are parsed from their names; other types
                // are converted with Convert.ChangeType. An unknown key leaves pInfo null.
                object value = pInfo.PropertyType.IsEnum ? Enum.Parse(pInfo.PropertyType, item.Value) : Convert.ChangeType(item.Value, pInfo.PropertyType);
                pInfo.SetValue(action, value, null);
            }

            return action;
        }

        #endregion
    }
}
