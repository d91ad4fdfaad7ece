using System;
using UnityEngine;
using dalbelix.animation;
using dalbelix.animation.bin;

namespace dalbelix.components
{
    /// <summary>
    /// Pointer input of a map (the city or the world map) and the map camera it drives. A press
    /// and release that travels no more than ClickThreshold screen pixels is a click; a longer
    /// travel drags the camera, which may glide on after release unless disableInertialScroll.
    /// The wheel zooms within ZoomingRange. Nothing is taken from the pointer while BaseBode is
    /// Automatic (a window covers the map). Events report points in world space; OnMove reports
    /// the camera position, the direction and the length of its last move.
    /// </summary>
    public class TouchController : MonoBehaviour
    {
        public const float ClickThreshold = 10f;
        /// <summary>
        /// Gliding speed falls by this factor of e each second.
        /// </summary>
        private const float InertiaDamping = 4f;
        private const float MinInertiaSpeed = 1f;
        /// <summary>
        /// A camera left beyond the soft border returns this factor of e faster each second.
        /// </summary>
        private const float BorderReturnRate = 8f;
        private const float ForcedZoomTime = 0.3f;

        public Camera MapCamera;

        /// <summary>
        /// x and y: the nearest and the farthest camera size, kept while the zoom is not forced (y 0:
        /// no limits); z: one wheel step, in percent of that range.
        /// </summary>
        public Vector4 ZoomingRange;

        public bool disableInertialScroll;

        public TouchControllerBaseMode BaseBode;

        /// <summary>
        /// Where the camera is (and goes, while moving). Code that moves the camera itself sets it
        /// too.
        /// </summary>
        public Vector3 CameraWorldPosition;

        public event Action<Vector3> OnClick;
        public event Action<Vector3> OnTouchDown;
        public event Action<Vector3> OnTouchUp;
        public event Action<Vector3> onMouseMove;
        public event Action<Vector3, Vector2, float> OnMove;

        private TouchControllerZoomingMode zoomingMode = TouchControllerZoomingMode.Interractive;

        private Poligon softBorder;
        private Poligon hardBorder;
        private Matrix4x4 localToWorld = Matrix4x4.identity;
        private Matrix4x4 worldToLocal = Matrix4x4.identity;

        private bool hasHardRect;
        private float rectXMin, rectXMax, rectYMin, rectYMax;

        private bool pressed;
        private bool dragging;
        private Vector3 pressScreen;
        private Vector3 lastScreen;
        private bool hasPointer;
        private Vector3 pointerScreen;
        private Vector3 velocity;

        private bool moving;
        private Vector3 moveFrom, moveTo;
        private float moveTime, moveElapsed;
        private Action moveDone;

        private float zoomFrom, zoomTo, zoomElapsed;
        private float sizeBeforeFixedZoom;
        private Action zoomDone;

        private void OnEnable()
        {
            if (null != MapCamera)
            {
                CameraWorldPosition = MapCamera.transform.position;
            }
        }

        private void OnDisable()
        {
            pressed = false;
            dragging = false;
            velocity = Vector3.zero;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            bool arrived = false;

            if (BaseBode == TouchControllerBaseMode.Interractive)
            {
                readInput();
            }

            if (moving)
            {
                moveElapsed += dt;
                float t = moveTime > 0f ? Mathf.Min(1f, moveElapsed / moveTime) : 1f;
                CameraWorldPosition = Vector3.Lerp(moveFrom, moveTo, t);
                arrived = t >= 1f;
            }
            else if (!pressed && velocity != Vector3.zero)
            {
                CameraWorldPosition += velocity * dt;
                velocity *= (float)Math.Exp(-InertiaDamping * dt);
                if (velocity.magnitude < MinInertiaSpeed)
                {
                    velocity = Vector3.zero;
                }
            }

            if (zoomingMode == TouchControllerZoomingMode.EnteringFixedZoom || zoomingMode == TouchControllerZoomingMode.LeavingFixedZoom)
            {
                zoomElapsed += dt;
                float t = Mathf.Min(1f, zoomElapsed / ForcedZoomTime);
                MapCamera.orthographicSize = Mathf.Lerp(zoomFrom, zoomTo, t);
                if (t >= 1f)
                {
                    zoomingMode = zoomingMode == TouchControllerZoomingMode.EnteringFixedZoom
                        ? TouchControllerZoomingMode.FixedZoom
                        : TouchControllerZoomingMode.Interractive;
                    Action done = zoomDone;
                    zoomDone = null;
                    if (null != done)
                    {
                        done();
                    }
                }
            }
            else if (zoomingMode == TouchControllerZoomingMode.Interractive && ZoomingRange.y > 0f && null != MapCamera)
            {
                MapCamera.orthographicSize = Mathf.Max(ZoomingRange.x, Mathf.Min(ZoomingRange.y, MapCamera.orthographicSize));
            }

            Vector3 local = worldToLocal.MultiplyPoint3x4(CameraWorldPosition);
            Vector2 kept = clampLocal(local, false);
            if (!pressed && !moving && null != softBorder)
            {
                Vector2 inside = softBorder.Clamp(kept);
                kept = Vector2.Lerp(kept, inside, 1f - (float)Math.Exp(-BorderReturnRate * dt));
                if ((kept - inside).magnitude < 0.5f)
                {
                    kept = inside;
                }
            }
            setLocal(local, kept);
            applyCamera();
            // The callback sees the camera (and OnMove's receivers) already at the target.
            if (arrived)
            {
                finishMove();
            }
        }

        /// <summary>
        /// The mouse (a single touch arrives as the mouse) is handed to the pointer methods.
        /// </summary>
        private void readInput()
        {
            Vector3 mouse = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                PointerDown(mouse);
            }
            PointerMove(mouse);
            if (Input.GetMouseButtonUp(0))
            {
                PointerUp(mouse);
            }
            float wheel = Input.mouseScrollDelta.y;
            if (wheel != 0f)
            {
                Zoom(wheel);
            }
        }

        private void PointerDown(Vector3 screenPosition)
        {
            if (BaseBode != TouchControllerBaseMode.Interractive)
                return;

            pressed = true;
            dragging = false;
            pressScreen = lastScreen = screenPosition;
            velocity = Vector3.zero;
            if (null != OnTouchDown)
            {
                OnTouchDown(ScreenToWorld(screenPosition));
            }
        }

        /// <summary>
        /// A new pointer position is reported; a pressed pointer that has left the click circle
        /// drags the camera so the map follows it.
        /// </summary>
        private void PointerMove(Vector3 screenPosition)
        {
            if (BaseBode != TouchControllerBaseMode.Interractive)
                return;
            if (hasPointer && pointerScreen == screenPosition)
                return;

            hasPointer = true;
            pointerScreen = screenPosition;
            if (null != onMouseMove)
            {
                onMouseMove(ScreenToWorld(screenPosition));
            }

            if (!pressed)
                return;
            if (!dragging && (screenPosition - pressScreen).magnitude > ClickThreshold)
            {
                dragging = true;
            }
            if (dragging && !moving)
            {
                Vector3 delta = (lastScreen - screenPosition) * worldPerPixel();
                delta.z = 0f;
                CameraWorldPosition += delta;
                float dt = Time.deltaTime;
                velocity = dt > 0f ? delta / dt : Vector3.zero;
            }
            lastScreen = screenPosition;
        }

        private void PointerUp(Vector3 screenPosition)
        {
            if (!pressed)
                return;

            PointerMove(screenPosition);
            pressed = false;
            Vector3 world = ScreenToWorld(screenPosition);
            if (null != OnTouchUp)
            {
                OnTouchUp(world);
            }
            if (!dragging)
            {
                if (null != OnClick)
                {
                    OnClick(world);
                }
            }
            else if (disableInertialScroll)
            {
                velocity = Vector3.zero;
            }
            dragging = false;
        }

        /// <summary>
        /// Positive steps bring the camera nearer. Only while the zoom is not forced.
        /// </summary>
        private void Zoom(float steps)
        {
            if (BaseBode != TouchControllerBaseMode.Interractive || zoomingMode != TouchControllerZoomingMode.Interractive)
                return;

            float size = MapCamera.orthographicSize - steps * (ZoomingRange.y - ZoomingRange.x) * ZoomingRange.z / 100f;
            MapCamera.orthographicSize = Mathf.Max(ZoomingRange.x, Mathf.Min(ZoomingRange.y, size));
        }

        /// <summary>
        /// World units per screen pixel: the camera sees twice its size from bottom to top.
        /// </summary>
        private float worldPerPixel()
        {
            return 2f * MapCamera.orthographicSize / Mathf.Max(1, Screen.height);
        }

        private Vector3 ScreenToWorld(Vector3 screenPosition)
        {
            float k = worldPerPixel();
            return new Vector3(CameraWorldPosition.x + (screenPosition.x - Screen.width / 2f) * k,
                CameraWorldPosition.y + (screenPosition.y - Screen.height / 2f) * k,
                CameraWorldPosition.z);
        }

        /// <summary>
        /// soft: the outline the camera centre rests in (it may be dragged beyond, up to hard, and
        /// returns after release); both are in the map's local pixels.
        /// </summary>
        public void SetBorders(Poligon soft, Poligon hard, Matrix4x4 localToWorld)
        {
            softBorder = soft;
            hardBorder = hard;
            this.localToWorld = localToWorld;
            worldToLocal = localToWorld.inverse;
        }

        /// <summary>
        /// The map's extent in local pixels: the whole view is kept inside it (or centred on it when
        /// the view is the larger).
        /// </summary>
        public void SetHardBorder(float xMin, float xMax, float yMin, float yMax)
        {
            hasHardRect = true;
            rectXMin = xMin;
            rectXMax = xMax;
            rectYMin = yMin;
            rectYMax = yMax;
        }

        /// <summary>
        /// Puts the camera back inside the hard limits now (after a change of screen size);
        /// immediately also puts it inside the soft border at once instead of gliding back.
        /// </summary>
        public void checkHardBounds(bool immediately)
        {
            Vector3 local = worldToLocal.MultiplyPoint3x4(CameraWorldPosition);
            setLocal(local, clampLocal(local, immediately));
            applyCamera();
        }

        private Vector2 clampLocal(Vector2 p, bool intoSoft)
        {
            if (null != hardBorder)
            {
                p = hardBorder.Clamp(p);
            }
            if (intoSoft && null != softBorder)
            {
                p = softBorder.Clamp(p);
            }
            if (hasHardRect && null != MapCamera)
            {
                Vector3 c = worldToLocal.MultiplyPoint3x4(CameraWorldPosition);
                Vector3 top = worldToLocal.MultiplyPoint3x4(CameraWorldPosition + Vector3.up * MapCamera.orthographicSize);
                float halfH = (top - c).magnitude;
                float halfW = halfH * Screen.width / Mathf.Max(1, Screen.height);
                p.x = clampSpan(p.x, rectXMin + halfW, rectXMax - halfW);
                p.y = clampSpan(p.y, rectYMin + halfH, rectYMax - halfH);
            }
            return p;
        }

        private static float clampSpan(float v, float min, float max)
        {
            if (min > max)
            {
                return (min + max) / 2f;
            }
            return Mathf.Max(min, Mathf.Min(max, v));
        }

        private void setLocal(Vector3 local, Vector2 kept)
        {
            if (kept.x != local.x || kept.y != local.y)
            {
                float z = CameraWorldPosition.z;
                CameraWorldPosition = localToWorld.MultiplyPoint3x4(new Vector3(kept.x, kept.y, local.z));
                CameraWorldPosition.z = z;
            }
        }

        /// <summary>
        /// Moves the camera to CameraWorldPosition and reports the move.
        /// </summary>
        private void applyCamera()
        {
            if (null == MapCamera)
                return;
            Vector3 from = MapCamera.transform.position;
            if (from == CameraWorldPosition)
                return;
            MapCamera.transform.position = CameraWorldPosition;
            if (null != OnMove)
            {
                Vector2 step = CameraWorldPosition - from;
                OnMove(CameraWorldPosition, step.normalized, step.magnitude);
            }
        }

        /// <summary>
        /// Brings the city tile to the view centre over time seconds, then calls callback;
        /// keepInBounds keeps the target inside the borders.
        /// </summary>
        public void MoveViewPortToTile(Vector2 tile, float time, Action callback, bool keepInBounds)
        {
            moveToLocal(ObjectsCollectionExt.CityTileCenter(tile), time, callback, keepInBounds);
        }

        public void MoveGlobalMapToTile(Vector2 tile, float time, Action callback, bool keepInBounds)
        {
            moveToLocal(ObjectsCollectionExt.MapTileCenter(tile), time, callback, keepInBounds);
        }

        private void moveToLocal(Vector3 local, float time, Action callback, bool keepInBounds)
        {
            Vector2 target = keepInBounds ? clampLocal(local, true) : (Vector2)local;
            Vector3 world = localToWorld.MultiplyPoint3x4(new Vector3(target.x, target.y, 0f));
            world.z = CameraWorldPosition.z;

            velocity = Vector3.zero;
            moving = true;
            moveFrom = CameraWorldPosition;
            moveTo = world;
            moveTime = time;
            moveElapsed = 0f;
            moveDone = callback;
            if (time <= 0f)
            {
                CameraWorldPosition = world;
                applyCamera();
                finishMove();
            }
        }

        private void finishMove()
        {
            moving = false;
            Action done = moveDone;
            moveDone = null;
            if (null != done)
            {
                done();
            }
        }

        /// <summary>
        /// Brings the camera to the nearest size and holds it there (the wheel is ignored) until
        /// ForceZoomOut; callback runs when the zoom is reached.
        /// </summary>
        public void ForceZoomIn(Action callback)
        {
            if (zoomingMode == TouchControllerZoomingMode.FixedZoom)
            {
                if (null != callback)
                    callback();
                return;
            }
            if (zoomingMode == TouchControllerZoomingMode.Interractive)
            {
                sizeBeforeFixedZoom = MapCamera.orthographicSize;
            }
            startZoom(TouchControllerZoomingMode.EnteringFixedZoom, ZoomingRange.x, callback);
        }

        /// <summary>
        /// Returns the camera to the size it had before ForceZoomIn and gives the zoom back to the
        /// player; callback runs when that size is reached.
        /// </summary>
        public void ForceZoomOut(Action callback)
        {
            if (zoomingMode == TouchControllerZoomingMode.Interractive)
            {
                if (null != callback)
                    callback();
                return;
            }
            startZoom(TouchControllerZoomingMode.LeavingFixedZoom, sizeBeforeFixedZoom, callback);
        }

        private void startZoom(TouchControllerZoomingMode mode, float size, Action callback)
        {
            zoomingMode = mode;
            zoomFrom = MapCamera.orthographicSize;
            zoomTo = size;
            zoomElapsed = 0f;
            zoomDone = callback;
        }
    }
}
