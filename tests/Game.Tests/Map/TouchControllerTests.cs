/*
 * Drives a TouchController through the engine's mouse input, one 0.1 s frame per step, and checks
 * clicks, drags, border limits, wheel zoom and moving the camera to a tile. Each test builds a
 * fresh controller with the camera at orthographic size 1 and inertial scroll off. press, moveTo
 * and release each set the pointer and run one frame, while the constructor's handlers collect
 * click points and count move events.
 */
using System.Collections.Generic;
using dalbelix.animation.bin;
using dalbelix.components;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map {
    /// <summary>The map's pointer, given through the engine's mouse: the screen is 1280x720, so at
    /// camera size 1 a pixel is 1/360 unit.</summary>
    [Collection("Engine")]
    public class TouchControllerTests {
        readonly TouchController touch;
        readonly List<Vector3> clicks = new List<Vector3>();
        int moves;

        /// <summary>
        /// The released button is run through one frame at the centre before the controller exists,
        /// so its first frame starts with no press held.
        /// </summary>
        public TouchControllerTests() {
            PlayerLoop.Reset();
            Input.SetMouseButton(0, false);
            Input.mousePosition = new Vector3(640, 360);
            PlayerLoop.RunFrame(0.1f);
            touch = new GameObject("CityMap").AddComponent<TouchController>();
            touch.MapCamera.orthographicSize = 1f;
            // Without inertia the camera stops where the drag ends, so positions can be asserted
            // right after release.
            touch.disableInertialScroll = true;
            touch.OnClick += p => clicks.Add(p);
            touch.OnMove += (p, direction, distance) => moves++;
        }

        void press(float x, float y) {
            Input.mousePosition = new Vector3(x, y);
            Input.SetMouseButton(0, true);
            PlayerLoop.RunFrame(0.1f);
        }

        void moveTo(float x, float y) {
            Input.mousePosition = new Vector3(x, y);
            PlayerLoop.RunFrame(0.1f);
        }

        void release(float x, float y) {
            Input.mousePosition = new Vector3(x, y);
            Input.SetMouseButton(0, false);
            PlayerLoop.RunFrame(0.1f);
        }

        [Fact]
        public void AShortPressIsAClickAtThatPointOfTheMap() {
            press(640, 360);
            release(649, 360);

            Assert.Single(clicks);
            // A 9 pixel move still counts as a click, reported 9/360 units from the centre.
            Assert.Equal(9f / 360f, clicks[0].x, 4);
            Assert.Equal(Vector3.zero, touch.MapCamera.transform.position);
            Assert.Equal(0, moves);
        }

        [Fact]
        public void ALongerPressDragsTheMapWithThePointerAndIsNoClick() {
            press(640, 360);
            moveTo(700, 360);
            release(712, 396);

            Assert.Empty(clicks);
            // The camera moves against the pointer: 72 pixels right gives -72/360 = -0.2, and 36
            // pixels up gives -0.1.
            Assert.Equal(-0.2f, touch.MapCamera.transform.position.x, 4);
            Assert.Equal(-0.1f, touch.MapCamera.transform.position.y, 4);
            // One move event for each frame in which the pointer moved.
            Assert.Equal(2, moves);
        }

        [Fact]
        public void WhileAWindowCoversTheMapThePointerIsIgnored() {
            touch.BaseBode = TouchControllerBaseMode.Automatic;
            press(640, 360);
            release(640, 360);
            Assert.Empty(clicks);
        }

        [Fact]
        public void TheCameraIsDraggedUpToTheHardBorderAndReturnsInsideTheSoftOne() {
            // The city's outlines (CityMapController.CreateMap): soft = the map, hard = wider.
            var soft = Poligon.Rect(new Vector3(-100, 100), new Vector3(100, 100), new Vector3(100, -100), new Vector3(-100, -100));
            soft.SetEdgeNormale(0, new Vector2(0, 1));
            soft.SetEdgeNormale(1, new Vector2(1, 0));
            soft.SetEdgeNormale(2, new Vector2(0, -1));
            soft.SetEdgeNormale(3, new Vector2(-1, 0));
            var hard = Poligon.Rect(new Vector3(-200, 150), new Vector3(200, 150), new Vector3(200, -150), new Vector3(-200, -150));
            // The wider outline reuses the map's outward normals, in the order top, right, bottom,
            // left.
            for (int i = 0; i < 4; i++)
                hard.SetEdgeNormale(i, soft.norms[i]);
            touch.SetBorders(soft, hard, Matrix4x4.identity);
            // At size 360 one screen pixel is one map unit.
            touch.MapCamera.orthographicSize = 360f;

            press(640, 360);
            moveTo(300, 380);
            // The pointer moved 340 left and 20 up, so the camera would go to (340,-20); x stops
            // at the hard border's 200.
            Assert.Equal(200f, touch.MapCamera.transform.position.x, 3);
            Assert.Equal(-20f, touch.MapCamera.transform.position.y, 3);

            release(300, 380);
            for (int i = 0; i < 20; i++)
                PlayerLoop.RunFrame(0.1f);
            // Two seconds after release x has come back to the soft border's 100, while y was
            // already inside and stays.
            Assert.Equal(100f, touch.MapCamera.transform.position.x, 3);
            Assert.Equal(-20f, touch.MapCamera.transform.position.y, 3);
        }

        [Fact]
        public void TheWheelZoomsWithinTheRangeUntilTheZoomIsForced() {
            // The city's range: sizes 0.7 to 1.2, a wheel step is 35% of that.
            touch.ZoomingRange = new Vector4(0.7f, 1.2f, 35f, 36f);
            Input.Scroll(new Vector2(0, 1));
            PlayerLoop.RunFrame(0.1f);
            // Starting from size 1, one step in is 0.35 × (1.2 − 0.7) = 0.175, giving 0.825.
            Assert.Equal(0.825f, touch.MapCamera.orthographicSize, 4);
            Input.Scroll(new Vector2(0, -5));
            PlayerLoop.RunFrame(0.1f);
            // Five steps out would reach 1.7, which is clamped to the 1.2 top.
            Assert.Equal(1.2f, touch.MapCamera.orthographicSize, 4);

            bool zoomedOut = false;
            touch.ForceZoomIn(null);
            for (int i = 0; i < 5; i++)
                PlayerLoop.RunFrame(0.1f);
            Input.Scroll(new Vector2(0, -1));
            PlayerLoop.RunFrame(0.1f);
            // After the forced zoom in the wheel is ignored, so the size stays at the range's
            // bottom.
            Assert.Equal(0.7f, touch.MapCamera.orthographicSize, 4);

            touch.ForceZoomOut(() => zoomedOut = true);
            for (int i = 0; i < 5; i++)
                PlayerLoop.RunFrame(0.1f);
            Assert.True(zoomedOut);
            Assert.Equal(1.2f, touch.MapCamera.orthographicSize, 4);
        }

        [Fact]
        public void MovingToACityTileCallsBackWithTheCameraThere() {
            Vector3 cameraAtCallback = Vector3.one;
            touch.MoveViewPortToTile(new Vector2(2, 1), 0.5f, () => cameraAtCallback = touch.MapCamera.transform.position, true);
            PlayerLoop.RunFrame(0.1f);
            // After 0.1 s of the 0.5 s move the callback has not run yet.
            Assert.Equal(Vector3.one, cameraAtCallback);
            for (int i = 0; i < 5; i++)
                PlayerLoop.RunFrame(0.1f);
            // It runs once the move is over and sees the camera at the tile's position.
            Assert.Equal(new Vector3(19, -40, 0), cameraAtCallback);
        }
    }
}
