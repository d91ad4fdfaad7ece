/*
 * Builds FlatBuffers answers in memory and checks what GameStateStatic.Parse makes of them, along
 * with the zero values of the Defaults tables. Answer either writes a full answer or one whose
 * root table has no fields at all. The parse test then reads the results back through
 * GameStateStatic's static dictionaries, its science trees and its Versions field. Those statics
 * keep whatever the last successful Parse left in them.
 */
using System.Linq;
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using Xunit;

namespace Game.Tests.Model {
    public class StaticDataTests {
        // Buildings (id, type, level), sciences (id, type) and science restrictions
        // (science id, restriction type, value) in one get_static answer.
        static StaticDataVersions Answer(bool withStaticData) {
            // The 512-byte starting size only sets the first allocation, because FlatBufferBuilder
            // grows its buffer as needed.
            var b = new FlatBufferBuilder(512);
            Offset<StaticDataVersions> root;
            // With no static data, the root table carries neither StaticData nor version bytes,
            // and Parse is expected to refuse it.
            if (!withStaticData) {
                StaticDataVersionsBuilder.StartStaticDataVersions(b);
                root = StaticDataVersionsBuilder.EndStaticDataVersions(b);
            } else {
                // Each building tuple is (id, type, level), so building 6 has level 2, which the
                // parse test reads back.
                var building = new[] { (5, 2, 1), (6, 2, 2) }.Select(x => {
                    Building.StartBuilding(b); Building.AddId(b, x.Item1); Building.AddFType(b, x.Item2); Building.AddLevel(b, x.Item3);
                    return Building.EndBuilding(b);
                }).ToArray();
                var science = new[] { (11, 1), (12, 2) }.Select(x => {
                    Science.StartScience(b); Science.AddId(b, x.Item1); Science.AddFType(b, x.Item2);
                    return Science.EndScience(b);
                }).ToArray();
                // Every child table and vector has to be finished before StaticData is started,
                // because a FlatBufferBuilder cannot build one table while another is still open.
                ScienceRestriction.StartScienceRestriction(b);
                ScienceRestriction.AddScienceId(b, 12); ScienceRestriction.AddFType(b, 5); ScienceRestriction.AddValue(b, 103);
                var restriction = new[] { ScienceRestriction.EndScienceRestriction(b) };
                var buildings = StaticData.CreateBuildingVector(b, building);
                var sciences = StaticData.CreateScienceVector(b, science);
                var restrictions = StaticData.CreateScienceRestrictionVector(b, restriction);
                StaticData.StartStaticData(b);
                StaticData.AddBuilding(b, buildings); StaticData.AddScience(b, sciences); StaticData.AddScienceRestriction(b, restrictions);
                var data = StaticData.EndStaticData(b);
                // The version bytes vector is written before StartStaticDataVersions for the same
                // reason.
                var versions = StaticDataVersionsBuilder.CreateStaticVersionsBytesVector(b, new byte[] { 4, 2 });
                StaticDataVersionsBuilder.StartStaticDataVersions(b);
                StaticDataVersionsBuilder.AddStaticData(b, data); StaticDataVersionsBuilder.AddStaticVersionsBytes(b, versions);
                root = StaticDataVersionsBuilder.EndStaticDataVersions(b);
            }
            // Finishing writes the file identifier, which the assertion below checks before the
            // root is read.
            StaticDataVersionsBuilder.FinishStaticDataVersionsBuffer(b, root);
            var bb = new ByteBuffer(b.SizedByteArray());
            Assert.True(StaticDataVersions.StaticDataVersionsBufferHasIdentifier(bb));
            return StaticDataVersions.GetRootAsStaticDataVersions(bb);
        }

        [Fact]
        public void ParseFillsTablesTreesAndVersions() {
            Assert.True(GameStateStatic.Parse(Answer(true)));
            Assert.Equal(new[] { 5, 6 }, GameStateStatic.buildingsDict.Keys.OrderBy(k => k));
            Assert.Equal(2, GameStateStatic.buildingsDict[6].Level);
            Assert.Equal(2, GameStateStatic.sciencesDict[12].FType);
            // With sciences of types 1 and 2 and one restriction on science 12 (type 2), the tree
            // is expected to lead from type 1 to type 2, and the reverse tree from 2 back to 1.
            Assert.Equal(new[] { 2 }, GameStateStatic.staticScienceTree[1]);
            Assert.Equal(new[] { 1 }, GameStateStatic.staticScienceTreeReverse[2]);
            Assert.Equal(new byte[] { 4, 2 }, GameStateStatic.Versions);
        }

        [Fact]
        public void AnswerWithoutStaticDataIsRefused() {
            Assert.False(GameStateStatic.Parse(Answer(false)));
        }

        [Fact]
        public void DefaultsReadAsDefaults() {
            // Each default table is expected to read zeros, nulls and absent optionals, as an
            // empty FlatBuffers table would.
            Assert.Equal((0, null, 0f), (Defaults.City.Id, Defaults.City.Name, Defaults.City.StoreFood));
            Assert.False(Defaults.PremiumItems.Awards.HasValue);
            Assert.Equal(0, Defaults.DynamicData.IndexLength);
        }
    }
}
