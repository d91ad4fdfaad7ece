/*
 * Exercises CityObjectsCollection with a small house MapObject: which batch a building's idle or
 * upgrade layer is drawn into, which building a map point hits, and how repeated updates and
 * RemoveOld keep or drop objects. DrawnSprites replaces a real sprite batch by recording each
 * sprite as text. The constructor registers the house sprite names in KHAWUIHelper.Sprites, and
 * Dispose clears them again. A last test builds world-map ground images from an atlas sprite.
 */
using System;
using System.Collections.Generic;
using dalbelix;
using dalbelix.animation;
using dalbelix.animation.bin;
using dalbelix.animation.info;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data.map;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map {
    /// <summary>A sprite batch that keeps what it was asked to draw.</summary>
    class DrawnSprites : SpriteBatch {
        /// <summary>
        /// One entry per sprite, formatted as name@x,y:depth.
        /// </summary>
        public List<string> drawn = new List<string>();

        public int AddSprite(string spriteName, Vector2 pos, int depth, UIWidget.Pivot pivot, UIBasicSprite.Flip flip, float rotationAngle) {
            drawn.Add(string.Format("{0}@{1},{2}:{3}", spriteName, pos.x, pos.y, depth));
            return 0;
        }
    }

    [Collection("Engine")]
    public class CityDrawingTests : IDisposable {
        const int Building = CityMapController.OP_TYPE_BUILDING;

        public CityDrawingTests() {
            PlayerLoop.Reset();
            foreach (var name in new[] { "house", "house_up_0", "house_up_1" })
                KHAWUIHelper.Sprites[name] = 0;
        }

        /// <summary>
        /// Clears the registry so the names don't reach other tests in the Engine collection.
        /// </summary>
        public void Dispose() {
            KHAWUIHelper.Sprites.Clear();
        }

        static Frame frame(string image, float x = 0, float y = 0) {
            return new Frame { ImageName = image, Position = new Vector2(x, y) };
        }

        /// <summary>
        /// The idle frame is offset by (3,4), and the clickable area spans x -20..20 and y 0..top
        /// around the object's position.
        /// </summary>
        static MapObject house(int top = 40) {
            var mo = new MapObject { Name = "house" };
            mo.Layers.Add(new Layer { Type = LayerType.Idle, Frames = new[] { frame("house", 3, 4) } });
            mo.Layers.Add(new Layer { Type = LayerType.Upgrade, FrameRate = 10, Frames = new[] { frame("house_up_0"), frame("house_up_1") } });
            mo.Areas.Add(new Rectangle { left = -20, right = 20, bottom = 0, top = top });
            return mo;
        }

        /// <summary>
        /// flashChanges is handed five batches; in these tests idle drawing lands in batch 1 and
        /// upgrade drawing in batch 2.
        /// </summary>
        static DrawnSprites[] batches() {
            return new[] { new DrawnSprites(), new DrawnSprites(), new DrawnSprites(), new DrawnSprites(), new DrawnSprites() };
        }

        [Fact]
        public void ABuildingIsDrawnWithTheLayersOfItsState() {
            var city = new CityObjectsCollection(5, 1);
            city.UpdateBuilding(house(), 7, new Vector2(100, 50), LayerType.Idle, Building);
            var lays = batches();
            city.flashChanges(3, lays);
            // The position plus the idle frame's offset gives 100+3 and 50+4.
            Assert.Equal(new[] { "house@103,54:50" }, lays[1].drawn);
            Assert.Empty(lays[2].drawn);

            city.UpdateBuilding(house(), 7, new Vector2(100, 50), LayerType.Upgrade, Building);
            Assert.True(city.DirtyRenderers.ContainsValue(1, 0));
            // One second at 10 frames per second; the test checks only the name prefix, not which
            // of the two frames is up.
            city.UpdateAnimation(1f);
            lays = batches();
            city.flashChanges(3, lays);
            Assert.Empty(lays[1].drawn);
            Assert.Single(lays[2].drawn);
            Assert.StartsWith("house_up_", lays[2].drawn[0]);
        }

        [Fact]
        public void AClickFindsTheFrontBuildingOfTheClickableTypes() {
            var city = new CityObjectsCollection(5, 1);
            city.UpdateBuilding(house(60), 7, new Vector2(0, 0), LayerType.Idle, Building);
            city.UpdateBuilding(house(), 8, new Vector2(10, -20), LayerType.Idle, Building);
            city.FullSortCityObjects();

            // (5,10) is inside both areas (7: x -20..20, y 0..60; 8: x -10..30, y -20..20), and
            // after the sort the hit is 8, the one placed lower.
            Assert.Equal(8, city.getObjectPositionByCoordsAndType(new Vector2(5, 10), new List<int> { Building }).Id);
            // (-15,30) lies only in building 7's area.
            Assert.Equal(7, city.getObjectPositionByCoordsAndType(new Vector2(-15, 30), new List<int> { Building }).Id);
            Assert.Null(city.getObjectPositionByCoordsAndType(new Vector2(5, 10), new List<int> { CityMapController.OP_TYPE_WALL }));
            // x 45 is past both right edges, 20 and 30.
            Assert.Null(city.getObjectPositionByCoordsAndType(new Vector2(45, 10), new List<int> { Building }));
        }

        [Fact]
        public void AnUpdateKeepsOneObjectPerBuildingAndDropsTheUnlisted() {
            var city = new CityObjectsCollection(5, 1);
            city.UpdateBuilding(house(), 7, new Vector2(0, 0), LayerType.Idle, Building);
            city.UpdateBuilding(house(), 8, new Vector2(0, 0), LayerType.Idle, Building);
            city.UpdateRoom(house(), 3, new Vector2(0, 0), LayerType.Idle, CityMapController.OP_TYPE_ROOM);
            // A second update of id 8 moves the same object instead of adding one, so the count
            // stays at three.
            city.UpdateBuilding(house(), 8, new Vector2(40, -20), LayerType.Idle, Building);
            Assert.Equal(3, city.Count);

            // Only id 8 is listed for the building type, so building 7 goes while 8 keeps its
            // moved position.
            city.RemoveOld(new Dictionary<int, List<int>> { { Building, new List<int> { 8 } } });
            Assert.Null(city.getObjectPositionByCityBuildingId(7));
            Assert.Equal(new Vector2(40, -20), city.getObjectPositionByCityBuildingId(8).Pos);
            Assert.Equal(2, city.getCityBuildingsList().Count);
        }

        [Fact]
        public void TheWorldMapBackgroundsAreMadeFromTheirSprites() {
            var atlas = new GameObject("Atlas").AddComponent<UIAtlas>();
            atlas.spriteList.Add(new UISpriteData { name = "l0_grass", width = 200, height = 100 });
            var helperObject = new GameObject("KHAWUIHelper");
            helperObject.SetActive(false);
            helperObject.AddComponent<KHAWUIHelper>().ListUIAtlas.Add(atlas);
            // Activated only after the atlas is in its list.
            helperObject.SetActive(true);

            var info = new DalbelixBinAnimation();
            info.MapL0Images.AddRange(new[] { "l0_missing", "l0_grass" });
            MapImage.init(info);
            // Index 1 names the sprite that is in the atlas, so the image takes that sprite's
            // 200x100 size.
            MapObject grass = 1.DecodeL0Image();
            helperObject.SetActive(false);

            Assert.Equal("l0_grass", grass.Name);
            Assert.Equal(new Vector2(200, 100), grass.PixelSize);
            // Index 0 names no atlas sprite, and the test expects the same object back as for
            // index 1.
            Assert.Same(grass, 0.DecodeL0Image());
        }
    }
}
