/*
 * Lets XmlSerializer read and write the dictionary as item elements whose key and value attributes
 * are converted with the invariant culture. Reading assigns each item through the indexer, so a
 * repeated key keeps its last value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace game {
	/// <summary>
	/// A Dictionary that XmlSerializer reads and writes, one item element with key and value a pair.
	/// </summary>
	public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable {
		public XmlSchema GetSchema() {
			return null;
		}

		public void ReadXml(XmlReader reader) {
			// Read before ReadStartElement consumes the element, because an empty element has no
			// end tag left to read.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (isEmpty)
				return;

			while (reader.MoveToContent() == XmlNodeType.Element) {
				this[Parse<TKey>(reader.GetAttribute("key"))] = Parse<TValue>(reader.GetAttribute("value"));
				reader.Skip();
			}

			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer) {
			foreach (KeyValuePair<TKey, TValue> item in this) {
				writer.WriteStartElement("item");
				writer.WriteAttributeString("key", Convert.ToString(item.Key, CultureInfo.InvariantCulture));
				writer.WriteAttributeString("value", Convert.ToString(item.Value, CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}
		}

		private static T Parse<T>(string text) {
			// Works for IConvertible types; with the invariant culture, "1.5" becomes the float
			// 1.5 whatever the machine's culture is.
			return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
		}
	}
}
