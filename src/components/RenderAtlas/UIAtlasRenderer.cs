/*
 * Batches atlas sprites into one dynamic mesh on this object's MeshRenderer, with one submesh and
 * one material per depth key. SetAtlasId must run first with a non-negative id: it binds the atlas
 * and creates the vertex, UV and triangle buffers that the other methods use. A build cycle is
 * Clear, then Fill once per depth group, then Upload, which copies the buffers into the mesh and
 * creates any missing materials. Once an atlas id is set, enable, disable and destroy each call
 * RenderHelper.UpdateUIAtlasRenderer with codes 1, 0 and -1, and the registration it returns is
 * stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace dalbelix.components.RenderAtlas
{
    [RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
    public class UIAtlasRenderer : MonoBehaviour
    {
        /// <summary>
        /// Layer for sorting
        /// </summary>
        private int layer = -1;

        /// <summary>
        /// Stored by SetAtlasId and only exposed through LayId.
        /// </summary>
        private int layId = -1;

        /// <summary>
        /// Stays -1 until SetAtlasId binds an atlas. Every lifecycle method checks it for &gt;= 0
        /// before calling RenderHelper, and SetAtlasId will not rebind once it is set.
        /// </summary>
        private int atlasId = -1;

        /// <summary>
        /// Holds registration data for fast removal
        /// </summary>
        private RendererRegistration registration;

        /// <summary>
        /// Vertices for main mesh
        /// </summary>
        private List<Vector3> v2;
        /// <summary>
        /// UVs for main mesh
        /// </summary>
        private List<Vector2> u2;

        /// <summary>
        /// Sprite's triangles with keys for different depths
        /// </summary>
        private IntDictValueList<int> t2;


        /// <summary>
        /// One material per submesh, in the same order as the triangle keys. Upload creates them
        /// from the atlas sprite material and OnDestroy destroys them.
        /// </summary>
        private List<Material> materials;

        private UIAtlas atlas;

        //rendering components
        private MeshRenderer meshRenderer;

        private MeshFilter meshFilter;
        
        /// <summary>
        /// Created on the first Upload and reused afterwards; OnDestroy destroys it.
        /// </summary>
        public Mesh mesh;

        public int LayId { get { return this.layId; } }
        public int Layer { get { return this.layer; } }
        public int AtlasId { get { return this.atlasId; } }
        /// <summary>
        /// Reads the registration returned by the most recent UpdateUIAtlasRenderer call.
        /// </summary>
        public int RegId { get { return this.registration.regId; } }

        /// <summary>
        /// Sets the atlas identifier. Call it after instantiating this class with atlas id.
        /// </summary>
        /// <param name="atlasId">Atlas identifier.</param>
        public void SetAtlasId(int layer, int layId, int atlasId, UIAtlasRendererStats stats = null)
        {
            // Only the first call with a non-negative id takes effect. Later calls leave the
            // atlas, layer and buffers unchanged.
            if (this.atlasId < 0)
            {
                if (atlasId >= 0)
                {
                    this.layer = layer;
                    this.layId = layId;
                    this.atlasId = atlasId;
                    this.atlas = KHAWUIHelper.GetAtlasByID(atlasId);
                    if (null != stats)
                    {
                        // Sizes from the stats object preset the list capacities so Fill does not
                        // have to grow them; values of 1 or less fall back to the default
                        // capacity.
                        if (stats.v2 > 1)
                        {
                            this.v2 = new List<Vector3>(stats.v2);
                        }
                        else
                        {
                            this.v2 = new List<Vector3>();
                        }
                        if (stats.u2 > 1)
                        {
                            this.u2 = new List<Vector2>(stats.u2);
                        }
                        else
                        {
                            this.u2 = new List<Vector2>();
                        }
                        this.t2 = IntDictValueList<int>.Create(stats.t2);
                        this.materials = new List<Material>();
                    }
                    else
                    {
                        this.v2 = new List<Vector3>();
                        this.u2 = new List<Vector2>();
                        this.t2 = IntDictValueList<int>.Create();
                        this.materials = new List<Material>();
                    }

                    // If the component is already enabled, OnEnable ran before an atlas was bound,
                    // so registration happens here instead. The atlas texture is passed through a
                    // property block, so the shared sprite material itself is not changed.
                    if (mEnabled)
                    {
                        this.registration = RenderHelper.UpdateUIAtlasRenderer(this, 1);
                        this.meshRenderer.sortingLayerName = "some";
                        this.meshRenderer.sortingOrder = 0;
                        var properties = new MaterialPropertyBlock();
                        properties.SetTexture("_MainTex", this.atlas.texture);
                        this.meshRenderer.SetPropertyBlock(properties);
                    }
                }
            }
        }

        /// <summary>
        /// Whether shadows will be cast by this object
        /// </summary>
        private UIDrawCall.ShadowMode mShadowMode = UIDrawCall.ShadowMode.None;

        /// <summary>
        /// True between OnEnable and the next OnDisable or OnDestroy. SetAtlasId and the ShadowMode
        /// setter only touch the renderer while it is true.
        /// </summary>
        private bool mEnabled;

        public UIDrawCall.ShadowMode ShadowMode
        {
            get
            {
                return this.mShadowMode;
            }
            set
            {
                // None turns off both casting and receiving, Receive only receives, and any other
                // mode both casts and receives. The change reaches the renderer only while the
                // component is enabled.
                if (this.mShadowMode != value)
                {
                    this.mShadowMode = value;
                    if (this.mEnabled)
                    {
                        if (this.mShadowMode == UIDrawCall.ShadowMode.None)
                        {
                            this.meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                            this.meshRenderer.receiveShadows = false;
                        }
                        else if (this.mShadowMode == UIDrawCall.ShadowMode.Receive)
                        {
                            this.meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                            this.meshRenderer.receiveShadows = true;
                        }
                        else
                        {
                            this.meshRenderer.shadowCastingMode = ShadowCastingMode.On;
                            this.meshRenderer.receiveShadows = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matrix that will transform local rect to panel local rect
        /// </summary>
        private Matrix4x4 mLocalToPanel = Matrix4x4.identity;

        /// <summary>
        /// On first enable, fetches the required components and applies the current shadow mode. It
        /// registers with code 1 if an atlas is already bound.
        /// </summary>
        private void OnEnable()
        {
            mEnabled = true;

            if (null == this.meshRenderer)
            {
                this.meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
                //not null, since we add its because of  require component
                if (this.mShadowMode == UIDrawCall.ShadowMode.None)
                {
                    this.meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                    this.meshRenderer.receiveShadows = false;
                }
                else if (this.mShadowMode == UIDrawCall.ShadowMode.Receive)
                {
                    this.meshRenderer.shadowCastingMode = ShadowCastingMode.Off;
                    this.meshRenderer.receiveShadows = true;
                }
                else
                {
                    this.meshRenderer.shadowCastingMode = ShadowCastingMode.On;
                    this.meshRenderer.receiveShadows = true;
                }
            }
            if (null == this.meshFilter)
            {
                this.meshFilter = this.gameObject.GetComponent<MeshFilter>();
            }

            if (this.atlasId >= 0)
            {
                this.registration = RenderHelper.UpdateUIAtlasRenderer(this, 1);
            }
        }

        /// <summary>
        /// Reports code 0 but keeps the buffers, mesh and materials, so re-enabling can register
        /// again without rebuilding them.
        /// </summary>
        private void OnDisable()
        {
            mEnabled = false;
            if (this.atlasId >= 0)
            {
                this.registration = RenderHelper.UpdateUIAtlasRenderer(this, 0);
            }
        }

        /// <summary>
        /// Reports code -1, then destroys the mesh and the materials that Upload created at
        /// runtime.
        /// </summary>
        private void OnDestroy()
        {
            mEnabled = false;
            if (this.atlasId >= 0)
            {
                this.registration = RenderHelper.UpdateUIAtlasRenderer(this, -1);
            }
            if (null != this.mesh)
            {
                Destroy(this.mesh);
                this.mesh = null;
            }
            if (null != this.materials)
            {
                for (int m = 0; m < this.materials.Count; ++m)
                {
                    Destroy(this.materials[m]);
                }
                this.materials.Clear();
            }
        }

        /// <summary>
        /// Empties the three buffers so the next Fill starts again from vertex 0. The mesh keeps
        /// its last uploaded data until Upload runs again.
        /// </summary>
        public void Clear(bool CollectStatistics = false)
        {
            this.v2.Clear();
            this.u2.Clear();
            this.t2.Clear();
        }

        /// <summary>
        /// Static scratch values shared by all instances. Each one is assigned at the start of the
        /// method that uses it, so nothing carries over between calls.
        /// </summary>
        private static Vector3 _sPos;
        private static Vector3 _vPos;

        private static int _i, _j;
        private static int _c1, _c2;

        private int depth = -1;

        /// <summary>
        /// Degrees-to-radians factor, pi / 180.
        /// </summary>
        private const float _angleToRad = 0.017453292f;

        // sVerts - 4 points per sprite
        // sUVs   - 4 points per sprite
        // sPos   - sprite center in panel local coordinates
        // angle  - angle rotation of coressponding sprite
        public void Fill(int depth, List<Vector3> sVerts, List<Vector2> sUVs, List<Vector2> sPos, List<float> angle)
        {
            // Expects four vertices and four UVs for each entry in sPos, plus one angle per entry;
            // sVerts[i * 4 + j] is corner j of sprite i. New vertices go after any added by
            // earlier Fill calls since the last Clear.
            this.depth = depth;

            // Vertex count before this call, which is the base index for this call's triangles.
            _c1 = this.v2.Count;

            for (_i = 0; _i < sPos.Count; ++_i)
            {
                for (_j = 0; _j < 4; ++_j)
                {
                    _sPos = sPos[_i];
                    _sPos.z = 0;
                    _vPos = sVerts[(_i * 4) + _j];

                    float af = angle[_i];
                    // Rotation is about the sprite's own origin and happens before the center
                    // offset is added. Going through RotatePoint converts the vertex to a Vector2,
                    // so a rotated vertex ends with z 0.
                    if (Mathf.Abs(af) > 0)
                    {
                        _vPos = RotatePoint(_vPos, af);
                    }
                    _vPos += _sPos;
                    // Each vertex is mapped through mLocalToPanel; while that matrix is the
                    // identity it starts as, the position is unchanged.
                    this.v2.Add(mLocalToPanel.MultiplyPoint3x4(_vPos));
                    this.u2.Add(sUVs[(_i * 4) + _j]);
                }
            }

            _c2 = this.v2.Count;

            // Triangles are only added when this call added vertices. Example: with 8 vertices
            // already buffered and two sprites passed, _c1 is 8 and _c2 is 16, so GetTrisRange(8,
            // 8) supplies the indices appended under this depth key.
            if (_c2 > _c1)
            {
                RenderHelper.CalcTris(_c2);
                this.t2.AddRange(depth, RenderHelper.GetTrisRange(_c1, _c2 - _c1));
            }
        }

        /// <summary>
        /// Rotates counterclockwise by angle degrees about the origin. Example: (1, 0) at 90
        /// degrees has cos about 0 and sin 1, giving about (0, 1).
        /// </summary>
        private static Vector2 RotatePoint(Vector2 point, float angle)
        {
            // Assuming a is in degrees convert to radians and assign to variable angle
            var cos = Mathf.Cos(angle * _angleToRad);
            var sin = Mathf.Sin(angle * _angleToRad);

            float tx = point.x;
            float ty = point.y;

            // Calculate the new rotated point
            float rotatedX = tx * cos - ty * sin;
            float rotatedY = tx * sin + ty * cos;

            return new Vector2(rotatedX, rotatedY);
        }

        /// <summary>
        /// Copies the buffers into the mesh, one submesh per triangle key. Vertices and UVs are set
        /// only when non-empty.
        /// </summary>
        public void Upload()
        {
            if (null == this.mesh)
            {
                this.mesh = new Mesh();
                this.mesh.hideFlags = HideFlags.DontSave;
                this.mesh.name = this.atlas.spriteMaterial.name;
                this.mesh.subMeshCount = this.t2.KeysCount;
                // The mesh is marked dynamic only when the dx9 workaround flag is 0.
                if(0 == KHAWUIHelper.dx9BugWorkaround)
                    this.mesh.MarkDynamic();
            }
            else
            {
                // Clearing first drops the old vertex and index data, so a new vertex count can be
                // set without old triangles pointing at vertices that no longer exist.
                this.mesh.Clear();
                this.mesh.subMeshCount = this.t2.KeysCount;
            }

            if (this.v2.Count > 0)
            {
                this.mesh.SetVertices(this.v2);
            }
            if (this.u2.Count > 0)
            {
                this.mesh.SetUVs(0, this.u2);
            }

            // Set when a material is added below, so the renderer's material array is reassigned
            // only when the list grew.
            _update = false;

            for (_i = 0; _i < this.t2.DictKeys.Length; ++_i)
            {
                // The key array ends at the first InvalidKey entry, so the loop stops there.
                if (this.t2.DictKeys[_i] == this.t2.InvalidKey)
                {
                    break;
                }

                // Materials are matched to submeshes by position: the first time position i is
                // reached, a material is built for the key held there. Its render queue is the
                // sprite material's queue plus the key, so 3000 plus key 11 gives 3011, and higher
                // keys draw later.
                if (_i >= this.materials.Count)
                {
                    _update = true;
                    _mat = new Material(this.atlas.spriteMaterial);
                    setMaterialAndShaderProperties(_mat, t2.DictKeys[_i]);
                    _mat.name = "[DALBELIX] " + this.atlas.spriteMaterial.name;
                    _mat.renderQueue = this.atlas.spriteMaterial.renderQueue + t2.DictKeys[_i];
                    _mat.hideFlags = HideFlags.DontSave;
                    this.materials.Add(_mat);
                    _mat = null;
                }

                // Empty triangle lists are skipped, which leaves that submesh without indices.
                if (this.t2.DictValues[_i].Count > 0)
                {
                    this.mesh.SetTriangles(this.t2.DictValues[_i], _i);
                }
            }

            meshFilter.sharedMesh = mesh;

            if (_update)
            {
                this.meshRenderer.materials = this.materials.ToArray();
            }
        }

        /// <summary>
        /// Drops references without destroying the objects. The mesh is emptied and the renderer's
        /// property block removed first.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (null != this.materials)
            {
                this.materials.Clear();
                this.materials = null;
            }
            if (null != this.mesh)
            {
                this.mesh.Clear();
                this.mesh = null;
            }
            if (null != this.meshFilter)
            {
                this.meshFilter.sharedMesh = null;
                this.meshFilter = null;
            }
            if (null != this.meshRenderer)
            {
                this.meshRenderer.SetPropertyBlock(null);
                this.meshRenderer = null;
            }
            if (null != this.atlas)
            {
                this.atlas = null;
            }
            if (null != this.v2)
            {
                this.v2 = null;
            }
            if (null != this.u2)
            {
                this.u2 = null;
            }
            if (null != this.t2)
            {
                this.t2 = null;
            }
        }

        /// <summary>
        /// Static scratch used by Upload; _update records whether that call added any material.
        /// </summary>
        private static Material _mat;

        private static bool _update;

        /// <summary>
        /// depth is the triangle key. Keys 61 and 11 to 14 switch the copied material to a named
        /// shader and set a tint color. Every other key copies all properties from the atlas sprite
        /// material again.
        /// </summary>
        private void setMaterialAndShaderProperties(Material _mat, int depth)
        {
            switch (depth)
            {
                case 61:
                    _mat.shader = Shader.Find("==/ETC Transparent");
                    _mat.SetColor("_Color", new Color(1f, 1f, 1f, 0.7f));
                    break;
                case 11:
                    _mat.shader = Shader.Find("Particles/Alpha Blended");
                    _mat.SetColor("_TintColor", new Color(0.4f, 0.4f, 0.85f, 1f));
                    break;
                case 12:
                    _mat.shader = Shader.Find("Particles/Alpha Blended");
                    _mat.SetColor("_TintColor", new Color(0.15f, 0.6f, 0.15f, 1f));
                    break;
                case 13:
                    _mat.shader = Shader.Find("Particles/Alpha Blended");
                    _mat.SetColor("_TintColor", new Color(1f, 0.25f, 0.25f, 1f));
                    break;
                case 14:
                    _mat.shader = Shader.Find("Particles/Alpha Blended");
                    _mat.SetColor("_TintColor", new Color(1f, 1f, 0f, 1f));
                    break;
                default:
                    _mat.CopyPropertiesFromMaterial(this.atlas.spriteMaterial);
                    break;
            }
        }
    }
}
