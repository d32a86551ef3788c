// Stand-in for the old NServiceBus API: XML serialization of messages by the properties of their
// message type. A message type that is an interface is received as a generated class implementing it.
namespace NServiceBus.Unicast
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Xml.Linq;

    internal class XmlMessageSerializer
    {
        private readonly Type[] messageTypes;
        private readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();

        /// <summary>
        /// Only messages of these types can be read back.
        /// </summary>
        public XmlMessageSerializer(Type[] messageTypes)
        {
            this.messageTypes = messageTypes;
        }

        public byte[] Serialize(Type messageType, IEnumerable<object> messages)
        {
            XElement root = new XElement("Messages", messages.Select(m => new XElement(messageType.FullName,
                from property in PropertiesOf(messageType)
                let value = property.GetValue(m)
                where value != null
                select new XElement(property.Name, Write(value)))));
            MemoryStream stream = new MemoryStream();
            root.Save(stream);
            return stream.ToArray();
        }

        public IEnumerable<object> Deserialize(byte[] body)
        {
            foreach (XElement element in XElement.Load(new MemoryStream(body)).Elements())
            {
                Type messageType = this.messageTypes.FirstOrDefault(t => t.FullName == element.Name.LocalName);
                if (messageType == null)
                    throw new InvalidOperationException("The message type " + element.Name.LocalName + " is not in the scanned assemblies");
                object message = Activator.CreateInstance(messageType.IsInterface ? this.Implement(messageType) : messageType);
                foreach (XElement value in element.Elements())
                {
                    PropertyInfo property = message.GetType().GetProperty(value.Name.LocalName);
                    property.SetValue(message, Read(value, property.PropertyType));
                }
                yield return message;
            }
        }

        private static IEnumerable<PropertyInfo> PropertiesOf(Type type)
        {
            return type.GetProperties().Concat(type.GetInterfaces().SelectMany(i => i.GetProperties()));
        }

        private static object Write(object value)
        {
            if (value is byte[])
                return Convert.ToBase64String((byte[])value);
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
                return dictionary.Keys.Cast<object>().Select(k => new XElement("Entry", new XAttribute("Key", k), new XAttribute("Type", dictionary[k].GetType().FullName), Convert.ToString(dictionary[k], CultureInfo.InvariantCulture)));
            // A value that is neither a byte array nor a dictionary is written as its
            // invariant-culture string. Nested objects and lists therefore keep no structure in
            // this stub, unlike the NServiceBus serializer, which writes them element by element.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object Read(XElement element, Type type)
        {
            if (type == typeof(byte[]))
                return Convert.FromBase64String(element.Value);
            if (typeof(IDictionary).IsAssignableFrom(type))
            {
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (XElement entry in element.Elements("Entry"))
                    dictionary.Add((string)entry.Attribute("Key"), Convert.ChangeType(entry.Value, Type.GetType((string)entry.Attribute("Type")), CultureInfo.InvariantCulture));
                return dictionary;
            }
            return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A class with a field-backed get and set for every property of the interface.
        /// </summary>
        private Type Implement(Type contract)
        {
            lock (this.implementations)
            {
                Type implementation;
                if (this.implementations.TryGetValue(contract, out implementation))
                    return implementation;
                ModuleBuilder module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(contract.FullName + ".Implementation"), AssemblyBuilderAccess.Run).DefineDynamicModule("Messages");
                TypeBuilder builder = module.DefineType(contract.FullName + "_Message", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { contract });
                const MethodAttributes accessor = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName;
                foreach (PropertyInfo property in PropertiesOf(contract))
                {
                    FieldBuilder field = builder.DefineField("_" + property.Name, property.PropertyType, FieldAttributes.Private);
                    PropertyBuilder implemented = builder.DefineProperty(property.Name, PropertyAttributes.None, property.PropertyType, null);
                    MethodBuilder getter = builder.DefineMethod("get_" + property.Name, accessor, property.PropertyType, Type.EmptyTypes);
                    ILGenerator il = getter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, field);
                    il.Emit(OpCodes.Ret);
                    MethodBuilder setter = builder.DefineMethod("set_" + property.Name, accessor, null, new[] { property.PropertyType });
                    il = setter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldarg_1);
                    il.Emit(OpCodes.Stfld, field);
                    il.Emit(OpCodes.Ret);
                    implemented.SetGetMethod(getter);
                    implemented.SetSetMethod(setter);
                    builder.DefineMethodOverride(getter, property.GetGetMethod());
                    builder.DefineMethodOverride(setter, property.GetSetMethod());
                }
                implementation = builder.CreateType();
                this.implementations.Add(contract, implementation);
                return implementation;
            }
        }
    }
}
