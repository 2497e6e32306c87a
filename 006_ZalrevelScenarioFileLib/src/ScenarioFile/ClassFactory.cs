using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFile
{
	/// <summary>
	/// ClassFactory for ScenarioFileLib: makes the objects of the abstract elements (Event,
	/// EventCondition, Frames), picking the generated class from the element's explicit type
	/// (xsi:type). Documents are loaded through the generated classes themselves.
	/// </summary>
	public static class ClassFactory
	{
		/// <summary>
		/// Maps namespace URI, then schema type or element name, to the generated class used to
		/// load it. Built from the class attributes of this library.
		/// </summary>
		static Dictionary<string, Dictionary<string, Type>> _nsMap = null;

		static ClassFactory()
		{
			_nsMap = new Dictionary<string, Dictionary<string, Type>>();
			foreach (Type t in typeof(ClassFactory).Assembly.GetTypes())
			{
				XmlObjectInfoAttribute info = t.GetCustomAttribute<XmlObjectInfoAttribute>(false);
				if (info == null || t.IsAbstract)
					continue;
				Dictionary<string, Type> names;
				if (!_nsMap.TryGetValue(info.Namespace, out names))
					_nsMap.Add(info.Namespace, names = new Dictionary<string, Type>());
				names[info.ElementName] = t;
			}
		}

		/// <summary>
		/// Object for an abstract element: the class its xsi:type names, which must implement
		/// <typeparamref name="TInterface"/>; without a type, the base class of the element.
		/// The runtime reads the element into it afterwards.
		/// </summary>
		static XmlObjectBase CreateAbstract<TInterface, TDefault>(XmlElement xmlParent, SerializationContext context) where TDefault : XmlObjectBase, new()
		{
			if (ClassFactoryHelper.GetElementType(xmlParent) == "")
				return new TDefault();
			XmlObjectBase xmlObject = ClassFactoryHelper.CreateObject(_nsMap, ClassFactoryHelper.GetElementType(xmlParent), ClassFactoryHelper.GetElementTypeNamespaceUri(xmlParent), context);
			if (!(xmlObject is TInterface))
				throw new LtValidationException(string.Format("The type {0} of element {1} is not allowed there.", ClassFactoryHelper.GetElementType(xmlParent), xmlParent.LocalName));
			return xmlObject;
		}

		public static XmlObjectBase IEventTypeCreateObject(XmlElement xmlParent, SerializationContext context)
		{
			return CreateAbstract<Zalrevel.ScenarioFileLib.IEventType, Zalrevel.ScenarioFileLib.EventType>(xmlParent, context);
		}

		public static XmlObjectBase ISimpleConditionTypeCreateObject(XmlElement xmlParent, SerializationContext context)
		{
			return CreateAbstract<Zalrevel.ScenarioFileLib.ISimpleConditionType, Zalrevel.ScenarioFileLib.SimpleConditionType>(xmlParent, context);
		}

		public static XmlObjectBase IExecutionElementsTypeCreateObject(XmlElement xmlParent, SerializationContext context)
		{
			return CreateAbstract<Zalrevel.ScenarioFileLib.IExecutionElementsType, Zalrevel.ScenarioFileLib.ExecutionElementsType>(xmlParent, context);
		}
	}
}
