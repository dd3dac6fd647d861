using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// A dictionary the answer contracts carry (the modular unit's adder costs by price).
    /// </summary>
    [CollectionDataContract]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
