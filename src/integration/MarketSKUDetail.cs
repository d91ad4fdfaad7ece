#pragma warning disable 1591, 0612, 3021

using pb = global::SilentOrbit.ProtocolBuffers;
namespace dalbelix.integration {

  /// <summary>
  /// A store's answer for one SKU that GetMarketSKUsDetail asked about: the market as field 1
  /// (varint), the store SKU as field 2 and its price text as field 3 (strings). Each field is
  /// written only when set.
  /// </summary>
  [global::System.Serializable]
  public class MarketSKUDetail {
    public bool _hasMarket;
    private PurchaseMarket _Market;
    public bool _hasMarketSKU;
    private string _MarketSKU;
    public bool _hasMarketPrice;
    private string _MarketPrice;

    public PurchaseMarket Market {
      get { return _Market; }
      set {
        _Market = value;
        _hasMarket = true;
      }
    }
    public bool hasMarket()
    {
        return _hasMarket;
    }
    public string MarketSKU {
      get { return _MarketSKU; }
      set {
        _MarketSKU = value;
        _hasMarketSKU = true;
      }
    }
    public bool hasMarketSKU()
    {
        return _hasMarketSKU;
    }
    public string MarketPrice {
      get { return _MarketPrice; }
      set {
        _MarketPrice = value;
        _hasMarketPrice = true;
      }
    }
    public bool hasMarketPrice()
    {
        return _hasMarketPrice;
    }

    public static MarketSKUDetail DeserializeLengthDelimited(global::System.IO.Stream stream)
    {
        var instance = new MarketSKUDetail();
        DeserializeLengthDelimited(stream, instance);
        return instance;
    }

    /// <summary>
    /// Reads a varint length and then exactly that many bytes into instance; fields absent from
    /// the input keep their values.
    /// </summary>
    public static MarketSKUDetail DeserializeLengthDelimited(global::System.IO.Stream stream, MarketSKUDetail instance)
    {
        long limit = pb.ProtocolParser.ReadUInt32(stream);
        limit += stream.Position;
        while (true)
        {
          if (stream.Position >= limit)
          {
            if (stream.Position == limit)
            {
              break;
            }
            throw new global::System.InvalidOperationException("Read past max limit");
          }
          int keyByte = stream.ReadByte();
          if (keyByte == -1)
          {
            throw new global::System.IO.EndOfStreamException();
          }
          switch (keyByte)
          {
            case 8:
              instance.Market = (PurchaseMarket)(int)pb.ProtocolParser.ReadUInt64(stream);
              break;
            case 18:
              instance.MarketSKU = pb.ProtocolParser.ReadString(stream);
              break;
            case 26:
              instance.MarketPrice = pb.ProtocolParser.ReadString(stream);
              break;
            default:
            {
              var key = pb.ProtocolParser.ReadKey((byte)keyByte, stream);
              if (key.Field == 0) {
                throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
              }
              pb.ProtocolParser.SkipKey(stream, key);
              break;
            }
          }
        }
      return instance;
    }

    /// <summary>
    /// A string flagged as set must not be null: Encoding.UTF8.GetBytes throws on null.
    /// </summary>
    public static void Serialize(global::System.IO.Stream stream, MarketSKUDetail instance)
    {
      if (instance.hasMarket())
      {
        stream.WriteByte(8);
        pb.ProtocolParser.WriteUInt64(stream, (ulong)instance.Market);
      }
      if (instance.hasMarketSKU())
      {
        stream.WriteByte(18);
        pb.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MarketSKU));
      }
      if (instance.hasMarketPrice())
      {
        stream.WriteByte(26);
        pb.ProtocolParser.WriteBytes(stream, global::System.Text.Encoding.UTF8.GetBytes(instance.MarketPrice));
      }
    }
  }
}
