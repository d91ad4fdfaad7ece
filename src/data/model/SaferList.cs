using System.Collections.Generic;

namespace dalbelix.data.model
{
    /// <summary>
    /// The record lists of GameState. The code holds them as List&lt;T&gt;, whose members are not
    /// virtual, so they behave as List&lt;T&gt;.
    /// </summary>
    public class SaferList<T> : List<T>
    {
    }

    /// <summary>
    /// The keyed record tables of GameState, held as Dictionary&lt;TKey, TValue&gt; like SaferList.
    /// </summary>
    public class SaferDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
