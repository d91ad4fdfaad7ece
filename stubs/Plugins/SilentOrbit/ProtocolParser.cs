// Replacement for the SilentOrbit.ProtocolBuffers runtime that the generated messages in
// src/com/synelix/proto and src/integration call: the protobuf wire format (varints, keys,
// length-delimited bytes and strings, skipping unknown fields), written from those callers.
using System;
using System.IO;
using System.Text;

namespace SilentOrbit.ProtocolBuffers
{
	/// <summary>The protobuf wire types.</summary>
	public enum Wire
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5
	}

	/// <summary>A field key: field number and wire type.</summary>
	public class Key
	{
		public uint Field { get; set; }
		public Wire WireType { get; set; }

		public Key(uint field, Wire wireType)
		{
			Field = field;
			WireType = wireType;
		}

		public override string ToString()
		{
			return "[Key: " + Field + ", " + WireType + "]";
		}
	}

	public static class ProtocolParser
	{
		/// <summary>Decodes a key whose first byte has already been taken from the stream.</summary>
		public static Key ReadKey(byte firstByte, Stream stream)
		{
			if (firstByte < 0x80)
				return new Key((uint)(firstByte >> 3), (Wire)(firstByte & 7));
			uint rest = ReadUInt32(stream);
			uint value = (rest << 7) | (uint)(firstByte & 0x7F);
			return new Key(value >> 3, (Wire)(value & 7));
		}

		/// <summary>Skips the value that follows the given key.</summary>
		public static void SkipKey(Stream stream, Key key)
		{
			switch (key.WireType)
			{
				case Wire.Varint:
					ReadUInt64(stream);
					return;
				case Wire.Fixed64:
					Skip(stream, 8);
					return;
				case Wire.LengthDelimited:
					Skip(stream, ReadUInt32(stream));
					return;
				case Wire.Fixed32:
					Skip(stream, 4);
					return;
				default:
					throw new NotSupportedException("Unknown wire type: " + key.WireType);
			}
		}

		static void Skip(Stream stream, long count)
		{
			if (stream.CanSeek)
			{
				if (stream.Position + count > stream.Length)
					throw new EndOfStreamException();
				stream.Seek(count, SeekOrigin.Current);
				return;
			}
			for (long i = 0; i < count; i++)
				if (stream.ReadByte() < 0)
					throw new EndOfStreamException();
		}

		public static ulong ReadUInt64(Stream stream)
		{
			ulong value = 0;
			for (int shift = 0; shift < 64; shift += 7)
			{
				int b = stream.ReadByte();
				if (b < 0)
					throw new EndOfStreamException();
				value |= (ulong)(b & 0x7F) << shift;
				if ((b & 0x80) == 0)
					return value;
			}
			throw new InvalidDataException("Varint longer than 10 bytes");
		}

		public static uint ReadUInt32(Stream stream)
		{
			ulong value = ReadUInt64(stream);
			if (value > uint.MaxValue)
				throw new InvalidDataException("Varint does not fit in 32 bits");
			return (uint)value;
		}

		public static void WriteUInt64(Stream stream, ulong value)
		{
			while (value >= 0x80)
			{
				stream.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			stream.WriteByte((byte)value);
		}

		public static void WriteUInt32(Stream stream, uint value)
		{
			WriteUInt64(stream, value);
		}

		public static bool ReadBool(Stream stream)
		{
			return ReadUInt64(stream) != 0;
		}

		public static void WriteBool(Stream stream, bool value)
		{
			stream.WriteByte(value ? (byte)1 : (byte)0);
		}

		/// <summary>A varint byte count followed by that many bytes.</summary>
		static byte[] ReadBytes(Stream stream)
		{
			uint length = ReadUInt32(stream);
			byte[] buffer = new byte[length];
			stream.ReadExactly(buffer, 0, buffer.Length);
			return buffer;
		}

		public static void WriteBytes(Stream stream, byte[] value)
		{
			WriteUInt32(stream, (uint)value.Length);
			stream.Write(value, 0, value.Length);
		}

		public static string ReadString(Stream stream)
		{
			return Encoding.UTF8.GetString(ReadBytes(stream));
		}
	}
}
