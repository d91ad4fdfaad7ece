/*
 * Drives the city-object layer each frame: it keeps its own animation clock, advances a
 * CityObjectsCollection to that time, and passes the collection with ActiveMask to the sibling
 * AtlasRenderer's FlashChanges. OnEnable and OnDisable switch that renderer and its layer root
 * GameObject together.
 */
using UnityEngine;
using System;

using dalbelix.animation;

namespace dalbelix.render
{
    [RequireComponent(typeof(dalbelix.components.AtlasRenderer))]
    public class CityObjectsRenderer : MonoBehaviour
    {
        private const double IDLE_RUN_C = 30d;
        private const int CLIP_COUNT_C = 5;

        private dalbelix.components.AtlasRenderer mPanel;

        public CityObjectsCollection objectsCollection;

        public int ActiveMask;

        private float animationTime;

        /// <summary>
        /// objectsCollection is created in Start, so a call made earlier does nothing.
        /// </summary>
        public void SortObjects()
        {
            if (null != objectsCollection)
                objectsCollection.FullSortCityObjects();
        }

        void Start()
        {
            mPanel = GetComponent<dalbelix.components.AtlasRenderer>();

            System.Random rand = new System.Random();
            // The clock starts at a random point in [0, 30) seconds instead of at zero.
            animationTime = (float)(IDLE_RUN_C * rand.NextDouble());


            objectsCollection = new CityObjectsCollection(CLIP_COUNT_C, dalbelix.components.KHAWUIHelper.AtlasCount);
            objectsCollection.Clear();
        }

        void Update()
        {
            if (null == mPanel)
                return;

            animationTime += Time.deltaTime;
            objectsCollection.UpdateAnimation(animationTime);
            mPanel.FlashChanges(ActiveMask, objectsCollection);
        }

        void OnEnable()
        {
            // Unity calls OnEnable before Start, so on the first enable mPanel is still null and
            // this block is skipped; only later enables and disables reach the layer root.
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
