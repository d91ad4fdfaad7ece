/*
 * Maps each map model type to one shared formatter instance, built once in the static constructor.
 * Lookups return that instance, or null for an unregistered type.
 */
using System;
using System.Collections.Generic;

namespace dalbelix.data.model
{
public static class MapGetFormatterHelper
{
    private static readonly Dictionary<Type, object> formatterMap;
    public static object GetFormatter(Type t)
    {
        if (formatterMap.TryGetValue(t, out var obj))
            return obj;
        // A type not in the table yields null, not an exception.
        return null;
    }
    /// <summary>
    /// Dictionary.Add throws on a repeated type, so each type can be registered only once.
    /// </summary>
    static MapGetFormatterHelper()
    {
        Dictionary<Type, object> dictionary = new Dictionary<Type, object>();
        dictionary.Add(typeof(MapRequestMP), new MapRequestMPFormatter());
        dictionary.Add(typeof(MapResponseMP), new MapResponseMPFormatter());
        dictionary.Add(typeof(MapCollections), new MapCollectionsFormatter());
        dictionary.Add(typeof(MapStatMP), new MapStatMPFormatter());
        dictionary.Add(typeof(MapVersionsMP), new MapVersionsMPFormatter());
        dictionary.Add(typeof(MapCellMP), new MapCellMPFormatter());
        dictionary.Add(typeof(MapSectorMP), new MapSectorMPFormatter());
        dictionary.Add(typeof(NpcCity), new NpcCityFormatter());
        dictionary.Add(typeof(MapChange), new MapChangeFormatter());
        formatterMap = dictionary;
    }
}
}
