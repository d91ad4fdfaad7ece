/*
 * Reads and writes one message in the protocol buffers wire format, holding up to nine optional
 * fields: three nested messages with one-byte keys (fields 1 to 3), five nested messages and one
 * bool under fields 20 to 25, which need two-byte keys. Each field pairs a private value with a
 * public has-flag, and the property setter raises that flag. Serialize writes only the flagged
 * fields, and the getX accessors throw when the flag is down. The Builder edits the wrapped
 * instance in place rather than a copy. The Deserialize overloads decode from a stream, a byte
 * array or a bounded length, and either create a new instance or merge into one the caller passes
 * in.
 */
using System;
using SilentOrbit.ProtocolBuffers;
using System.IO;

namespace dalbelix.integration
{
	/// <summary>
	/// A message whose fields each carry a separate presence flag, so an unset field is told apart
	/// from one set to null or false; the flags, not the values, decide what is written and what
	/// the getX accessors allow.
	/// </summary>
	[global::System.Serializable]
	public class BackendMessage
	{
		/// <summary>
		/// A new instance has every value at its default and every has-flag false, so serializing
		/// it yields zero bytes.
		/// </summary>
		public BackendMessage() {}
		/// <summary>
		/// Decodes a whole byte array by way of Deserialize(byte[]); every byte up to the end of
		/// the array is read as part of this one message.
		/// </summary>
		public static BackendMessage fromByteArray(byte[] bytes)
		{
			return BackendMessage.Deserialize(bytes);
		}
		
		/// <summary>
		/// Starts a Builder over a fresh, empty instance; build hands back that same instance.
		/// </summary>
		public static Builder newBuilder()
		{
			return new Builder(new BackendMessage());
		}
		/// <summary>
		/// The returned Builder wraps this very object, not a copy, so any setX or clearX made
		/// through it changes this instance at once.
		/// </summary>
		public Builder toBuilder()
		{
			return new Builder(this);
		}
		/// <summary>
		/// Fluent wrapper whose setters and clearers write straight into the wrapped message and
		/// return the builder so calls can be chained.
		/// </summary>
		public class Builder
		{
			/// <summary>
			/// The message being edited; it is shared with whoever already holds a reference to it.
			/// </summary>
			BackendMessage pSuper;
			public Builder(BackendMessage _pSuper)
			{
				this.pSuper = _pSuper;
			}
			
			/// <summary>
			/// Returns the wrapped instance itself, so calls made on the builder after build still
			/// change the object that build returned.
			/// </summary>
			public BackendMessage build()
			{
				return pSuper;
			}
			
			/// <summary>
			/// Serializes the wrapped instance in its current state; same result as calling
			/// toByteArray on the message.
			/// </summary>
			public byte[] toByteArray()
			{
				return BackendMessage.SerializeToBytes(pSuper);
			}
			/// <summary>
			/// Assigns through the Header property, so the has-flag is raised even when the
			/// argument is null.
			/// </summary>
			public Builder setHeader(MessageHeader _Header)
			{
				this.pSuper.Header = _Header;
				return this;
			}
			public bool hasHeader()
			{
				return pSuper._hasHeader;
			}
			/// <summary>
			/// Lowers only the flag and leaves the stored value in place: the Header property still
			/// returns the old object, but getHeader throws and Serialize omits the field.
			/// </summary>
			public Builder clearHeader()
			{
				pSuper._hasHeader = false;
				return this;
			}
			public Builder setSendFacebook(FacebookSendData _SendFacebook)
			{
				this.pSuper.SendFacebook = _SendFacebook;
				return this;
			}
			public bool hasSendFacebook()
			{
				return pSuper._hasSendFacebook;
			}
			public Builder clearSendFacebook()
			{
				pSuper._hasSendFacebook = false;
				return this;
			}
			public Builder setSendTwitter(TwitterSendData _SendTwitter)
			{
				this.pSuper.SendTwitter = _SendTwitter;
				return this;
			}
			public bool hasSendTwitter()
			{
				return pSuper._hasSendTwitter;
			}
			public Builder clearSendTwitter()
			{
				pSuper._hasSendTwitter = false;
				return this;
			}
			public Builder setReportSelectServer(ReportSelectServer _ReportSelectServer)
			{
				this.pSuper.ReportSelectServer = _ReportSelectServer;
				return this;
			}
			public bool hasReportSelectServer()
			{
				return pSuper._hasReportSelectServer;
			}
			public Builder clearReportSelectServer()
			{
				pSuper._hasReportSelectServer = false;
				return this;
			}
			/// <summary>
			/// Because presence is tracked apart from the value, setting false still marks the
			/// field present, and Serialize then writes it as false.
			/// </summary>
			public Builder setReportTutorialFinish(bool _ReportTutorialFinish)
			{
				this.pSuper.ReportTutorialFinish = _ReportTutorialFinish;
				return this;
			}
			public bool hasReportTutorialFinish()
			{
				return pSuper._hasReportTutorialFinish;
			}
			public Builder clearReportTutorialFinish()
			{
				pSuper._hasReportTutorialFinish = false;
				return this;
			}
			public Builder setReportNewMainBuildingLevel(ReportNewMainBuildingLevel _ReportNewMainBuildingLevel)
			{
				this.pSuper.ReportNewMainBuildingLevel = _ReportNewMainBuildingLevel;
				return this;
			}
			public bool hasReportNewMainBuildingLevel()
			{
				return pSuper._hasReportNewMainBuildingLevel;
			}
			public Builder clearReportNewMainBuildingLevel()
			{
				pSuper._hasReportNewMainBuildingLevel = false;
				return this;
			}
			public Builder setReportPurchase(ReportPurchase _ReportPurchase)
			{
				this.pSuper.ReportPurchase = _ReportPurchase;
				return this;
			}
			public bool hasReportPurchase()
			{
				return pSuper._hasReportPurchase;
			}
			public Builder clearReportPurchase()
			{
				pSuper._hasReportPurchase = false;
				return this;
			}
			public Builder setMakePayment(PricelistPositionForRealPurchase _MakePayment)
			{
				this.pSuper.MakePayment = _MakePayment;
				return this;
			}
			public bool hasMakePayment()
			{
				return pSuper._hasMakePayment;
			}
			public Builder clearMakePayment()
			{
				pSuper._hasMakePayment = false;
				return this;
			}
			public Builder setGetMarketSKUsDetail(GetMarketSKUsDetail _GetMarketSKUsDetail)
			{
				this.pSuper.GetMarketSKUsDetail = _GetMarketSKUsDetail;
				return this;
			}
			public bool hasGetMarketSKUsDetail()
			{
				return pSuper._hasGetMarketSKUsDetail;
			}
			public Builder clearGetMarketSKUsDetail()
			{
				pSuper._hasGetMarketSKUsDetail = false;
				return this;
			}
		}
		
		/// <summary>
		/// Same bytes as SerializeToBytes(this), the unprefixed encoding of all flagged fields.
		/// </summary>
		public byte[] toByteArray()
		{
			return BackendMessage.SerializeToBytes(this);
		}
		
		
		/// <summary>
		/// Public so the Builder clear methods can lower it without touching the stored value; the
		/// property setter is the only member here that raises it.
		/// </summary>
		public bool _hasHeader;
		private MessageHeader _Header;
		/// <summary>
		/// The getter returns the stored value whatever the flag says; only the setter changes the
		/// flag, setting it to true.
		/// </summary>
		public MessageHeader Header
		{
			get { return _Header; }
			set { _Header = value; _hasHeader = true; }
		}
		public bool hasHeader()
		{
			return _hasHeader;
		}
		/// <summary>
		/// Guarded accessor: throws a plain Exception when the field was never set or was cleared,
		/// instead of returning null.
		/// </summary>
		public MessageHeader getHeader()
		{
			if(!_hasHeader)
				throw new global::System.Exception();
			return _Header;
		}
		public bool _hasSendFacebook;
		private FacebookSendData _SendFacebook;
		public FacebookSendData SendFacebook
		{
			get { return _SendFacebook; }
			set { _SendFacebook = value; _hasSendFacebook = true; }
		}
		public bool hasSendFacebook()
		{
			return _hasSendFacebook;
		}
		public FacebookSendData getSendFacebook()
		{
			if(!_hasSendFacebook)
				throw new global::System.Exception();
			return _SendFacebook;
		}
		public bool _hasSendTwitter;
		private TwitterSendData _SendTwitter;
		public TwitterSendData SendTwitter
		{
			get { return _SendTwitter; }
			set { _SendTwitter = value; _hasSendTwitter = true; }
		}
		public bool hasSendTwitter()
		{
			return _hasSendTwitter;
		}
		public TwitterSendData getSendTwitter()
		{
			if(!_hasSendTwitter)
				throw new global::System.Exception();
			return _SendTwitter;
		}
		public bool _hasReportSelectServer;
		private ReportSelectServer _ReportSelectServer;
		public ReportSelectServer ReportSelectServer
		{
			get { return _ReportSelectServer; }
			set { _ReportSelectServer = value; _hasReportSelectServer = true; }
		}
		public bool hasReportSelectServer()
		{
			return _hasReportSelectServer;
		}
		public ReportSelectServer getReportSelectServer()
		{
			if(!_hasReportSelectServer)
				throw new global::System.Exception();
			return _ReportSelectServer;
		}
		public bool _hasReportTutorialFinish;
		private bool _ReportTutorialFinish;
		/// <summary>
		/// Being a bool, the value reads false when unset, so hasReportTutorialFinish is the only
		/// way to tell an absent field from an explicit false.
		/// </summary>
		public bool ReportTutorialFinish
		{
			get { return _ReportTutorialFinish; }
			set { _ReportTutorialFinish = value; _hasReportTutorialFinish = true; }
		}
		public bool hasReportTutorialFinish()
		{
			return _hasReportTutorialFinish;
		}
		public bool getReportTutorialFinish()
		{
			if(!_hasReportTutorialFinish)
				throw new global::System.Exception();
			return _ReportTutorialFinish;
		}
		public bool _hasReportNewMainBuildingLevel;
		private ReportNewMainBuildingLevel _ReportNewMainBuildingLevel;
		public ReportNewMainBuildingLevel ReportNewMainBuildingLevel
		{
			get { return _ReportNewMainBuildingLevel; }
			set { _ReportNewMainBuildingLevel = value; _hasReportNewMainBuildingLevel = true; }
		}
		public bool hasReportNewMainBuildingLevel()
		{
			return _hasReportNewMainBuildingLevel;
		}
		public ReportNewMainBuildingLevel getReportNewMainBuildingLevel()
		{
			if(!_hasReportNewMainBuildingLevel)
				throw new global::System.Exception();
			return _ReportNewMainBuildingLevel;
		}
		public bool _hasReportPurchase;
		private ReportPurchase _ReportPurchase;
		public ReportPurchase ReportPurchase
		{
			get { return _ReportPurchase; }
			set { _ReportPurchase = value; _hasReportPurchase = true; }
		}
		public bool hasReportPurchase()
		{
			return _hasReportPurchase;
		}
		public ReportPurchase getReportPurchase()
		{
			if(!_hasReportPurchase)
				throw new global::System.Exception();
			return _ReportPurchase;
		}
		public bool _hasMakePayment;
		private PricelistPositionForRealPurchase _MakePayment;
		public PricelistPositionForRealPurchase MakePayment
		{
			get { return _MakePayment; }
			set { _MakePayment = value; _hasMakePayment = true; }
		}
		public bool hasMakePayment()
		{
			return _hasMakePayment;
		}
		public PricelistPositionForRealPurchase getMakePayment()
		{
			if(!_hasMakePayment)
				throw new global::System.Exception();
			return _MakePayment;
		}
		public bool _hasGetMarketSKUsDetail;
		private GetMarketSKUsDetail _GetMarketSKUsDetail;
		public GetMarketSKUsDetail GetMarketSKUsDetail
		{
			get { return _GetMarketSKUsDetail; }
			set { _GetMarketSKUsDetail = value; _hasGetMarketSKUsDetail = true; }
		}
		public bool hasGetMarketSKUsDetail()
		{
			return _hasGetMarketSKUsDetail;
		}
		public GetMarketSKUsDetail getGetMarketSKUsDetail()
		{
			if(!_hasGetMarketSKUsDetail)
				throw new global::System.Exception();
			return _GetMarketSKUsDetail;
		}
		/// <summary>
		/// Reads fields until the stream has no more bytes, so the whole remaining stream is taken
		/// as this one message.
		/// </summary>
		public static BackendMessage Deserialize(Stream stream)
		{
			BackendMessage instance = new BackendMessage();
			Deserialize(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Expects a varint length prefix first and reads exactly that many bytes; the counterpart
		/// of SerializeLengthDelimited.
		/// </summary>
		public static BackendMessage DeserializeLengthDelimited(Stream stream)
		{
			BackendMessage instance = new BackendMessage();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Reads a message of known byte size from the current position; the stream must report
		/// Position.
		/// </summary>
		public static BackendMessage DeserializeLength(Stream stream, int length)
		{
			BackendMessage instance = new BackendMessage();
			DeserializeLength(stream, length, instance);
			return instance;
		}
		
		/// <summary>
		/// Wraps the array in a MemoryStream and reads to its end; an empty array yields an empty
		/// instance.
		/// </summary>
		public static BackendMessage Deserialize(byte[] buffer)
		{
			BackendMessage instance = new BackendMessage();
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Merges the bytes into an existing instance: fields found in the buffer are overwritten
		/// or merged, fields not in it keep their prior values.
		/// </summary>
		public static BackendMessage Deserialize(byte[] buffer, BackendMessage instance)
		{
			using (var ms = new MemoryStream(buffer))
				Deserialize(ms, instance);
			return instance;
		}
		
		/// <summary>
		/// Main decode loop, shared with the other unbounded overloads: each pass reads one key and
		/// the value after it, and ends only when a key would start past the end of the stream.
		/// </summary>
		public static BackendMessage Deserialize(Stream stream, BackendMessage instance)
		{
			while (true)
			{
				// ReadByte returns -1 at end of stream; at a key position that is a normal end of
				// the message, not an error.
				int keyByte = stream.ReadByte();
				if (keyByte == -1)
					break;
				switch (keyByte)
				{
					// Key 10 is field 1 with wire type 2 (1 << 3 | 2), a length-prefixed nested
					// message; keys below 128 fit in one varint byte, so they are matched
					// directly.
					case 10:
						// A repeated field 1 in the input merges into the header already read,
						// since the existing object is passed down, rather than replacing it.
						if (instance.Header == null)
							instance.Header = MessageHeader.DeserializeLengthDelimited(stream);
						else
							MessageHeader.DeserializeLengthDelimited(stream, instance.Header);
						continue;
					// Key 18 is field 2, wire type 2 (2 << 3 | 2).
					case 18:
						if (instance.SendFacebook == null)
							instance.SendFacebook = FacebookSendData.DeserializeLengthDelimited(stream);
						else
							FacebookSendData.DeserializeLengthDelimited(stream, instance.SendFacebook);
						continue;
					// Key 26 is field 3, wire type 2 (3 << 3 | 2).
					case 26:
						if (instance.SendTwitter == null)
							instance.SendTwitter = TwitterSendData.DeserializeLengthDelimited(stream);
						else
							TwitterSendData.DeserializeLengthDelimited(stream, instance.SendTwitter);
						continue;
					default:
						// Fields 20 to 25 have keys of 160 or more, which take two varint bytes.
						// ReadKey combines the first byte, already consumed as keyByte, with the bytes
						// that follow.
						Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						// From here fields are dispatched by their decoded number rather than by
						// the raw key byte.
						switch(key.Field)
						{
							// Field number 0 is never valid in a protocol buffers key, so the loop
							// throws rather than going on with misaligned data.
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							// Field 20 holds a nested message and is read only when its wire type
							// is length-delimited, merging into any value already present.
							case 20:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportSelectServer == null)
										instance.ReportSelectServer = dalbelix.integration.ReportSelectServer.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportSelectServer.DeserializeLengthDelimited(stream, instance.ReportSelectServer);
								continue;
							case 21:
								// Field 21 is a bool sent as a varint; assigning it through the
								// property raises its has-flag.
								if(key.WireType == Wire.Varint)
									instance.ReportTutorialFinish = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 22:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportNewMainBuildingLevel == null)
										instance.ReportNewMainBuildingLevel = dalbelix.integration.ReportNewMainBuildingLevel.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportNewMainBuildingLevel.DeserializeLengthDelimited(stream, instance.ReportNewMainBuildingLevel);
								continue;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportPurchase == null)
										instance.ReportPurchase = dalbelix.integration.ReportPurchase.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportPurchase.DeserializeLengthDelimited(stream, instance.ReportPurchase);
								continue;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.MakePayment == null)
										instance.MakePayment = PricelistPositionForRealPurchase.DeserializeLengthDelimited(stream);
									else
										PricelistPositionForRealPurchase.DeserializeLengthDelimited(stream, instance.MakePayment);
								continue;
							case 25:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.GetMarketSKUsDetail == null)
										instance.GetMarketSKUsDetail = dalbelix.integration.GetMarketSKUsDetail.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.GetMarketSKUsDetail.DeserializeLengthDelimited(stream, instance.GetMarketSKUsDetail);
								continue;
						}
						
						// Any other field number is unknown here; SkipKey consumes its value by
						// its wire type, and the break leaves only the switch, so the while loop
						// reads the next key.
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
			
			return instance;
		}
		
		/// <summary>
		/// The prefix is read as an unsigned 32-bit varint and cast to int before the bounded read.
		/// </summary>
		public static BackendMessage DeserializeLengthDelimited(Stream stream, BackendMessage instance)
		{
			long length = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return DeserializeLength(stream, (int)length, instance);
		}
		
		/// <summary>
		/// Bounded variant of the decode loop: it stops at a byte limit instead of at end of
		/// stream, so a nested or prefixed message does not consume the bytes that follow it.
		/// </summary>
		public static BackendMessage DeserializeLength(Stream stream, int length, BackendMessage instance)
		{
			// The limit is absolute: for example, a 12-byte message starting at position 100 is
			// read while Position is below 112.
			long limit = stream.Position + length;
			while (stream.Position < limit)
			{
				int keyByte = stream.ReadByte();
				switch (keyByte)
				{
					// Running out of bytes before the limit means the input is truncated, so
					// unlike the unbounded loop this throws.
					case -1: 
                        throw new global::System.IO.EndOfStreamException();
					case 10:
						if (instance.Header == null)
							instance.Header = MessageHeader.DeserializeLengthDelimited(stream);
						else
							MessageHeader.DeserializeLengthDelimited(stream, instance.Header);
						continue;
					case 18:
						if (instance.SendFacebook == null)
							instance.SendFacebook = FacebookSendData.DeserializeLengthDelimited(stream);
						else
							FacebookSendData.DeserializeLengthDelimited(stream, instance.SendFacebook);
						continue;
					case 26:
						if (instance.SendTwitter == null)
							instance.SendTwitter = TwitterSendData.DeserializeLengthDelimited(stream);
						else
							TwitterSendData.DeserializeLengthDelimited(stream, instance.SendTwitter);
						continue;
					default:
						// Same key decoding as the unbounded loop: the consumed first byte plus
						// its continuation bytes give field number and wire type.
						Key key = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						switch(key.Field)
						{
							case 0:
								throw new global::System.Exception("Invalid field id: 0, something went wrong in the stream");
							case 20:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportSelectServer == null)
										instance.ReportSelectServer = dalbelix.integration.ReportSelectServer.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportSelectServer.DeserializeLengthDelimited(stream, instance.ReportSelectServer);
								continue;
							case 21:
								if(key.WireType == Wire.Varint)
									instance.ReportTutorialFinish = global::SilentOrbit.ProtocolBuffers.ProtocolParser.ReadBool(stream);
								continue;
							case 22:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportNewMainBuildingLevel == null)
										instance.ReportNewMainBuildingLevel = dalbelix.integration.ReportNewMainBuildingLevel.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportNewMainBuildingLevel.DeserializeLengthDelimited(stream, instance.ReportNewMainBuildingLevel);
								continue;
							case 23:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.ReportPurchase == null)
										instance.ReportPurchase = dalbelix.integration.ReportPurchase.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.ReportPurchase.DeserializeLengthDelimited(stream, instance.ReportPurchase);
								continue;
							case 24:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.MakePayment == null)
										instance.MakePayment = PricelistPositionForRealPurchase.DeserializeLengthDelimited(stream);
									else
										PricelistPositionForRealPurchase.DeserializeLengthDelimited(stream, instance.MakePayment);
								continue;
							case 25:
								if(key.WireType == Wire.LengthDelimited)
									if(instance.GetMarketSKUsDetail == null)
										instance.GetMarketSKUsDetail = dalbelix.integration.GetMarketSKUsDetail.DeserializeLengthDelimited(stream);
									else
										dalbelix.integration.GetMarketSKUsDetail.DeserializeLengthDelimited(stream, instance.GetMarketSKUsDetail);
								continue;
						}
						
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						break;
				}
			}
            // A final value can read beyond the limit, for example a nested length that overruns;
            // ending anywhere other than exactly on the limit is rejected.
            if(stream.Position != limit)
                throw new global::System.InvalidOperationException("Read past max limit");
			return instance;
		}
		
		/// <summary>
		/// Writes only flagged fields, in ascending field-number order, each nested message as key,
		/// varint length, then body.
		/// </summary>
		public static void Serialize(Stream stream, BackendMessage instance)
		{
			// One scratch stream is reused for every nested message, because each length prefix
			// must be known before its body can be written.
			using (var memStream = new MemoryStream())
			{
				if(instance.hasHeader())
				{
					stream.WriteByte((byte)10);
					// Truncates what the previous field left behind so that Length counts only
					// this field's bytes.
					memStream.SetLength(0);
					MessageHeader.Serialize(memStream, instance.Header);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					// GetBuffer exposes the underlying array without copying it; that array can be
					// longer than the data, hence the explicit count of Length bytes.
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasSendFacebook())
				{
					stream.WriteByte((byte)18);
					memStream.SetLength(0);
					FacebookSendData.Serialize(memStream, instance.SendFacebook);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasSendTwitter())
				{
					stream.WriteByte((byte)26);
					memStream.SetLength(0);
					TwitterSendData.Serialize(memStream, instance.SendTwitter);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasReportSelectServer())
				{
					// Field 20, wire type 2 gives key 162 (20 << 3 | 2), which as a varint is two
					// bytes: 162 with its high bit kept as the continuation mark, then 162 >> 7 =
					// 1.
					stream.WriteByte((byte)162);
					stream.WriteByte((byte)1);
					memStream.SetLength(0);
					dalbelix.integration.ReportSelectServer.Serialize(memStream, instance.ReportSelectServer);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasReportTutorialFinish())
				{
					// Field 21, wire type 0 gives key 168 (21 << 3), written as 168, 1; a bool
					// varint takes no length prefix and no scratch stream.
					stream.WriteByte((byte)168);
					stream.WriteByte((byte)1);
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteBool(stream, instance.ReportTutorialFinish);
				}
				if(instance.hasReportNewMainBuildingLevel())
				{
					// Key 178 for field 22 (22 << 3 | 2): low seven bits 50 plus continuation bit
					// make 178, then 178 >> 7 = 1.
					stream.WriteByte((byte)178);
					stream.WriteByte((byte)1);
					memStream.SetLength(0);
					dalbelix.integration.ReportNewMainBuildingLevel.Serialize(memStream, instance.ReportNewMainBuildingLevel);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasReportPurchase())
				{
					// Key 186 for field 23, wire type 2, in the same two-byte form.
					stream.WriteByte((byte)186);
					stream.WriteByte((byte)1);
					memStream.SetLength(0);
					dalbelix.integration.ReportPurchase.Serialize(memStream, instance.ReportPurchase);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasMakePayment())
				{
					// Key 194 for field 24, wire type 2.
					stream.WriteByte((byte)194);
					stream.WriteByte((byte)1);
					memStream.SetLength(0);
					PricelistPositionForRealPurchase.Serialize(memStream, instance.MakePayment);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
				if(instance.hasGetMarketSKUsDetail())
				{
					// Key 202 for field 25, wire type 2.
					stream.WriteByte((byte)202);
					stream.WriteByte((byte)1);
					memStream.SetLength(0);
					dalbelix.integration.GetMarketSKUsDetail.Serialize(memStream, instance.GetMarketSKUsDetail);
					uint length = (uint)memStream.Length;
					global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, length);
					stream.Write(memStream.GetBuffer(), 0, (int)memStream.Length);
				}
			}
		}
		
		/// <summary>
		/// ToArray copies out exactly the written bytes; a message with no flagged fields gives an
		/// empty array.
		/// </summary>
		public static byte[] SerializeToBytes(BackendMessage instance)
		{
			var ms = new MemoryStream();
			Serialize(ms, instance);
			return ms.ToArray();
		}
		
		/// <summary>
		/// Prefixes the encoded bytes with their count as a varint, so DeserializeLengthDelimited
		/// on the reading side knows where this message stops; a 5-byte body is written as 5
		/// followed by those 5 bytes.
		/// </summary>
		public static void SerializeLengthDelimited(Stream stream, BackendMessage instance)
		{
			byte[] data = SerializeToBytes(instance);
			global::SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)data.Length);
			stream.Write(data, 0, data.Length);
		}
	}
	
}
