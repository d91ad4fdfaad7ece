// Replacement for the NGUI kit (outside code that is not served): sprites and atlases. A sprite keeps the
// name of its picture in an atlas, its flip and its material override; an atlas keeps the rectangles of its
// pictures in one texture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBasicSprite : UIWidget {
	public enum Flip {
		Nothing,
		Horizontally,
		Vertically,
		Both,
	}

	[SerializeField] Flip mFlip = Flip.Nothing;

	public Flip flip {
		get { return mFlip; }
		set { mFlip = value; }
	}
}

public class UISprite : UIBasicSprite {
	// Set by the prefab or the code; kept as Object so the engine's prefab rule leaves it unset.
	[SerializeField] UnityEngine.Object mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] Material mMaterial;

	public UIAtlas atlas {
		get { return mAtlas as UIAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}

	/// <summary>The material set on this sprite, or else its atlas's material.</summary>
	public Material material {
		get {
			if (mMaterial != null) {
				return mMaterial;
			}
			return atlas != null ? atlas.spriteMaterial : null;
		}
		set { mMaterial = value; }
	}

	/// <summary>The atlas's data of this sprite's picture; null without an atlas or with a name it lacks.</summary>
	public UISpriteData GetAtlasSprite() {
		return atlas != null ? atlas.GetSprite(mSpriteName) : null;
	}
}

/// <summary>One picture of an atlas: its rectangle in the texture, in pixels, with its borders and padding.</summary>
[Serializable]
public class UISpriteData {
	public string name = "";
	public int x;
	public int y;
	public int width;
	public int height;
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;
	public int paddingLeft;
	public int paddingRight;
	public int paddingTop;
	public int paddingBottom;
}

public class UIAtlas : MonoBehaviour {
	public Material spriteMaterial;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public float pixelSize = 1f;

	public Texture texture {
		get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
	}

	public UISpriteData GetSprite(string name) {
		if (string.IsNullOrEmpty(name)) {
			return null;
		}
		foreach (UISpriteData sprite in spriteList) {
			if (sprite.name == name) {
				return sprite;
			}
		}
		return null;
	}

	/// <summary>The names of the atlas's pictures, in its order.</summary>
	public List<string> GetListOfSprites() {
		List<string> names = new List<string>();
		foreach (UISpriteData sprite in spriteList) {
			names.Add(sprite.name);
		}
		return names;
	}
}
