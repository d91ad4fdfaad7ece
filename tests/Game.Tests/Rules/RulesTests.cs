/*
 * Builds single FlatBuffers rows with Row, then checks the troop speed bonus sum, the building
 * lookup by level and type, and transliteration. The tests fill GameState and GameStateStatic maps
 * and clear them again afterwards.
 */
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using Xunit;

namespace Game.Tests.Rules
{
    /// <summary>
    /// The bonus maths and the int/string helpers, through the code that calls them. They share
    /// GameState's static maps, so they run one at a time.
    /// </summary>
    [Collection("GameState")]
    public class RulesTests
    {
        /// <summary>
        /// Writes one table with no identifier. Finish puts the root offset at Position, and adding
        /// it to Position gives the table's start, where the row is placed.
        /// </summary>
        static T Row<T>(System.Action<FlatBufferBuilder> fields) where T : struct, IFlatbufferObject
        {
            var b = new FlatBufferBuilder(64);
            // 30 is the number of field slots reserved, which has to cover every field index that
            // fields writes.
            b.StartTable(30);
            fields(b);
            b.Finish(b.EndTable());
            var row = new T();
            row.__init(b.DataBuffer.GetInt(b.DataBuffer.Position) + b.DataBuffer.Position, b.DataBuffer);
            return row;
        }

        [Fact]
        public void TroopSpeedBonusSumsThePlayersBonusesOfItsTypes()
        {
            // The maps are static and shared, so they are cleared before use and again at the end.
            GameState.activeUserBonuses.Clear();
            GameState.vipBonuses.Clear();
            GameState.heroDynamicBonuses.Clear();
            GameState.activeUserBonuses[165] = 0.10;   // every troop
            GameState.vipBonuses[140] = 0.02;          // infantry (FType 1)
            GameState.heroDynamicBonuses[140] = 0.05;  // the hero's, counted for the troop's own speed
            GameState.activeUserBonuses[156] = 0.50;   // cavalry: not this troop's
            Troop infantry = Row<Troop>(b => Troop.AddFType(b, 1));

            // The sum is 0.10 + 0.02 + 0.05 = 0.17. The 0.50 cavalry bonus is not counted for an
            // infantry troop.
            Assert.Equal(0.17f, infantry.getSpeedBonus(), 4);
            GameState.activeUserBonuses.Clear();
            GameState.vipBonuses.Clear();
            GameState.heroDynamicBonuses.Clear();
        }

        [Fact]
        public void ReportBuildingsAreFoundByLevelAndType()
        {
            GameStateStatic.buildingsDict.Clear();
            GameStateStatic.buildingsDict[1] = Row<Building>(b => { Building.AddId(b, 1); Building.AddFType(b, 9); Building.AddLevel(b, 2); Building.AddSortType(b, 4); });
            GameStateStatic.buildingsDict[2] = Row<Building>(b => { Building.AddId(b, 2); Building.AddFType(b, 9); Building.AddLevel(b, 3); });

            // Level 2 of type 9 is row 1, which is the only row with SortType 4.
            Assert.Equal(4, 2.getBuildingByLevelAndType(9).SortType);
            // There is no level 5 row, so the lookup is expected to return a row with no valid id.
            Assert.True(5.getBuildingByLevelAndType(9).Id < 1);
            GameStateStatic.buildingsDict.Clear();
        }

        [Fact]
        public void CyrillicNamesAreTransliteratedOutsideRussian()
        {
            Localization.language = "English";
            // Under English, Щ is expected to become "Sh" and each other letter to map singly,
            // giving "Shuka".
            Assert.Equal("Shuka", "Щука".translitString());
        }
    }
}
