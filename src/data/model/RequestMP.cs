using MessagePack;

namespace dalbelix.data.model
{
    /// <summary>
    /// get_rating request: the rating type, the pages wanted (null for the page around the
    /// player) and how many records the client shows per page.
    /// </summary>
    [MessagePackFormatter(typeof(RatingRequestFormatter))]
    public class RatingRequest
    {
        public int[] PageIds { get; set; }
        public int ClientPageSize { get; set; }
        public int TypeId { get; set; }
    }

    /// <summary>
    /// getter request: a named server-side query and its int arguments. The answer comes back as
    /// DynamicData.
    /// </summary>
    [MessagePackFormatter(typeof(DalbelixDatabaseGetterFormatter))]
    public class DalbelixDatabaseGetter
    {
        public string GetterName { get; set; }
        public int[] Params { get; set; }
    }

    /// <summary>
    /// get_messages request in MessagePack form: the same query type (0 message ids, 1 report
    /// ids, 2 a chain of last message, opponent and own user) and ids the ScDataIntArray form
    /// carries.
    /// </summary>
    [MessagePackFormatter(typeof(UserMessagesRequestFormatter))]
    public class UserMessagesRequest
    {
        public int Type { get; set; }
        public int[] Ids { get; set; }
    }

    /// <summary>
    /// wrapper request in MessagePack form: the wrapper id and its string parameters, as the
    /// ScDataStringArray form carries them.
    /// </summary>
    [MessagePackFormatter(typeof(Feudals2WrapperRequestFormatter))]
    public class Feudals2WrapperRequest
    {
        public int WrapperId { get; set; }
        public string[] Params { get; set; }
    }
}
