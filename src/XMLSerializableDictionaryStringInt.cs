/*
 * Fixes the generic XML dictionary to string keys and int values.
 */
using System;

namespace game {
	[Serializable]
	public class XmlSerializableDictionaryStringInt : XmlSerializableDictionary<string, int> {
	}
}
