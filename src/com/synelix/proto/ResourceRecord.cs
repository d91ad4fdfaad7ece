using System;
using System.IO;
using SilentOrbit.ProtocolBuffers;

namespace com.synelix.proto 
{
	/// <summary>
	/// Each of the seven amounts is paired with a has-flag, and only flagged amounts go on the
	/// wire. An amount of 0 that was set is still sent, while an unset one is left out. The amounts
	/// are protocol-buffer fields 1 to 7 in the order wood, stone, iron, food, silver, essence,
	/// gold.
	/// </summary>
	[System.Serializable]
	public class ResourceRecord 
	{
		// wood
		public bool _hasWood = false;
		/// <summary>
		/// Stays 0 until set or read. The public flag above, not this number, decides whether wood
		/// is serialized.
		/// </summary>
		private int _Wood;
		// stone
		public bool _hasStone = false;
		private int _Stone;
		// iron
		public bool _hasIron = false;
		private int _Iron;
		// food
		public bool _hasFood = false;
		private int _Food;
		// silver
		public bool _hasSilver = false;
		private int _Silver;
		// essence
		public bool _hasEssence = false;
		private int _Essence;
		// gold
		public bool _hasGold = false;
		private int _Gold;

		public ResourceRecord()
		{		 

		}

		/// <summary>
		/// Parses the bytes from a received byte array and deserializes them into a ResourceRecord, then returns the ResourceRecord.
		/// </summary>
		/// <param name="bytes">The received byte array to deserialize from.</param>
		public static ResourceRecord fromByteArray(byte[] bytes)
		{
			// Same result as Deserialize(byte[]). An empty array gives a record with every flag
			// false.
			ResourceRecord instance = new ResourceRecord();
			Deserialize(bytes, instance);
			return instance;
		}

		/// <summary>
		/// Creates a new ResourceRecord.Builder for a new, empty ResourceRecord.
		/// </summary>
		public static ResourceRecord.Builder newBuilder() 
		{ 
			return new ResourceRecord.Builder(new ResourceRecord());
		}

		/// <summary>
		/// Links this ResourceRecord to a new Builder for modifying and building a new ResourceRecord.
		/// </summary>
		public ResourceRecord.Builder toBuilder()
		{
			// The builder wraps this very instance, not a copy, so its setters and clears change
			// this record, and build() hands the same object back.
			return new ResourceRecord.Builder(this);
		}

		/// <summary>
		/// Serializes ResourceRecord into a byte array and returns it.
		/// </summary>
		public byte[] toByteArray() 
		{
			return SerializeToBytes(this);
		}
		#region Wood
		#region Get and Set Methods
		// Determines whether the Wood variable has a value.
		public bool hasWood()
		{ 
			return _hasWood; 
		}

		// Returns the value of the Wood variable or its default value.
		public int getWood() 
		{ 
			// Returns the stored number even when hasWood() is false: 0 if it was never set, or
			// the last value after clearWood().
			return _Wood; 
		}

		/// <summary>
		/// The getter and setter for the Wood variable.
		/// </summary>
		public int Wood
		{
			get {
				return _Wood;
			}
			set {
				_Wood = value;
				// Any assigned value, 0 included, marks the field present.
				_hasWood = true;
			}
		}
		#endregion
		#endregion
		#region Stone
		#region Get and Set Methods
		// Determines whether the Stone variable has a value.
		public bool hasStone()
		{ 
			return _hasStone; 
		}

		// Returns the value of the Stone variable or its default value.
		public int getStone() 
		{ 
			return _Stone; 
		}

		/// <summary>
		/// The getter and setter for the Stone variable.
		/// </summary>
		public int Stone
		{
			get {
				return _Stone;
			}
			set {
				_Stone = value;
				_hasStone = true;
			}
		}
		#endregion
		#endregion
		#region Iron
		#region Get and Set Methods
		// Determines whether the Iron variable has a value.
		public bool hasIron()
		{ 
			return _hasIron; 
		}

		// Returns the value of the Iron variable or its default value.
		public int getIron() 
		{ 
			return _Iron; 
		}

		/// <summary>
		/// The getter and setter for the Iron variable.
		/// </summary>
		public int Iron
		{
			get {
				return _Iron;
			}
			set {
				_Iron = value;
				_hasIron = true;
			}
		}
		#endregion
		#endregion
		#region Food
		#region Get and Set Methods
		// Determines whether the Food variable has a value.
		public bool hasFood()
		{ 
			return _hasFood; 
		}

		// Returns the value of the Food variable or its default value.
		public int getFood() 
		{ 
			return _Food; 
		}

		/// <summary>
		/// The getter and setter for the Food variable.
		/// </summary>
		public int Food
		{
			get {
				return _Food;
			}
			set {
				_Food = value;
				_hasFood = true;
			}
		}
		#endregion
		#endregion
		#region Silver
		#region Get and Set Methods
		// Determines whether the Silver variable has a value.
		public bool hasSilver()
		{ 
			return _hasSilver; 
		}

		// Returns the value of the Silver variable or its default value.
		public int getSilver() 
		{ 
			return _Silver; 
		}

		/// <summary>
		/// The getter and setter for the Silver variable.
		/// </summary>
		public int Silver
		{
			get {
				return _Silver;
			}
			set {
				_Silver = value;
				_hasSilver = true;
			}
		}
		#endregion
		#endregion
		#region Essence
		#region Get and Set Methods
		// Determines whether the Essence variable has a value.
		public bool hasEssence()
		{ 
			return _hasEssence; 
		}

		// Returns the value of the Essence variable or its default value.
		public int getEssence() 
		{ 
			return _Essence; 
		}

		/// <summary>
		/// The getter and setter for the Essence variable.
		/// </summary>
		public int Essence
		{
			get {
				return _Essence;
			}
			set {
				_Essence = value;
				_hasEssence = true;
			}
		}
		#endregion
		#endregion
		#region Gold
		#region Get and Set Methods
		// Determines whether the Gold variable has a value.
		public bool hasGold()
		{ 
			return _hasGold; 
		}

		// Returns the value of the Gold variable or its default value.
		public int getGold() 
		{ 
			return _Gold; 
		}

		/// <summary>
		/// The getter and setter for the Gold variable.
		/// </summary>
		public int Gold
		{
			get {
				return _Gold;
			}
			set {
				_Gold = value;
				_hasGold = true;
			}
		}
		#endregion
		#endregion

		#region Deserialize Methods
		/// <summary>
		/// Deserializes the given stream into a new ResourceRecord.
		/// </summary>
		/// <param name="stream">The stream of data to deserialize. All of the data will be parsed and saved into the ResourceRecord that is returned.</param>
		public static ResourceRecord Deserialize(Stream stream)
		{
			ResourceRecord instance = new ResourceRecord();
			Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Deserializes a length-delimited ResourceRecord from the given stream into a new ResourceRecord.
		/// </summary>
		/// <param name="stream">The stream of data to deserialize. All of the data will be parsed and saved into the ResourceRecord that is returned.</param>
		public static ResourceRecord DeserializeLengthDelimited(Stream stream)
		{
			ResourceRecord instance = new ResourceRecord();
			DeserializeLengthDelimited(stream, instance);
			return instance;
		}
		
		/// <summary>
		/// Deserializes a ResourceRecord of a certain length given in the parameters.
		/// </summary>
		/// <param name="stream">The stream of data to deserialize. All of the data will be parsed and saved into the ResourceRecord that is returned.</param>
		/// <param name="length">The length of the data to be deserialized from the stream.</param>
		public static ResourceRecord DeserializeLength(Stream stream, int length)
		{
			ResourceRecord instance = new ResourceRecord();
			DeserializeLength(stream, length, instance);
			return instance;
		}

		/// <summary>
		/// Deserializes the given byte buffer into a usable object.
		/// </summary>
		/// <param name="buffer">The buffer to parse the objects from.</param>
		public static ResourceRecord Deserialize(byte[] buffer)
		{
			ResourceRecord instance = new ResourceRecord();
			// The memory stream is disposed once parsing ends, and the returned record keeps no
			// reference to it.
			using (MemoryStream stream = new MemoryStream(buffer))
				Deserialize(stream, instance);
			return instance;
		}

		/// <summary>
		/// Deserializes a byte array into a ResourceRecord.
		/// </summary>
		/// <param name="buffer">The byte buffer to deserialize from.</param>
		/// <param name="instance">The instance of the ResourceRecord to write to.</param>
		/// <returns>The newly deserialized ResourceRecord.</returns>
		public static ResourceRecord Deserialize(byte[] buffer, ResourceRecord instance)
		{
			using (MemoryStream stream = new MemoryStream(buffer))
				return Deserialize(stream, instance);
		}

		/// <summary>
		/// Deserializes a stream into a usable ResourceRecord.
		/// </summary>
		/// <param name="stream">The data stream to deserialize from. All of the data will be parsed and saved into the returned ResourceRecord.</param>
		/// <param name="instance">The instance of the ResourceRecord to write to.</param>
		/// <returns>The newly deserialized ResourceRecord.</returns>
		public static ResourceRecord Deserialize(Stream stream, ResourceRecord instance)
		{
			// Reads until the stream ends, so all of the remaining data is taken as one record. A
			// record followed by other data needs the length-delimited form.
			while (true) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
				break;
				}
				switch (keyByte) {
					// Key bytes are (field number << 3) | wire type. With wire type 0 (varint), 8
					// is field 1 (wood) and 56 is field 7 (gold). If a field appears twice, the
					// last value wins. A field missing from the data keeps whatever the passed
					// instance already held.
					case 8:
					{
						// A negative amount arrives as a ten-byte varint of the sign-extended
						// value, and the int cast keeps the low 32 bits, so -1 comes back as -1. A
						// value above int.MaxValue wraps.
						instance.Wood = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Stone = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.Iron = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.Food = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.Silver = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 48:
					{
						instance.Essence = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 56:
					{
						instance.Gold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				// Any other key is decoded in full and its value skipped. This covers multi-byte
				// keys for field numbers above 15 and other wire types, so unknown fields do not
				// stop parsing.
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				// Field 0 is not valid in protocol buffers and means the reader has lost its place
				// in the data.
				if (field == 0U) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			return instance;
		}
		
		/// <summary>
		/// Deserializes a length-delimited ResourceRecord from the given stream.
		/// </summary>
		/// <param name="stream">The data stream to deserialize from. All of the data will be parsed and saved into the returned ResourceRecord.</param>
		/// <param name="instance">The instance of the ResourceRecord to write to.</param>
		/// <returns>The newly deserialized ResourceRecord.</returns>
		public static ResourceRecord DeserializeLengthDelimited(Stream stream, ResourceRecord instance)
		{
			// The varint prefix gives the byte count of the record body. The end offset is
			// measured from the current Position, so the stream has to report Position.
			long limit = ProtocolParser.ReadUInt32(stream);
			limit += stream.Position;
			while (stream.Position < limit) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					// Running out of data before the promised length throws here, unlike the
					// unbounded Deserialize, which simply stops.
					throw new EndOfStreamException();
				}
				switch (keyByte) {
					case 8:
					{
						instance.Wood = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Stone = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.Iron = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.Food = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.Silver = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 48:
					{
						instance.Essence = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 56:
					{
						instance.Gold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0U) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			// A value that straddles the end offset leaves Position past it, and that is rejected
			// rather than taking bytes that belong to whatever follows.
			if (stream.Position != limit) {
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}

		/// <summary>
		/// Deserializes a ResourceRecord of a certain length given in the parameters.
		/// </summary>
		/// <param name="stream">The stream of data to deserialize.</param>
		/// <param name="length">The length of the data to deserialize.</param>
		/// <param name="instance">The instance of the ResourceRecord to write to.</param>
		/// <returns>The newly deserialized ResourceRecord.</returns>
		public static ResourceRecord DeserializeLength(Stream stream, int length, ResourceRecord instance)
		{
			// Same as the length-delimited form, but the caller supplies the body length instead
			// of it being read as a prefix from the stream.
			long limit = stream.Position + length;
			while (stream.Position < limit) {
				int keyByte = stream.ReadByte();
				if (keyByte == -1) {
					throw new EndOfStreamException();
				}
				switch (keyByte) {
					case 8:
					{
						instance.Wood = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 16:
					{
						instance.Stone = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 24:
					{
						instance.Iron = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 32:
					{
						instance.Food = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 40:
					{
						instance.Silver = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 48:
					{
						instance.Essence = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
					case 56:
					{
						instance.Gold = (int)ProtocolParser.ReadUInt64(stream);
						continue;
					}
				}
				Key key = ProtocolParser.ReadKey((byte)keyByte, stream);
				uint field = key.Field;
				if (field == 0U) {
					throw new System.Exception("Invalid field id: 0, something went wrong in the stream");
				}
				ProtocolParser.SkipKey(stream, key);
			}
			if (stream.Position != limit) {
				throw new System.InvalidOperationException("Read past max limit");
			}
			return instance;
		}
		#endregion // Deserialize

		#region Serialize Methods
		/// <summary>
		/// Serializes the given instance of a ResourceRecord and saves the data into the respective stream given in the parameter.
		/// </summary>
		/// <param name="stream"> The stream to save the serialized data to.</param>
		/// <param name="instance"> The instance of ResourceRecord referred to as an object. This instance is serialized and saved into the given stream.</param>
		public static void Serialize(Stream stream, ResourceRecord instance)
		{
			using (new MemoryStream(0)) {
				// Fields are written in field-number order and only when flagged, so a fresh
				// record serializes to zero bytes.
				if (instance.hasWood()) {
					stream.WriteByte((byte)8);
					// The int is sign-extended to ulong, so a negative amount takes ten bytes. An
					// amount of 300 is written as 08 AC 02.
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Wood);
				}
				if (instance.hasStone()) {
					stream.WriteByte((byte)16);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Stone);
				}
				if (instance.hasIron()) {
					stream.WriteByte((byte)24);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Iron);
				}
				if (instance.hasFood()) {
					stream.WriteByte((byte)32);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Food);
				}
				if (instance.hasSilver()) {
					stream.WriteByte((byte)40);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Silver);
				}
				if (instance.hasEssence()) {
					stream.WriteByte((byte)48);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Essence);
				}
				if (instance.hasGold()) {
					stream.WriteByte((byte)56);
					ProtocolParser.WriteUInt64(stream, (ulong)instance.Gold);
				}
			}
		}

		/// <summary>
		/// Serializes an instance of a ResourceRecord and returns a byte buffer.
		/// </summary>
		/// <param name="instance"> The instance of ResourceRecord to serialize.</param>
		public static byte[] SerializeToBytes(ResourceRecord instance)
		{
			MemoryStream stream = new MemoryStream();
			Serialize(stream, instance);
			return stream.ToArray();
		}

		/// <summary>
		/// Serializes the given instance of a ResourceRecord in a length-delimited way and saves the data into the respective stream given in the parameter.
		/// </summary>
		/// <param name="stream"> The stream to save the serialized data to.</param>
		/// <param name="instance"> The instance of ResourceRecord referred to as an object. This instance is serialized and saved into the given stream.</param>
		public static void SerializeLengthDelimited(Stream stream, ResourceRecord instance)
		{
			// The body is built first because the prefix needs its exact length. Wood set to 5
			// alone gives the body 08 05 and the output 02 08 05.
			byte[] bytes = SerializeToBytes(instance);
			ProtocolParser.WriteUInt32(stream, (uint)bytes.Length);
			stream.Write(bytes, 0, bytes.Length);
		}
		#endregion // Serialize

    	#region BuilderClass
    	public class Builder 
		{
			/// <summary>
			/// The record this builder edits in place. Several builders over one record all see
			/// each other's changes.
			/// </summary>
			private ResourceRecord pSuper;
			/// <summary>
			/// The record must not be null, because every builder member dereferences it.
			/// </summary>
			public Builder(ResourceRecord _pSuper)
			{
			  pSuper = _pSuper;
			}

			/// <summary>
			/// This method returns the newly modified/built ResourceRecord.
			/// </summary>
			public ResourceRecord build() 
			{
				// Returns the wrapped instance itself, not a snapshot, so later builder calls
				// still change it.
				return pSuper;
			}

			/// <summary>
			/// This method serializes the newly modified ResourceRecord and returns the data in a byte array.
			/// </summary>
			public byte[] toByteArray()
			{
			  return ResourceRecord.SerializeToBytes(pSuper);
			}

			#region Wood
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Wood variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Wood">The given value to set the Wood variable to.</param>
			public Builder setWood(int _Wood)
			{
				pSuper.Wood = _Wood;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Wood variable set or not.
			/// </summary>
			public bool hasWood() 
			{ 
				return pSuper._hasWood; 
			}

			/// <summary>
			/// This method marks the Wood variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearWood() 
			{
				// Only the flag is reset. The stored number stays, so getWood() and Wood still
				// return it, but it is no longer serialized until it is set again.
				pSuper._hasWood = false;
				return this;
			}
			#endregion
			#endregion
			#region Stone
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Stone variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Stone">The given value to set the Stone variable to.</param>
			public Builder setStone(int _Stone)
			{
				pSuper.Stone = _Stone;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Stone variable set or not.
			/// </summary>
			public bool hasStone() 
			{ 
				return pSuper._hasStone; 
			}

			/// <summary>
			/// This method marks the Stone variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearStone() 
			{
				pSuper._hasStone = false;
				return this;
			}
			#endregion
			#endregion
			#region Iron
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Iron variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Iron">The given value to set the Iron variable to.</param>
			public Builder setIron(int _Iron)
			{
				pSuper.Iron = _Iron;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Iron variable set or not.
			/// </summary>
			public bool hasIron() 
			{ 
				return pSuper._hasIron; 
			}

			/// <summary>
			/// This method marks the Iron variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearIron() 
			{
				pSuper._hasIron = false;
				return this;
			}
			#endregion
			#endregion
			#region Food
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Food variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Food">The given value to set the Food variable to.</param>
			public Builder setFood(int _Food)
			{
				pSuper.Food = _Food;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Food variable set or not.
			/// </summary>
			public bool hasFood() 
			{ 
				return pSuper._hasFood; 
			}

			/// <summary>
			/// This method marks the Food variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearFood() 
			{
				pSuper._hasFood = false;
				return this;
			}
			#endregion
			#endregion
			#region Silver
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Silver variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Silver">The given value to set the Silver variable to.</param>
			public Builder setSilver(int _Silver)
			{
				pSuper.Silver = _Silver;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Silver variable set or not.
			/// </summary>
			public bool hasSilver() 
			{ 
				return pSuper._hasSilver; 
			}

			/// <summary>
			/// This method marks the Silver variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearSilver() 
			{
				pSuper._hasSilver = false;
				return this;
			}
			#endregion
			#endregion
			#region Essence
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Essence variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Essence">The given value to set the Essence variable to.</param>
			public Builder setEssence(int _Essence)
			{
				pSuper.Essence = _Essence;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Essence variable set or not.
			/// </summary>
			public bool hasEssence() 
			{ 
				return pSuper._hasEssence; 
			}

			/// <summary>
			/// This method marks the Essence variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearEssence() 
			{
				pSuper._hasEssence = false;
				return this;
			}
			#endregion
			#endregion
			#region Gold
			#region Get and Set Methods
			/// <summary>
			/// This method sets the Gold variable of the ResourceRecord to the given value and returns the Builder.
			/// </summary>
			/// <param name="_Gold">The given value to set the Gold variable to.</param>
			public Builder setGold(int _Gold)
			{
				pSuper.Gold = _Gold;
				return this;
			}

			/// <summary>
			/// This method determines whether the ResourceRecord has a Gold variable set or not.
			/// </summary>
			public bool hasGold() 
			{ 
				return pSuper._hasGold; 
			}

			/// <summary>
			/// This method marks the Gold variable of the ResourceRecord as unset and returns the builder.
			/// </summary>
			public Builder clearGold() 
			{
				pSuper._hasGold = false;
				return this;
			}
			#endregion
			#endregion
		}
		#endregion
  	}
}
