/*
 * Keeps per-lay sprite batches for one UI layer and rebuilds only the lay and atlas pairs marked
 * dirty. FlashChanges copies the dirty set from an ObjectsCollection, clears each dirty lay, lets
 * the collection push sprites into Lays, then fills the atlas renderers. LateUpdate later uploads
 * each dirty renderer and empties the dirty set. Start must run first, because it creates
 * DirtyRenderers and Lays.
 */
using dalbelix.animation;
using dalbelix.components.RenderAtlas;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace dalbelix.components {
    public class AtlasRenderer : MonoBehaviour {
        [SerializeField][HideInInspector]
        public bool useStatistics = false;
        public bool UseStatistics { get { return useStatistics; } }

        [SerializeField][HideInInspector]
        public int Layer;
        [SerializeField][HideInInspector]
        public int MaxLaysCount;
        [SerializeField][HideInInspector]
        public int AtlasCount;
        [HideInInspector][NonSerializedAttribute]
        public AtlasRendererBatch[] Lays;
        public UIDrawCall.ShadowMode mShadowMode;
        private void Start() {
            // Sized by lay count and atlas count; it carries the dirty pairs from FlashChanges to
            // the next LateUpdate, which empties it.
            DirtyRenderers = new IntDictIntHashSet(MaxLaysCount, AtlasCount);
            Lays = new AtlasRendererBatch[MaxLaysCount];
            useStatistics = KHAWUIHelper.GetUseStatistics(Layer);
            for (int i = 0; i < MaxLaysCount; i++) {
                if (useStatistics) {
                    var tVerts = new Dictionary<int, IntDictValueListStats>();
                    var tUV2s = new Dictionary<int, UIAtlasRendererStats>();
                    // Stats are keyed by atlasId, so Dictionary.Add throws if the helper returns
                    // two entries with the same atlasId for one lay.
                    foreach (var tVert in KHAWUIHelper.GetVertsStatistics(Layer, i)) {
                        tVerts.Add(tVert.atlasId, tVert);
                    }
                    foreach (var tUV2 in KHAWUIHelper.GetUV2Statistics(Layer, i)) {
                        tUV2s.Add(tUV2.atlasId, tUV2);
                    }
                    Lays[i] = new AtlasRendererBatch(this, Layer, i, tVerts, tUV2s);
                } else {
                    // Without statistics each batch gets null maps and creates its buffers
                    // unsized.
                    Lays[i] = new AtlasRendererBatch(this, Layer, i, null, null);
                }
            }
        }

        private IntDictIntHashSet DirtyRenderers;

        #region Vars. For methods FlashChanges and LateUpdate
        /// <summary>
        /// Static, so shared by every AtlasRenderer; these hold only loop state within a single
        /// call.
        /// </summary>
        private static int _layId;
        private static int _atlasId;
        private static UIAtlasRenderer _ar;
        #endregion
        public void FlashChanges(int activeMask, ObjectsCollection objectsCollection) {
            objectsCollection.DirtyRenderers.CopyTo(DirtyRenderers);
            _layId = 0;
            while (_layId < MaxLaysCount) {
                if (DirtyRenderers.ContainsKey(_layId)) {
                    // Every dirty lay is cleared before flashChanges adds sprites, and Fill runs
                    // only after the collection has refilled all of them.
                    Lays[_layId].Clear(DirtyRenderers, AtlasCount, useStatistics);
                }
                _layId++;
            }
            objectsCollection.flashChanges(activeMask, Lays);
            _layId = 0;
            while (_layId < MaxLaysCount) {
                if (DirtyRenderers.ContainsKey(_layId)) {
                    Lays[_layId].Fill(DirtyRenderers, AtlasCount);
                }
                _layId++;
            }
        }
        void LateUpdate() {
            _layId = 0;
            while (_layId < MaxLaysCount) {
                if (DirtyRenderers.ContainsKey(_layId)) {
                    _atlasId = 0;
                    while (_atlasId < AtlasCount) {
                        // Only pairs recorded by FlashChanges are uploaded, and a null renderer is
                        // skipped.
                        if (DirtyRenderers.ContainsValue(_layId, _atlasId)) {
                            _ar = RenderHelper.GetRenderer(this, _layId, _atlasId, null);
                            if (null != _ar) {
                                _ar.Upload();
                            }
                        }
                        _atlasId++;
                    }
                }
                _layId++;
            }
            // After this, a frame with no FlashChanges uploads nothing.
            DirtyRenderers.Clear();
        }
    }
}
