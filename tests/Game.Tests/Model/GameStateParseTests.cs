/*
 * Builds DynamicData pushes with FlatBuffers and feeds them to GameState.DynamicData, checking how
 * city and user rows reach the static citysList and usersList. Push assembles one buffer with a
 * single CmdInfo, whose mode and field filters decide whether rows are merged in or deleted. Each
 * test starts from empty lists.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Model {
    [Collection("Engine")]
    public class GameStateParseTests {
        /// <summary>
        /// The lists are static, so they are cleared for each test once a GameState component
        /// exists.
        /// </summary>
        public GameStateParseTests() {
            PlayerLoop.Reset();
            new GameObject("GameState").AddComponent<GameState>();
            GameState.citysList.Clear();
            GameState.usersList.Clear();
        }

        // One DynamicData push carrying cities (id, user id, name), optionally users, and a
        // CmdInfo with the given mode and field filters.
        static DynamicData Push(DynamicDataFieldModifiers mode, Dictionary<string, int[]> filters, (int id, int user, string name)[] cities, (int id, string login, int capital)[] users = null) {
            var b = new FlatBufferBuilder(512);
            var cityRows = cities.Select(c => {
                // Strings are created before StartCity because a FlatBuffers table can't be built
                // while another object is open.
                var name = b.CreateString(c.name);
                City.StartCity(b); City.AddId(b, c.id); City.AddUserId(b, c.user); City.AddName(b, name);
                return City.EndCity(b);
            }).ToArray();
            // With no users an empty user vector is still written.
            var userRows = (users ?? new (int, string, int)[0]).Select(u => {
                var login = b.CreateString(u.login);
                User.StartUser(b); User.AddId(b, u.id); User.AddLogin(b, login); User.AddCapital(b, u.capital);
                return User.EndUser(b);
            }).ToArray();
            var fields = (filters ?? new Dictionary<string, int[]>()).Select(f => {
                var fname = b.CreateString(f.Key);
                var values = CmdInfoField.CreateFValueVector(b, f.Value);
                CmdInfoField.StartCmdInfoField(b); CmdInfoField.AddFName(b, fname); CmdInfoField.AddFValue(b, values);
                return CmdInfoField.EndCmdInfoField(b);
            }).ToArray();
            var fieldVector = CmdInfo.CreateFieldsVector(b, fields);
            CmdInfo.StartCmdInfo(b); CmdInfo.AddType(b, mode); CmdInfo.AddFields(b, fieldVector);
            var cmd = DynamicData.CreateCmdInfoVector(b, new[] { CmdInfo.EndCmdInfo(b) });
            // The index always names City, and names User only when users were given.
            var index = new List<int> { (int)DALBELIXDataSources.City };
            if (users != null) index.Add((int)DALBELIXDataSources.User);
            var indexVector = DynamicData.CreateIndexVector(b, index.ToArray());
            var cityVector = DynamicData.CreateCityVector(b, cityRows);
            var userVector = DynamicData.CreateUserVector(b, userRows);
            DynamicData.StartDynamicData(b);
            DynamicData.AddIndex(b, indexVector); DynamicData.AddCmdInfo(b, cmd);
            DynamicData.AddCity(b, cityVector); DynamicData.AddUser(b, userVector);
            DynamicData.FinishDynamicDataBuffer(b, DynamicData.EndDynamicData(b));
            // SizedByteArray takes only the written part of the builder's buffer, which is then
            // read back as the root DynamicData.
            return DynamicData.GetRootAsDynamicData(new ByteBuffer(b.SizedByteArray()));
        }

        /// <summary>
        /// Both row types arrive in one push and are listed together in its index.
        /// </summary>
        [Fact]
        public void CityAndUserLandInTheirLists() {
            GameState.DynamicData(Push(DynamicDataFieldModifiers.Update, null,
                new[] { (7, 3, "Ashford") }, new[] { (3, "knight", 7) }));
            var city = Assert.Single(GameState.citysList);
            Assert.Equal((7, 3, "Ashford"), (city.Id, city.UserId, city.Name));
            var user = Assert.Single(GameState.usersList);
            Assert.Equal((3, "knight", 7), (user.Id, user.Login, user.Capital));
        }

        [Fact]
        public void UpdateReplacesByIdAndSkipsIdZero() {
            GameState.DynamicData(Push(DynamicDataFieldModifiers.Update, null, new[] { (7, 3, "Ashford"), (8, 3, "Brook") }));
            // City 7 is renamed in place, id 0 is dropped, and 9 is appended after 8.
            GameState.DynamicData(Push(DynamicDataFieldModifiers.Update, null, new[] { (7, 3, "Castle"), (0, 3, "Nowhere"), (9, 4, "Dale") }));
            Assert.Equal(new[] { "7 Castle", "8 Brook", "9 Dale" }, GameState.citysList.Select(c => c.Id + " " + c.Name));
        }

        [Theory]
        [InlineData(DynamicDataFieldModifiers.DeleteWithAnd, new[] { 7, 9 })]
        [InlineData(DynamicDataFieldModifiers.DeleteWithOr, new[] { 9 })]
        public void ConditionalDeleteRemovesMatchingRows(DynamicDataFieldModifiers mode, int[] left) {
            GameState.DynamicData(Push(DynamicDataFieldModifiers.Update, null, new[] { (7, 3, "A"), (8, 3, "B"), (9, 4, "C") }));
            // Filters user_id 3 and id 8 with no city rows: AND removes only city 8 (user 3 and id
            // 8), leaving 7 and 9; OR removes 7 and 8, leaving 9.
            GameState.DynamicData(Push(mode, new Dictionary<string, int[]> { { "user_id", new[] { 3 } }, { "id", new[] { 8 } } }, new (int, int, string)[0]));
            Assert.Equal(left, GameState.citysList.Select(c => c.Id));
        }
    }
}
