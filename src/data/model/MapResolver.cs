/*
 * Supplies the map model formatters through one shared resolver; each type's formatter is looked
 * up once in the helper table and cached per type, null if unregistered.
 */
using MessagePack;
using MessagePack.Formatters;

namespace dalbelix.data.model
{
public class MapResolver : IFormatterResolver
{
    public static IFormatterResolver Instance = new MapResolver();

    public IMessagePackFormatter<T> GetFormatter<T>() => FormatterCache<T>.formatter;

    private MapResolver() { }

    public static class FormatterCache<T>
    {
        public static readonly IMessagePackFormatter<T> formatter;
        static FormatterCache()
        {
            formatter = (IMessagePackFormatter<T>)MapGetFormatterHelper.GetFormatter(typeof(T));
        }
    }
}
}
