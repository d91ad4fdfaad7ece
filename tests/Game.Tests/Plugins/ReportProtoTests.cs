/*
 * Round-trips battle and report records through the protobuf serializers and checks that the
 * fields survive. It also checks that fields the reader does not know are skipped. Battle builds a
 * record with varied content, which both round-trip tests reuse.
 */
using System.Collections.Generic;
using System.IO;
using com.synelix.proto;
using SilentOrbit.ProtocolBuffers;
using Xunit;

namespace Game.Tests.Plugins
{
	public class ReportProtoTests
	{
		/// <summary>
		/// The defender's id is a parameter so records in a list can be told apart. The negative
		/// Gold, the non-ASCII name and the two empty materials entries cover signed varints, UTF-8
		/// text and repeated empty messages.
		/// </summary>
		static BattleRecord Battle(int id, int defenderUserId)
		{
			return new BattleRecord {
				Id = id, Time = 1700000000L, WonSide = 1, HouseOfShadowLevel = 3,
				GainRes = new ResourceRecord { Wood = 120, Gold = -5 },
				WasRes = new ResourceRecord { Food = 900 },
				Attacker = new BattleRecordMember { CityId = 11, Points = 40, Info = new UserReportDetail { UserId = 7, UserName = "Ann" } },
				Defender = new BattleRecordMember { CityId = 12, Info = new UserReportDetail { UserId = defenderUserId, UserName = "Bör" } },
				ReceivedMaterials = new List<BattleReceivedMaterials> { new BattleReceivedMaterials(), new BattleReceivedMaterials() }
			};
		}

		[Fact]
		public void BattleReportRoundTrip()
		{
			BattleRecord read = BattleRecord.Deserialize(BattleRecord.SerializeToBytes(Battle(5, 8)));

			Assert.Equal(5, read.Id);
			Assert.Equal(1700000000L, read.Time);
			Assert.Equal(3, read.HouseOfShadowLevel);
			Assert.Equal(-5, read.GainRes.Gold);
			Assert.Equal(900, read.WasRes.Food);
			Assert.Equal(40, read.Attacker.Points);
			Assert.Equal("Bör", read.Defender.Info.UserName);
			// Empty messages still count as list items, so both entries come back.
			Assert.Equal(2, read.ReceivedMaterials.Count);
		}

		[Fact]
		public void ReportRecordWithBattlesRoundTrip()
		{
			UserReportRecord report = new UserReportRecord {
				ReportId = 301, Type = 2, Time = 1700000100L, Winner = 1, WonSide = 1,
				AttackerInfo = new UserReportDetail { UserId = 7, UserName = "Ann", ClanId = 4 },
				DefenderInfo = new UserReportDetail { UserId = 8, CityName = "Hold", MapCoords = 70123 },
				BattleRecords = new List<BattleRecord> { Battle(5, 8), Battle(6, 9) },
				ResourceRecord = new ResourcePointRecord { Capacity = 5000 }
			};

			UserReportRecord read = UserReportRecord.Deserialize(report.toByteArray());

			Assert.Equal(301, read.getReportId());
			Assert.Equal(2, read.getType());
			Assert.Equal(1700000100L, read.getTime());
			Assert.Equal(1, read.getWinner());
			Assert.Equal("Ann", read.getAttackerInfo().UserName);
			Assert.Equal(70123, read.getDefenderInfo().MapCoords);
			// Repeated records keep their order, giving defender ids 8 then 9.
			Assert.Equal(new[] { 8, 9 }, read.getBattleRecords().ConvertAll(b => b.Defender.Info.UserId));
			Assert.Equal(5000, read.ResourceRecord.Capacity);
			// A message field that was never set reads back as null.
			Assert.Null(read.TradeRecord);
			Assert.False(read._hasRead);
		}

		/// <summary>
		/// Fields of a newer sender (multi-byte keys, every wire type) are skipped and the known ones
		/// after them still read.
		/// </summary>
		[Fact]
		public void UnknownFieldsAreSkipped()
		{
			MemoryStream ms = new MemoryStream();
			// The key is 100 << 3 | 0 = 800, which needs two varint bytes. ulong.MaxValue then
			// takes ten bytes.
			ProtocolParser.WriteUInt32(ms, (100u << 3) | (uint)Wire.Varint);
			ProtocolParser.WriteUInt64(ms, ulong.MaxValue);
			// The key is 162, which takes two bytes, and the 300-byte length prefix also takes two
			// bytes.
			ProtocolParser.WriteUInt32(ms, (20u << 3) | (uint)Wire.LengthDelimited);
			ProtocolParser.WriteBytes(ms, new byte[300]);
			// The keys 133 and 137 are each two bytes long, followed by raw bodies of 4 and 8
			// bytes.
			ProtocolParser.WriteUInt32(ms, (16u << 3) | (uint)Wire.Fixed32);
			ms.Write(new byte[4], 0, 4);
			ProtocolParser.WriteUInt32(ms, (17u << 3) | (uint)Wire.Fixed64);
			ms.Write(new byte[8], 0, 8);
			// The known fields come after all the unknown ones, so reading them proves each
			// unknown field was skipped by exactly its length.
			byte[] known = new UserReportRecord { ReportId = 9, Type = 13 }.toByteArray();
			ms.Write(known, 0, known.Length);

			UserReportRecord read = UserReportRecord.Deserialize(ms.ToArray());

			Assert.Equal(9, read.ReportId);
			Assert.Equal(13, read.Type);
		}
	}
}
