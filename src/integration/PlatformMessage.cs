/*
 * Holds a message with four optional sub-messages, each paired with a public has-flag, and
 * converts it to and from the protocol buffers wire format through the SilentOrbit ProtocolParser
 * helpers. Setting a property stores the value and raises its flag. Serialize writes only the
 * flagged fields, each as a key byte, a varint length and the nested bytes. The Deserialize family
 * reads key bytes, hands each known field to the nested type's length-delimited reader and skips
 * all other fields. The Builder edits the very instance it wraps rather than a copy, so build and
 * toBuilder return or change that same object.
 */
using System;

namespace dalbelix.integration {

[Serializable]
	public class PlatformMessage {
		/// <summary>
		/// Each value field has a public flag. The flag decides whether Serialize writes the field
		/// and whether getX throws. The property setter raises it and the Builder's clearX lowers
		/// it.
		/// </summary>
		public bool _hasHeader;
		MessageHeader _Header;

		public bool _hasReportUserPayment;
		ReportUserPayment _ReportUserPayment;

		public bool _hasReportWiFiState;
		ReportWiFiState _ReportWiFiState;

		public bool _hasMarketSKUDetail;
		MarketSKUDetail _MarketSKUDetail;

		public PlatformMessage() {
		}

		/// <summary>
		/// Reads the whole array as one message, the same as Deserialize(byte[]).
		/// </summary>
		public static PlatformMessage fromByteArray(byte[] bytes) {
			return PlatformMessage.Deserialize(bytes);
		}

		public static Builder newBuilder() {
			return new Builder(new PlatformMessage());
		}
	
		/// <summary>
		/// Wraps this instance itself, so setters called on the returned builder change this
		/// message in place.
		/// </summary>
		public Builder toBuilder() {
			return new Builder(this);
		}
	
		/// <summary>
		/// Holds no state of its own. Every setter writes through to pSuper and returns the builder
		/// for chaining, and build returns pSuper itself, so calls made after build still change
		/// the built message.
		/// </summary>
		public class Builder {
			PlatformMessage pSuper;
			
			public Builder(PlatformMessage _pSuper) {
				this.pSuper = _pSuper;
			}
			
			public PlatformMessage build() {
				return this.pSuper;
			}

			public byte[] toByteArray() {
				return PlatformMessage.SerializeToBytes (this.pSuper);
			}
			
			public Builder setHeader(MessageHeader _Header) {
				this.pSuper.Header = _Header;
				return this;
			}
			public bool hasHeader() {
				return this.pSuper._hasHeader;
			}
			/// <summary>
			/// Only lowers the flag. The old Header object stays in the field and the Header
			/// property still returns it, but Serialize and getHeader treat it as absent.
			/// </summary>
			public Builder clearHeader() {
				this.pSuper._hasHeader = false;
				return this;
			}

			public Builder setReportUserPayment(ReportUserPayment _ReportUserPayment) {
				this.pSuper.ReportUserPayment = _ReportUserPayment;
				return this;
			}
			public bool hasReportUserPayment() {
				return this.pSuper._hasReportUserPayment;
			}
			public Builder clearReportUserPayment() {
				this.pSuper._hasReportUserPayment = false;
				return this;
			}

			public Builder setReportWiFiState(ReportWiFiState _ReportWiFiState) {
				this.pSuper.ReportWiFiState = _ReportWiFiState;
				return this;
			}
			public bool hasReportWiFiState() {
				return this.pSuper._hasReportWiFiState;
			}
			public Builder clearReportWiFiState() {
				this.pSuper._hasReportWiFiState = false;
				return this;
			}

			public Builder setMarketSKUDetail(MarketSKUDetail _MarketSKUDetail) {
				this.pSuper.MarketSKUDetail = _MarketSKUDetail;
				return this;
			}
			public bool hasMarketSKUDetail() {
				return this.pSuper._hasMarketSKUDetail;
			}
			public Builder clearMarketSKUDetail() {
				this.pSuper._hasMarketSKUDetail = false;
				return this;
			}
		}
		
		

		public byte[] toByteArray() {
			return PlatformMessage.SerializeToBytes(this);
		}

		public MessageHeader Header {
			get {return this._Header;}
			// Assigning null still sets the flag, so hasHeader reports true for a null value.
			set {this._Header = value; _hasHeader = true;}
		}
		public bool hasHeader() {
			return this._hasHeader;
		}
		/// <summary>
		/// Unlike the Header property, this throws a plain Exception when the flag is down instead
		/// of returning whatever the field holds.
		/// </summary>
		public MessageHeader getHeader() {
			if (!_hasHeader) {
				throw new Exception ();
			}
			return this._Header;
		}

		public ReportUserPayment ReportUserPayment {
			get {return this._ReportUserPayment;}
			set {this._ReportUserPayment = value; _hasReportUserPayment = true;}
		}
		public bool hasReportUserPayment() {
			return this._hasReportUserPayment;
		}
		public ReportUserPayment getReportUserPayment() {
			if (!_hasReportUserPayment) {
				throw new Exception ();
			}
			return this._ReportUserPayment;
		}

		public ReportWiFiState ReportWiFiState {
			get {return this._ReportWiFiState;}
			set {this._ReportWiFiState = value; _hasReportWiFiState = true;}
		}
		public bool hasReportWiFiState() {
			return this._hasReportWiFiState;
		}
		public ReportWiFiState getReportWiFiState() {
			if (!_hasReportWiFiState) {
				throw new Exception ();
			}
			return this._ReportWiFiState;
		}

		public MarketSKUDetail MarketSKUDetail {
			get {return this._MarketSKUDetail;}
			set {this._MarketSKUDetail = value; _hasMarketSKUDetail = true;}
		}
		public bool hasMarketSKUDetail() {
			return this._hasMarketSKUDetail;
		}
		public MarketSKUDetail getMarketSKUDetail() {
			if (!_hasMarketSKUDetail) {
				throw new Exception ();
			}
			return this._MarketSKUDetail;
		}
		/// <summary>
		/// Reads until the stream ends, so the stream must hold exactly one message. Use
		/// DeserializeLengthDelimited when messages are prefixed with their length.
		/// </summary>
		public static PlatformMessage Deserialize(System.IO.Stream stream) {
			PlatformMessage instance = new PlatformMessage();
			PlatformMessage.Deserialize(stream, instance);
			return instance;
		}

		public static PlatformMessage DeserializeLengthDelimited(System.IO.Stream stream) {
			PlatformMessage instance = new PlatformMessage();
			PlatformMessage.DeserializeLengthDelimited(stream, instance);
			return instance;
		}

		public static PlatformMessage DeserializeLength(System.IO.Stream stream, int length) {
			PlatformMessage instance = new PlatformMessage();
			PlatformMessage.DeserializeLength(stream, length, instance);
			return instance;
		}

		public static PlatformMessage Deserialize(byte[] buffer) {
			PlatformMessage instance = new PlatformMessage();
			using (var ms = new System.IO.MemoryStream(buffer))
				PlatformMessage.Deserialize(ms, instance);
			return instance;
		}

		/// <summary>
		/// Fills the given instance: fields found in buffer replace or merge into its values, and
		/// the others are left as they are.
		/// </summary>
		public static PlatformMessage Deserialize(byte[] buffer, PlatformMessage instance) {
			using (var ms = new System.IO.MemoryStream(buffer))
				PlatformMessage.Deserialize(ms, instance);
			return instance;
		}

		public static PlatformMessage Deserialize(System.IO.Stream stream, PlatformMessage instance) {
			while (true) {
				int keyByte = stream.ReadByte();
				// With no length to check against, an end of stream before a key is the normal
				// finish here, not an error.
				if (keyByte == -1) {
					break;
				}
				// Each key byte is (field number << 3) | wire type. So 10, 34, 42 and 50 are
				// fields 1, 4, 5 and 6 with wire type 2 (length-delimited); for example, 34 = 4 <<
				// 3 | 2. Matching a single byte works because field numbers below 16 fit their key
				// in one byte.
				switch (keyByte) {
					
					default:
						
						// Any other key is decoded from this first byte plus any continuation
						// bytes, and SkipKey then skips its value by wire type, so unknown fields
						// are dropped instead of failing the read.
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field_id = key.Field;
						// Field number 0 is never valid in the wire format, so it means the reader
						// is misaligned or the bytes are corrupt.
						if (field_id == 0) {
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						}
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						// When a Header already exists, the nested bytes are merged into it, so a
						// repeated field 1 combines with the earlier one. Otherwise the setter
						// stores a new object and raises the flag.
						if (instance.Header == null)
							instance.Header = MessageHeader.DeserializeLengthDelimited(stream);
						else
							MessageHeader.DeserializeLengthDelimited(stream, instance.Header);
						continue;
					case 34:
						if (instance.ReportUserPayment == null)
							instance.ReportUserPayment = ReportUserPayment.DeserializeLengthDelimited(stream);
						else
							ReportUserPayment.DeserializeLengthDelimited(stream, instance.ReportUserPayment);
						continue;
					case 42:
						if (instance.ReportWiFiState == null)
							instance.ReportWiFiState = ReportWiFiState.DeserializeLengthDelimited(stream);
						else
							ReportWiFiState.DeserializeLengthDelimited(stream, instance.ReportWiFiState);
						continue;
					case 50:
						if (instance.MarketSKUDetail == null)
							instance.MarketSKUDetail = MarketSKUDetail.DeserializeLengthDelimited(stream);
						else
							MarketSKUDetail.DeserializeLengthDelimited(stream, instance.MarketSKUDetail);
						continue;
				}
				
			}
			
			return instance;
		}
	

		public static PlatformMessage DeserializeLengthDelimited(System.IO.Stream stream, PlatformMessage instance) {
			// The varint length is read as a uint32 and cast to int, and it then bounds the reader
			// that follows.
			long length = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadUInt32(stream);
			return PlatformMessage.DeserializeLength(stream, (int)length, instance);
		}

		public static PlatformMessage DeserializeLength(System.IO.Stream stream, int length, PlatformMessage instance) {
			// The limit is absolute. For a length of 5 starting at position 3, fields are read
			// while Position is below 8. This path needs a stream whose Position can be read.
			long limit = stream.Position + length;
			while (stream.Position < limit) {
				int keyByte = stream.ReadByte();
				// Here an early end is an error because the length promised more bytes.
				if (keyByte == -1)
					throw new System.IO.EndOfStreamException();
				switch (keyByte) {
					
					default:
						
						var key = SilentOrbit.ProtocolBuffers.ProtocolParser.ReadKey((byte)keyByte, stream);
						uint field_id = key.Field;
						if (field_id == 0) {
							throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
						}
						SilentOrbit.ProtocolBuffers.ProtocolParser.SkipKey(stream, key);
						continue;
					case 10:
						if (instance.Header == null)
							instance.Header = MessageHeader.DeserializeLengthDelimited(stream);
						else
							MessageHeader.DeserializeLengthDelimited(stream, instance.Header);
						continue;
					case 34:
						if (instance.ReportUserPayment == null)
							instance.ReportUserPayment = ReportUserPayment.DeserializeLengthDelimited(stream);
						else
							ReportUserPayment.DeserializeLengthDelimited(stream, instance.ReportUserPayment);
						continue;
					case 42:
						if (instance.ReportWiFiState == null)
							instance.ReportWiFiState = ReportWiFiState.DeserializeLengthDelimited(stream);
						else
							ReportWiFiState.DeserializeLengthDelimited(stream, instance.ReportWiFiState);
						continue;
					case 50:
						if (instance.MarketSKUDetail == null)
							instance.MarketSKUDetail = MarketSKUDetail.DeserializeLengthDelimited(stream);
						else
							MarketSKUDetail.DeserializeLengthDelimited(stream, instance.MarketSKUDetail);
						continue;
				}
				
			}
			
			// A nested field can run over the limit and leave Position past it. For example, with
			// a limit of 8 and a nested read ending at 10, the loop exits and this throws.
			if (stream.Position != limit)
				throw new System.InvalidOperationException("Read past max limit");
			return instance;
		}
		
		public static void Serialize(System.IO.Stream stream, PlatformMessage instance) {
			// One scratch stream is reused for every nested field, because each field's length has
			// to be known before its bytes are written.
			using (var memStream = new System.IO.MemoryStream(0))
			{
				// Fields are written in ascending order 1, 4, 5, 6, and each only when its flag is
				// up.
				if(instance.hasHeader())
				{
					stream.WriteByte((byte)10);
					// Reset so the previous field's bytes are neither counted nor copied again.
					memStream.SetLength(0);
					MessageHeader.Serialize(memStream, instance.Header);
					uint HeaderLength = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, HeaderLength);
					// GetBuffer returns the whole internal array, which can be longer than the
					// data, so only Length bytes are copied.
					stream.Write(memStream.GetBuffer(), 0, (int)HeaderLength);
				}
				
				if(instance.hasReportUserPayment())
				{
					stream.WriteByte((byte)34);
					memStream.SetLength(0);
					ReportUserPayment.Serialize(memStream, instance.ReportUserPayment);
					uint ReportUserPaymentLength = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ReportUserPaymentLength);
					stream.Write(memStream.GetBuffer(), 0, (int)ReportUserPaymentLength);
				}
				
				if(instance.hasReportWiFiState())
				{
					stream.WriteByte((byte)42);
					memStream.SetLength(0);
					ReportWiFiState.Serialize(memStream, instance.ReportWiFiState);
					uint ReportWiFiStateLength = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, ReportWiFiStateLength);
					stream.Write(memStream.GetBuffer(), 0, (int)ReportWiFiStateLength);
				}
				
				if(instance.hasMarketSKUDetail())
				{
					stream.WriteByte((byte)50);
					memStream.SetLength(0);
					MarketSKUDetail.Serialize(memStream, instance.MarketSKUDetail);
					uint MarketSKUDetailLength = (uint)memStream.Length;
					SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, MarketSKUDetailLength);
					stream.Write(memStream.GetBuffer(), 0, (int)MarketSKUDetailLength);
				}
				
			}
		}

		public static byte[] SerializeToBytes(PlatformMessage instance) {
			var stream = new System.IO.MemoryStream();
			Serialize(stream, instance);
			// ToArray copies just the written bytes, unlike GetBuffer.
			return stream.ToArray();
		}
		
		public static void SerializeLengthDelimited(System.IO.Stream stream, PlatformMessage instance) {
			// The message is serialized to an array first so its length can be written as a varint
			// prefix ahead of the bytes. DeserializeLengthDelimited reads back this same form.
			var bytes = PlatformMessage.SerializeToBytes(instance);
			SilentOrbit.ProtocolBuffers.ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
		
	}
		
}
