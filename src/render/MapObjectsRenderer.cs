/*
 * Runs the same per-frame flow as the city renderer, but for a MapObjectsCollection, with the
 * animation gated by activeMask: bit 2 decides whether the clock advances, while FlashChanges gets
 * the full mask every frame.
 */
using UnityEngine;
using System;

using dalbelix.animation;

namespace dalbelix.render
{
    [RequireComponent(typeof(dalbelix.components.AtlasRenderer))]
    public class MapObjectsRenderer : MonoBehaviour
    {
        private const double IDLE_RUN_C = 30d;
        private const int CLIP_COUNT_C = 5;

        private dalbelix.components.AtlasRenderer mPanel;

        public MapObjectsCollection objectsCollection;

        public int activeMask;

        private float animationTime;

        void Start()
        {
            mPanel = GetComponent<dalbelix.components.AtlasRenderer>();

            // A mask left at 0 becomes 3, setting bits 1 and 2, so animation is on by default; a
            // nonzero mask is kept as given.
            if (0 == activeMask)
                activeMask = 1 + 2;

            System.Random rand = new System.Random();
            animationTime = (float)(IDLE_RUN_C * rand.NextDouble());


            objectsCollection = new MapObjectsCollection(CLIP_COUNT_C, dalbelix.components.KHAWUIHelper.AtlasCount);
            objectsCollection.Clear();
        }

        void Update()
        {
            if (null == mPanel)
                return;

            // With bit 2 clear, the clock and the collection's animation stay at their last time
            // and resume from there when the bit is set again.
            if (0 != (activeMask & 2))
            {
                animationTime += Time.deltaTime;
                objectsCollection.UpdateAnimation(animationTime);
            }

            mPanel.FlashChanges(activeMask, objectsCollection);
        }

        void OnEnable()
        {
            if (null != mPanel)
            {
                GameObject go = dalbelix.components.RenderAtlas.RenderHelper.LayerRoot(mPanel);
                if (null != go)
                    go.SetActive(true);
                mPanel.enabled = true;
            }
        }

        void OnDisable()
        {
            if (null != mPanel)
            {
                GameObject go = dalbelix.components.RenderAtlas.RenderHelper.LayerRoot(mPanel);
                if (null != go)
                    go.SetActive(false);
                mPanel.enabled = false;
            }
        }
    }
}
