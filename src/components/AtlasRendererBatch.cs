/*
 * Buffers the sprites of one lay, per atlas id, as depth-keyed lists of vertices, UVs, positions
 * and rotation angles, and hands them to the atlas renderers. For each dirty atlas, Clear empties
 * or creates the four lists, presized from statistics when they exist, and clears that atlas's
 * renderer. AddSprite then appends one sprite's data, and Fill passes each non-empty depth to the
 * renderer. AddSprite needs Clear to have created the entries for that atlas first, since sPos and
 * sAngles are indexed directly.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using dalbelix.components.RenderAtlas;

namespace dalbelix.components {
    public class AtlasRendererBatch : SpriteBatch {
        public readonly int layId;
        private AtlasRenderer atlasRenderer;

        private bool hasVertsStats;
        private Dictionary<int, IntDictValueListStats> VertsStats;
        private bool hasUV2Stats;
        private Dictionary<int, UIAtlasRendererStats> UV2Stats;

        public AtlasRendererBatch(AtlasRenderer atlasRenderer, int layer, int layId, Dictionary<int, IntDictValueListStats> statsVerts, Dictionary<int, UIAtlasRendererStats> statsUV2s) {
            this.atlasRenderer = atlasRenderer;
            this.layId = layId;
            // A null or empty map counts as no statistics, so VertsStats stays null and Clear
            // checks hasVertsStats before reading it; the layer argument is not stored.
            hasVertsStats = statsVerts != null && statsVerts.Count > 0;
            if (hasVertsStats) {
                VertsStats = statsVerts;
            }
            hasUV2Stats = statsUV2s != null && statsUV2s.Count > 0;
            if (hasUV2Stats) {
                UV2Stats = statsUV2s;
            }
        }

        private Dictionary<int, IntDictValueList<Vector3>> sVerts = new Dictionary<int, IntDictValueList<Vector3>>();
        private Dictionary<int, IntDictValueList<Vector2>> sUVs = new Dictionary<int, IntDictValueList<Vector2>>();
        public Dictionary<int, IntDictValueList<Vector2>> sPos = new Dictionary<int, IntDictValueList<Vector2>>();
        public Dictionary<int, IntDictValueList<float>> sAngles = new Dictionary<int, IntDictValueList<float>>();

        #region Vars. For methods append and clear
        private static int _atlasId;
        private static int _i;
        private static int _depth;
        private static UIAtlasRenderer _ar;
        #endregion
        /// <summary>
        /// FillSpriteData writes vertices and UVs into sVerts and sUVs and returns the atlas id;
        /// only a non-negative id stores the position and angle, under the same depth, so all four
        /// lists stay aligned.
        /// </summary>
        public int AddSprite(string spriteName, Vector2 pos, int depth, UIWidget.Pivot ElementPivot, UIBasicSprite.Flip mFlip, float rotationAngle) {
            _atlasId = RenderHelper.FillSpriteData(spriteName, depth, ElementPivot, mFlip, sVerts, sUVs);
            if (_atlasId >= 0) {
                sPos[_atlasId].Add(depth, pos);
                sAngles[_atlasId].Add(depth, rotationAngle);
            }
            return _atlasId;
        }
        private static bool useVertsStats;
        private static bool useUV2Stats;
        public void Clear(IntDictIntHashSet DirtyRenderers, int AtlasCount, bool UseStatistics) {
            _atlasId = -1;
            // The id is incremented before the dirty check so continue still advances; with
            // AtlasCount 3 the loop visits 0, 1 and 2.
            while (_atlasId < AtlasCount - 1) {
                _atlasId++;
                if (!DirtyRenderers.ContainsValue(layId, _atlasId)) {
                    continue;
                }
                // Statistics apply only when the caller asks for them and this lay has an entry
                // for the atlas.
                useVertsStats = UseStatistics && hasVertsStats && VertsStats.ContainsKey(_atlasId);
                useUV2Stats = UseStatistics && hasUV2Stats && UV2Stats.ContainsKey(_atlasId);

                // An existing list is reused; otherwise a new one is created, presized from the
                // atlas's vertex statistics when they apply. sPos alone is cleared with
                // !UseStatistics, the other three lists with false.
                if (sPos.ContainsKey(_atlasId)) {
                    sPos[_atlasId].Clear(!UseStatistics);
                } else if (useVertsStats) {
                    sPos.Add(_atlasId, IntDictValueList<Vector2>.Create(VertsStats[_atlasId]));
                } else {
                    sPos.Add(_atlasId, IntDictValueList<Vector2>.Create(null));
                }

                if (sAngles.ContainsKey(_atlasId)) {
                    sAngles[_atlasId].Clear(false);
                } else if (useVertsStats) {
                    sAngles.Add(_atlasId, IntDictValueList<float>.Create(VertsStats[_atlasId]));
                } else {
                    sAngles.Add(_atlasId, IntDictValueList<float>.Create(null));
                }

                if (sVerts.ContainsKey(_atlasId)) {
                    sVerts[_atlasId].Clear(false);
                } else if (useVertsStats) {
                    sVerts.Add(_atlasId, IntDictValueList<Vector3>.Create(VertsStats[_atlasId]));
                } else {
                    sVerts.Add(_atlasId, IntDictValueList<Vector3>.Create(null));
                }

                if (sUVs.ContainsKey(_atlasId)) {
                    sUVs[_atlasId].Clear(false);
                } else if (useVertsStats) {
                    sUVs.Add(_atlasId, IntDictValueList<Vector2>.Create(VertsStats[_atlasId]));
                } else {
                    sUVs.Add(_atlasId, IntDictValueList<Vector2>.Create(null));
                }

                // UV2 statistics are passed only when this lay has them for the atlas.
                _ar = useUV2Stats ? RenderHelper.GetRenderer(atlasRenderer, layId, _atlasId, UV2Stats[_atlasId]) : RenderHelper.GetRenderer(atlasRenderer, layId, _atlasId, null);
                if (_ar != null) {
                    _ar.Clear(!UseStatistics);
                }
            }
        }

        #region Vars. For methods Fill
        private static IntDictValueList<Vector2> x;
        #endregion
        public void Fill(IntDictIntHashSet DirtyRenderers, int AtlasCount) {
            _atlasId = -1;
            while (_atlasId < AtlasCount - 1) {
                _atlasId++;
                if (!DirtyRenderers.ContainsValue(layId, _atlasId)) {
                    continue;
                }
                _ar = RenderHelper.GetRenderer(atlasRenderer, layId, _atlasId, null);
                if (null == _ar) {
                    continue;
                }
                // Walks the key slots of sPos and uses the same index in sVerts, sUVs and sAngles,
                // so slot i must hold the same depth in all four lists. The walk stops at the
                // first InvalidKey: keys [3, 7, InvalidKey, ...] visit depths 3 and 7. A depth
                // whose position list is empty is skipped.
                x = sPos[_atlasId];
                var tAngles = sAngles[_atlasId];
                _i = 0;
                while (_i < x.DictKeys.Length) {
                    _depth = x.DictKeys[_i];
                    if (_depth == x.InvalidKey) {
                        break;
                    }
                    if (x.DictValues[_i].Count > 0) {
                        _ar.Fill(_depth, sVerts[_atlasId].DictValues[_i], sUVs[_atlasId].DictValues[_i], x.DictValues[_i], tAngles.DictValues[_i]);
                    }
                    _i++;
                }
            }
        }
    }
}
