/*
 * Exposes the ScData formatters to MessagePack as a singleton resolver, caching each type's
 * formatter in a generic static class.
 */
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.communication.scclient
{
	public class ScDataResolver : IFormatterResolver
	{
		public static IFormatterResolver Instance = new ScDataResolver();
    
		private ScDataResolver()
		{

		}

		public IMessagePackFormatter<T> GetFormatter<T>()
		{
			return FormatterCache<T>.formatter;
		}

		public static class FormatterCache<T>
		{
			public static readonly IMessagePackFormatter<T> formatter;

			/// <summary>
			/// Runs once per T, on first use, so the lookup and cast happen only once; unmapped
			/// types cache null.
			/// </summary>
			static FormatterCache()
			{
				formatter = (IMessagePackFormatter<T>)ScDataGetFormatterHelper.GetFormatter(typeof(T));
			}
		}
	}
}
