using System.Collections.Generic;
using dalbelix.communication;
using dalbelix.data;
using dalbelix.data.model;
using MessagePack;
using MessagePack.Resolvers;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>World-map data in MessagePack, read back and fed to the map collections.</summary>
    [Collection("Engine")]
    public class MapDataTests
    {
        [Fact]
        public void MapResponseRoundTripsAndItsCollectionsTakeOnlyTheNextChange()
        {
            MessagePackSetup.Register();
            var sent = new MapResponseMP
            {
                Type = GameState.L2_RESET,
                Cells = new[] { new MapCellMP { X = 3, Y = 4, ImageId = 7 } },
                Sectors = new Dictionary<int, MapSectorMP[]> { { 12, new[] { new MapSectorMP { Id = 1, X = 2, Y = 3, ImageId = 9, Hidden = true } } } },
                Collections = new MapCollections
                {
                    CityNames = new Dictionary<int, string> { { 7, "Ashford" } },
                    Versions = new MapVersionsMP { CityNames = 4 },
                    CityNamesChanges = new[] { new MapChange { Key = GameState.change_type_city_names, Version = 5, Id = 8, Value = "Brook" } },
                },
            };
            MapResponseMP got = MessagePackSerializer.Deserialize<MapResponseMP>(MessagePackSerializer.Serialize(sent, CompositeResolver.Instance), CompositeResolver.Instance);
            MapCellMP cell = Assert.Single(got.Cells);
            Assert.Equal((3, 4, 7), (cell.X, cell.Y, cell.ImageId));
            MapSectorMP sector = Assert.Single(got.Sectors[12]);
            // Inverted is never set on the sent sector, so it reads back as its default, false.
            Assert.Equal((1, 2, 3, 9, true, false), (sector.Id, sector.X, sector.Y, sector.ImageId, sector.Hidden, sector.Inverted));

            // GameState is static and other tests may have filled it, so the collections and city
            // names are emptied first.
            GameState.ClearMapCollections();
            GameState.city_names.Clear();
            Assert.True(GameState.ParseMapResponse(got));
            Assert.Equal(5, GameState.getMapVersion(GameState.change_type_city_names));
            // Version 7 skips 6, so this change is refused and Id 7 keeps its name; 6 follows 5
            // and is taken.
            Assert.False(GameState.ParseMapChange(new MapChange { Key = GameState.change_type_city_names, Version = 7, Id = 7, Value = "Castle" }));
            Assert.True(GameState.ParseMapChange(new MapChange { Key = GameState.change_type_city_names, Version = 6, Id = 7, Value = "Castle" }));
            // Castle replaced Ashford under Id 7; Brook came from the response's own change list.
            Assert.Equal(new[] { "Castle", "Brook" }, new[] { GameState.city_names[7], GameState.city_names[8] });
        }
    }
}
