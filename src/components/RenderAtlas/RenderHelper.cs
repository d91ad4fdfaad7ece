/*
 * Builds quad geometry for sprites drawn through atlas renderers and keeps static registries of
 * those renderers. TryFill works out a sprite's pivot- and padding-adjusted corner rectangle and
 * its flipped texture rectangle, then caches the result per sprite name under a key made from
 * pivot and flip. FillSpriteData reads that cache, or calls TryFill, and appends four vertices and
 * four UVs per sprite into per-atlas lists grouped by depth. CalcTris grows a shared triangle
 * index array, and GetTrisRange slices it for a run of vertices. UpdateUIAtlasRenderer and
 * GetRenderer share the same registries, keyed by Unity layer and an atlas/lay key. All scratch
 * values sit in static fields, so each call overwrites the temporaries of the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace dalbelix.components.RenderAtlas
{
	public static class RenderHelper
	{
		/// <summary>
		/// Returned by GetTrisRange for empty ranges; the same instance is handed out every time,
		/// so adding to it would change every later empty result.
		/// </summary>
		private static List<int> EmptyList = new List<int>();
		/// <summary>
		/// Maps a Unity layer to the parent object, named "Render" plus the layer name, that holds
		/// that layer's renderer objects.
		/// </summary>
		private static Dictionary<int, GameObject> LayerRoots = new Dictionary<int, GameObject>();
		/// <summary>
		/// Layer, then 5 * atlasId + layId, to a registration whose regId indexes UIAtlasRenderers.
		/// </summary>
		private static Dictionary<int, Dictionary<int, RendererRegistration>> UIAtlasRendererS = new Dictionary<int, Dictionary<int, RendererRegistration>>();
		/// <summary>
		/// Unregistering nulls a slot instead of removing it, so every other regId keeps pointing
		/// at its own renderer.
		/// </summary>
		private static List<UIAtlasRenderer> UIAtlasRenderers = new List<UIAtlasRenderer>();

		/// <summary>
		/// The registry keys use 5 * atlasId + layId, so lay ids 0 to 4 stay distinct within an
		/// atlas; atlas 2 with lay 3 gives key 13.
		/// </summary>
		public const int MaxLaysCount = 5;

		public const int UnExistentLayId = -1;

		public const int MapBackgroundLayId = 0;
		public const int MapObjectStaticLayId = 1;
		public const int MapObjectAnimatedLayId = 2;
		public const int InterractiveLayId = 3;

		public const int StaticLayId = 4;

		public const int DefaultLayId = MapBackgroundLayId;
		
		/// <summary>
		/// Outer key is 1 + 10 * pivot + flip for resolved sprites and 0 for sprites that could not
		/// be resolved; the dictionary is created lazily.
		/// </summary>
		private static Dictionary<int, Dictionary<string, SpriteFillResult>> CachedFillResults;

		private static int _idx;
		private static int _atlasId;

		private static SpriteFillResult _spres;

		private static FloatQuad _u;
		private static FloatQuad _v;

		private static int _a, _b, _i, _j;

		private static int _layer;
		private static int _atlasIdKey;
		private static RendererRegistration _reg;
		
		/// <summary>
		/// Tries to fill sprite.
		/// </summary>
		/// <returns>The fill.</returns>
		/// <param name="spriteName">Sprite name.</param>
		/// <param name="ElementPivot">Element pivot.</param>
		/// <param name="mFlip">M flip.</param>
		static SpriteFillResult TryFill(string spriteName, UIWidget.Pivot ElementPivot, UIBasicSprite.Flip mFlip)
		{
			var r = new SpriteFillResult();
			
			// The leading 1 keeps successful keys off 0, the failure key; a pivot that casts to 4
			// with a flip of 2 gives 43.
			var idx = 1 + 10 * (int)ElementPivot + (int)mFlip;

			int atlasId = -1;
			UIAtlas atlas = null;
			UISpriteData sprite = null;

			if (KHAWUIHelper.Sprites.ContainsKey(spriteName))
			{
				atlasId = KHAWUIHelper.Sprites[spriteName];
				atlas = KHAWUIHelper.getAtlasByImage(spriteName);
				sprite = atlas.GetSprite(spriteName);
			}

			// An unresolved sprite caches the default result, with succsess false, under key 0,
			// where FillSpriteData's second lookup finds it on later calls.
			if (atlasId < 0 || null == atlas || null == sprite)
			{
				idx = 0;

				if (null == CachedFillResults)
				{
					CachedFillResults = new Dictionary<int, Dictionary<string, SpriteFillResult>>();
				}
				
				if (!CachedFillResults.ContainsKey(idx))
				{
					CachedFillResults.Add(idx, new Dictionary<string, SpriteFillResult>());
				}
				
				if (!CachedFillResults[idx].ContainsKey(spriteName))
				{
					CachedFillResults[idx].Add(spriteName, r);
				}

				return r;
			}

			FloatQuad row, u;

			//=================================
			//	getting sprite data
			Texture tex = atlas.texture;

			int width = sprite.width;
			int height = sprite.height;
			
			// Full sprite rectangle in atlas pixels, converted below into 0..1 texture coordinates
			// for the UVs.
			Rect tcRect = new Rect(sprite.x, sprite.y, sprite.width, sprite.height);
			Rect bcRect = new Rect(sprite.borderLeft + sprite.x, sprite.borderTop + sprite.y,
			                       sprite.width - sprite.borderLeft - sprite.borderRight,
			                       sprite.height - sprite.borderBottom - sprite.borderTop);

			tcRect = NGUIMath.ConvertToTexCoords(tcRect, tex.width, tex.height);
			bcRect = NGUIMath.ConvertToTexCoords(bcRect, tex.width, tex.height);

			Vector4 vzero = new Vector4(0f, 0f, 1f, 1f);
			//=================================

			var pivotOffset = NGUIMath.GetPivotOffset(ElementPivot);
			var poff = pivotOffset;

			// With a pivot offset of (0.5, 0.5) and a 64 by 32 sprite, the corners become (-32,
			// -16) and (32, 16).
			float x0 = -poff.x * width;
			float y0 = -poff.y * height;
			float x1 = x0 + width;
			float y1 = y0 + height;

			// Padding is used for stretched sprites. It's extra area around the border that gets stretched.
			int padLeft = sprite.paddingLeft;
			int padBottom = sprite.paddingBottom;
			int padRight = sprite.paddingRight;
			int padTop = sprite.paddingTop;
			int paddedWidth = (sprite.width + padLeft + padRight);
			int paddedHeight = (sprite.height + padBottom + padTop);

			float paddedpixelAdjustment = 1f;

			float fy = 1f;

			// An odd padded size adds one pixel to the right or top padding, and the adjustment
			// scales padding into sprite units: width 64 with padding 2 and 1 gives paddedWidth
			// 67, padRight 2 and a factor of 64/67.
			if (paddedWidth > 0 && paddedHeight > 0)
			{
				if ((paddedWidth & 1) != 0)
				{
					padRight += 1;
				}
				if ((paddedHeight & 1) != 0)
				{
					padTop += 1;
				}
				paddedpixelAdjustment = 1f / paddedWidth * width;
				fy = (1f / paddedHeight * height);
			}
				
			// Horizontal padding adjustment
			if (mFlip == UIBasicSprite.Flip.Horizontally || mFlip == UIBasicSprite.Flip.Both)
			{
				x0 += padRight * paddedpixelAdjustment;
				x1 -= padLeft * paddedpixelAdjustment;
			}
			else
			{
				x0 += padLeft * paddedpixelAdjustment;
				x1 -= padRight * paddedpixelAdjustment;
			}
			
			// Vertical padding adjustment
			if (mFlip == UIBasicSprite.Flip.Vertically || mFlip == UIBasicSprite.Flip.Both)
			{
				y0 += padTop * fy;
				y1 -= padBottom * fy;
			}
			else
			{
				y0 += padBottom * fy;
				y1 -= padTop * fy;
			}			

			Vector4 v1 = new Vector4(sprite.borderLeft, sprite.borderBottom, sprite.borderRight, sprite.borderTop);
			Vector4 v2 = v1 * atlas.pixelSize;
			
			float fw = v2.x + v2.z;
			float fh = v2.y + v2.w;
			
			// With vzero's factors 0, 0, 1, 1 these lerps reduce to x0, y0, x1 and y1, so fw and
			// fh leave the rectangle unchanged.
			float rx0 = Mathf.Lerp(x0, x1 - fw, vzero.x);
			float ry0 = Mathf.Lerp(y0, y1 - fh, vzero.y);
			float rx1 = Mathf.Lerp(x0 + fw, x1, vzero.z);
			float ry1 = Mathf.Lerp(y0 + fh, y1, vzero.w);

			row = new FloatQuad(rx0, ry0, rx1, ry1);
				
			// Texture coordinates adjustment
			switch (mFlip)
			{
			case UIBasicSprite.Flip.Horizontally:
				
				//left, top, right, bottom
				u = new FloatQuad(tcRect.xMax, tcRect.yMin, tcRect.xMin, tcRect.yMax);
				
				break;
				
			case UIBasicSprite.Flip.Vertically:
				
				u = new FloatQuad(tcRect.xMin, tcRect.yMax, tcRect.xMax, tcRect.yMin);
				
				break;
				
			case UIBasicSprite.Flip.Both:
				
				u = new FloatQuad(tcRect.xMax, tcRect.yMax, tcRect.xMin, tcRect.yMin);
				
				break;
				
			default:
				
				u = new FloatQuad(tcRect.xMin, tcRect.yMin, tcRect.xMax, tcRect.yMax);
				
				break;
			}
			
			r.succsess = true;
			r.atlasId = atlasId;
			r.v = row;
			r.u = u;
			
			// Only the first result stored for a name under a key is kept; later results are
			// returned but not stored.
			if (null == CachedFillResults)
			{
				CachedFillResults = new Dictionary<int, Dictionary<string, SpriteFillResult>>();
			}
			
			if (!CachedFillResults.ContainsKey(idx))
			{
				CachedFillResults.Add(idx, new Dictionary<string, SpriteFillResult>());
			}
			
			if (!CachedFillResults[idx].ContainsKey(spriteName))
			{
				CachedFillResults[idx].Add(spriteName, r);
			}
			
			return r;
		}

		/// <summary>
		/// Fills the sprite data.
		/// </summary>
		/// <returns>The sprite data.</returns>
		/// <param name="spriteName">Sprite name.</param>
		/// <param name="depth">Depth.</param>
		/// <param name="ElementPivot">Element pivot.</param>
		/// <param name="mFlip">M flip.</param>
		/// <param name="sVerts">S verts.</param>
		/// <param name="sUVs">S Ui vs.</param>
		public static int FillSpriteData(string spriteName, int depth, UIWidget.Pivot ElementPivot, UIBasicSprite.Flip mFlip, Dictionary<int, IntDictValueList<Vector3>> sVerts, Dictionary<int, IntDictValueList<Vector2>> sUVs)
		{
			// Same key formula as TryFill, so a result computed there is found here on the next
			// call with the same pivot and flip.
			_idx = 1 + 10 * (int)ElementPivot + (int)mFlip;
			
			// Lookup order: the exact pivot/flip entry, then the cached failure under 0, then a
			// fresh TryFill.
			if (null != CachedFillResults)
			{
				if (CachedFillResults.ContainsKey(_idx) && CachedFillResults[_idx].ContainsKey(spriteName))
				{
					_spres = CachedFillResults[_idx][spriteName];
				}
				else if (CachedFillResults.ContainsKey(0) && CachedFillResults[0].ContainsKey(spriteName))
				{
					_spres = CachedFillResults[0][spriteName];
				}
				else
				{
					_spres = TryFill(spriteName, ElementPivot, mFlip);
				}
			}
			else
			{
				_spres = TryFill(spriteName, ElementPivot, mFlip);
			}
			
			// -1 tells the caller nothing was added; nothing is appended for unresolved sprites.
			if (!_spres.succsess){return -1;}
			
			_v = _spres.v;
			_u = _spres.u;
			_atlasId = _spres.atlasId;
			
			// Corners go in the order (x, y), (x, w), (z, w), (z, y), matching the UV order below
			// and the quad winding in CalcTris. sVerts and sUVs must already hold an entry for
			// this atlas id, or the dictionary indexer throws.
			sVerts[_atlasId].Add(depth, new Vector3(_v.x, _v.y));
			sVerts[_atlasId].Add(depth, new Vector3(_v.x, _v.w));
			sVerts[_atlasId].Add(depth, new Vector3(_v.z, _v.w));
			sVerts[_atlasId].Add(depth, new Vector3(_v.z, _v.y));
			
			sUVs[_atlasId].Add(depth, new Vector2(_u.x, _u.y));
			sUVs[_atlasId].Add(depth, new Vector2(_u.x, _u.w));
			sUVs[_atlasId].Add(depth, new Vector2(_u.z, _u.w));
			sUVs[_atlasId].Add(depth, new Vector2(_u.z, _u.y));

			return _atlasId;
		}

		#region triangles cache
		static int[] TrisCache;

		/// <summary>
		/// Calculate tris.
		/// </summary>
		/// <param name="vertexCountMax">Vertex count max.</param>
		public static void CalcTris(int vertexCountMax)
		{
			// The cache holds 6 indices for every 4 vertices, so Length / 3 * 2 is the vertex
			// count it already covers; a large enough cache is left untouched.
			if (null != TrisCache && vertexCountMax <= ((TrisCache.Length / 3) * 2)){return;}

			_a = 0;
			_j = 0;

			// For 8 vertices, _b is 12 indices. When growing, _a and _j resume at the first vertex
			// and index not yet filled, so existing entries are kept.
			_b = ((vertexCountMax / 2) * 3);

			if (null == TrisCache)
			{
				TrisCache = new int[_b];
			}
			else
			{
				_a = ((TrisCache.Length / 3) * 2);
				_j = TrisCache.Length;
				Array.Resize(ref TrisCache, _b);
			}

			// Each quad i..i+3 becomes the triangles (i+2, i+1, i) and (i, i+3, i+2).
			for (_i = _a; _i < vertexCountMax; _i += 4)
			{
				TrisCache[_j++] = _i + 2;
				TrisCache[_j++] = _i + 1;
				TrisCache[_j++] = _i;
				TrisCache[_j++] = _i;
				TrisCache[_j++] = _i + 3;
				TrisCache[_j++] = _i + 2;
			}
		}
		
		/// <summary>
		/// Gets the tris range.
		/// </summary>
		/// <returns>The tris range.</returns>
		/// <param name="vId">V identifier.</param>
		/// <param name="vLen">V length.</param>
		public static IEnumerable<int> GetTrisRange(int vId, int vLen)
		{
			// CalcTris must have run for at least vId + vLen vertices. The indices are absolute
			// vertex numbers: vId 8 with vLen 4 skips 12 entries and takes 6, covering vertices 8
			// to 11.
			if (vLen < 1){return EmptyList;}
			if (vId > 0){return TrisCache.Skip(((int)(vId / 2)) * 3).Take(((int)(vLen / 2)) * 3);}

			return TrisCache.Take(((int)(vLen / 2)) * 3);
		}
#endregion
		
		#region renderer stuff
		/// <summary>
		/// Updates the UI atlas renderer.
		/// </summary>
		/// <returns>The UI atlas renderer.</returns>
		/// <param name="renderer">Renderer.</param>
		/// <param name="mode">Mode.</param>
		public static RendererRegistration UpdateUIAtlasRenderer(this UIAtlasRenderer renderer, int mode)
		{
			var res = new RendererRegistration();

			// A regId of -1 in the returned value means nothing was registered.
			res.regId = -1;
			res.regMode = mode;
			
			if (null == renderer){return res;}
			
			var aid = renderer.AtlasId;
			
			if (aid < 0 || !KHAWUIHelper.AtlasExists(aid)){return res;}
			
			var lid = ((5 * aid) + renderer.LayId);
			
			var _has = false;

			var layer = renderer.Layer;

			// An existing registration is reused and its regMode updated, so the renderer keeps
			// its slot.
			if (UIAtlasRendererS.ContainsKey(layer) && UIAtlasRendererS[layer].ContainsKey(lid))
			{
				res = UIAtlasRendererS[layer][lid];
				
				res.regMode = mode;
				
				_has = true;
			}
			
			// A negative mode unregisters. It nulls the slot but keeps the entry with the negative
			// mode, so GetRenderer skips it and a later registration reuses the same regId.
			if (mode < 0)
			{
				if (!_has){return res;}
				
				UIAtlasRenderers[res.regId] = null;
				
				UIAtlasRendererS[layer][lid] = res;
				
				return res;
			}
			
			if (!UIAtlasRendererS.ContainsKey(layer))
			{
				UIAtlasRendererS.Add(layer, new Dictionary<int, RendererRegistration>());
			}
			
			if (!_has)
			{
				// A new registration takes the next slot index.
				res.regId = UIAtlasRenderers.Count;
				UIAtlasRenderers.Add(renderer);
				
				UIAtlasRendererS[layer].Add(lid, res);
				
				return res;
			}
			
			UIAtlasRenderers[res.regId] = renderer;
			
			UIAtlasRendererS[layer][lid] = res;
			
			return res;
		}
		
		/// <summary>
		/// Gets the renderer.
		/// </summary>
		/// <returns>The renderer.</returns>
		/// <param name="atlasRenderer">Atlas renderer.</param>
		/// <param name="layId">Lay identifier.</param>
		/// <param name="atlasId">Atlas identifier.</param>
		/// <param name="stats">Stats.</param>
		public static UIAtlasRenderer GetRenderer(this AtlasRenderer atlasRenderer, int layId, int atlasId, UIAtlasRendererStats stats = null)
		{
			_layer = atlasRenderer.Layer;

			// Same 5 * atlasId + lay key as UpdateUIAtlasRenderer, with the lay taken modulo 5:
			// atlas 3, lay 2 gives 17.
			_atlasIdKey = ((5 * atlasId) + layId % 5);
			
			if (UIAtlasRendererS.ContainsKey(_layer) && UIAtlasRendererS[_layer].ContainsKey(_atlasIdKey))
			{
				_reg = UIAtlasRendererS[_layer][_atlasIdKey];
				
				// Only an active registration (mode 0 or more) short-circuits; otherwise the scene
				// objects are located or built below.
				if (_reg.regMode >= 0) { return UIAtlasRenderers[_reg.regId]; }
			}
			
			var t = atlasRenderer.transform.root;
			
			if (null == t) { return null; }
			
			var root = t.GetComponent<UIRoot>();
			
			// The topmost transform must carry a UIRoot, or no renderer is produced.
			if (null == root) { return null; }
			
			GameObject rlgo = null;
			
			// The layer root is looked up by name, or created under the UI root with an identity
			// local transform, and then cached; a destroyed cached root reads as null and is
			// replaced.
			if (!LayerRoots.ContainsKey(_layer) || null == LayerRoots[_layer])
			{
				rlgo = GameObject.Find(string.Format("Render{0}", LayerMask.LayerToName(_layer)));
				
				if (null == rlgo)
				{
					rlgo = new GameObject(string.Format("Render{0}", LayerMask.LayerToName(_layer)));
					rlgo.layer = _layer;
					rlgo.transform.SetParent(t);
					rlgo.transform.localPosition = Vector3.zero;
					rlgo.transform.localRotation = Quaternion.identity;
					rlgo.transform.localScale = Vector3.one;
				}
				
				if (!LayerRoots.ContainsKey(_layer))
				{
					LayerRoots.Add(_layer, rlgo);
				}
				else
				{
					LayerRoots[_layer] = rlgo;
				}
			}
			else
			{
				rlgo = LayerRoots[_layer];
			}
			
			// The renderer object is found by a name built from layer, atlas and lay, or created
			// with a UIAtlasRenderer component. It is re-parented and reset on every call.
			var go = GameObject.Find(string.Format("UIAtlasRenderer_{0}_{1}.{2}", _layer, atlasId, layId % 5));
			
			if (null == go)
			{
				go = new GameObject(string.Format("UIAtlasRenderer_{0}_{1}.{2}",_layer, atlasId, layId % 5), new Type[]{typeof(UIAtlasRenderer)});
			}
			
			go.layer = _layer;
			
			go.transform.SetParent(rlgo.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			
			UIAtlasRenderer r = go.GetComponent<UIAtlasRenderer>();
			
			if (null != r)
			{
				r.SetAtlasId(_layer, layId, atlasId, stats);
				r.ShadowMode = atlasRenderer.mShadowMode;
			}
			
			return r;
		}
		
		/// <summary>
		/// Layers the root.
		/// </summary>
		/// <returns>The root.</returns>
		/// <param name="atlasRenderer">Atlas renderer.</param>
		public static GameObject LayerRoot(this AtlasRenderer atlasRenderer)
		{
			_layer = atlasRenderer.Layer;
			
			// Null until GetRenderer has found or created the root for this layer.
			return LayerRoots.ContainsKey(_layer) ? LayerRoots[_layer] : null;
		}
		#endregion
	}
}
