/*
 * Maps each ScError and ScData type to one shared formatter instance, built once in the static
 * constructor; a lookup for any unmapped type returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
namespace dalbelix.communication.scclient
{
	public static class ScDataGetFormatterHelper
	{
		static readonly Dictionary<Type, object> formatterMap;

		public static object GetFormatter(Type t)
		{
			object formatter;
			if (formatterMap.TryGetValue(t, out formatter))
			{
				return formatter;
			}
			else
			{
				return null;
			}
		}

		static ScDataGetFormatterHelper()
		{
			// Six entries; a formatter must be registered here for the resolver to find it.
			formatterMap = new Dictionary<Type, object>()
			{
				{typeof(ScError), new ScErrorFormatter()},
				{typeof(ScData), new ScDataFormatter()},
				{typeof(ScDataIntArray), new ScDataIntArrayFormatter()},
				{typeof(ScDataDoubleArray), new ScDataDoubleArrayFormatter()},
				{typeof(ScDataStringArray), new ScDataStringArrayFormatter()},
				{typeof(ScDataByteArray), new ScDataByteArrayFormatter()},
			};
		}
	}
}
