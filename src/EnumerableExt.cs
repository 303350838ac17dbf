/*
 * Gets a dictionary value, first inserting a new V() under the key when it is absent.
 */
using System.Collections.Generic;

public static class EnumerableExt
{
    public static V Ensure<K, V>(this IDictionary<K, V> dict, K key) where V : new()
    {
        V val;
        if (!dict.TryGetValue(key, out val))
        {
            val = new V();
            dict[key] = val;
        }

        return val;
    }
}
