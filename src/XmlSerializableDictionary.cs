using System;
using System.Collections.Generic;

namespace game
{
    [Serializable]
    public class XmlSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
