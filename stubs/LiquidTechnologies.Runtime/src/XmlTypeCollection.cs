// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the collection behind the
// repeated elements of the generated classes (class items, primitive items or enum items). The
// generated libraries derive their XmlObjectCollection / XmlSimpleTypeCollection /
// XmlEnumTypeCollection from it.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;
using LiquidTechnologies.Runtime.Internal;

namespace LiquidTechnologies.Runtime
{
    public class XmlTypeCollection<T> : Collection<T>, INotifyCollectionChanged, IXmlTypeCollection
    {
        enum ItemKind { Object, Simple, Enum }

        readonly ItemKind _kind;
        readonly Conversions.ConversionType _conversion;
        readonly WhitespaceUtils.WhitespaceRule _whitespace;
        readonly Type _enumerations;
        readonly string _fromString, _toString;

        /// <summary>Collection of generated-class items.</summary>
        protected XmlTypeCollection(string elementName, string namespaceUri, int minOccurs, int maxOccurs)
        {
            ElementName = elementName;
            MinOccurs = minOccurs;
            MaxOccurs = maxOccurs;
            _kind = ItemKind.Object;
        }

        /// <summary>Collection of primitive values.</summary>
        protected XmlTypeCollection(string elementName, string namespaceUri, Conversions.ConversionType conversion, int minOccurs, int maxOccurs,
            WhitespaceUtils.WhitespaceRule whitespace, PrimitiveRestrictions restrictions)
            : this(elementName, namespaceUri, minOccurs, maxOccurs)
        {
            _kind = ItemKind.Simple;
            _conversion = conversion;
            _whitespace = whitespace;
        }

        /// <summary>Collection of enum values, converted through the named methods of the Enumerations class.</summary>
        protected XmlTypeCollection(string elementName, string namespaceUri, int minOccurs, int maxOccurs,
            Type enumerations, string fromStringMethod, string toStringMethod)
            : this(elementName, namespaceUri, minOccurs, maxOccurs)
        {
            _kind = ItemKind.Enum;
            _enumerations = enumerations;
            _fromString = fromStringMethod;
            _toString = toStringMethod;
        }

        public string ElementName { get; private set; }
        public int MinOccurs { get; private set; }
        /// <summary>Upper bound, -1 for unbounded.</summary>
        public int MaxOccurs { get; private set; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var h = CollectionChanged;
            if (h != null) h(this, e);
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            base.InsertItem(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        protected override void RemoveItem(int index)
        {
            T old = this[index];
            base.RemoveItem(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, old, index));
        }

        protected override void SetItem(int index, T item)
        {
            if (item == null) throw new ArgumentNullException("item");
            T old = this[index];
            base.SetItem(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        // ---- IXmlTypeCollection: used by the reader and writer ----

        bool IXmlTypeCollection.HoldsObjects { get { return _kind == ItemKind.Object; } }
        Type IXmlTypeCollection.ItemType { get { return typeof(T); } }

        void IXmlTypeCollection.AddObject(XmlObjectBase item) { Add((T)(object)item); }

        void IXmlTypeCollection.AddText(string text)
        {
            if (_kind == ItemKind.Enum)
                Add((T)XmlBinder.InvokeConversion(_enumerations, _fromString, text));
            else
                Add((T)Conversions.FromString(text, typeof(T), _conversion, _whitespace));
        }

        string IXmlTypeCollection.ItemText(int index)
        {
            object v = this[index];
            if (_kind == ItemKind.Enum)
                return (string)XmlBinder.InvokeConversion(_enumerations, _toString, v);
            return Conversions.ToString(v, _conversion);
        }

        XmlObjectBase IXmlTypeCollection.ItemObject(int index) { return (XmlObjectBase)(object)this[index]; }
    }
}
