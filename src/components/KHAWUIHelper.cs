/*
 * Gives static access to the NGUI atlases, map objects, animation data and render statistics held
 * by the enabled scene instance, plus helpers for sprites, buttons, item backgrounds and hierarchy
 * lookup. OnEnable registers the instance and fills the static Sprites and MapObjects dictionaries
 * from the inspector lists, keyed by name and valued by list index; OnDisable clears them again.
 * Helpers that read the instance do nothing or return a default while none is enabled. Sprite
 * lookups go from name to atlas index to UIAtlas, and the blocked and gray helpers swap a sprite's
 * material for one named after its atlas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dalbelix.animation.info;
using dalbelix.animation.bin;
using System.Linq;
using dalbelix.components.RenderAtlas;
using dalbelix.data;

namespace dalbelix.components {

    [ExecuteInEditMode]
    public class KHAWUIHelper : MonoBehaviour {

        /// <summary>
        /// Set in OnEnable and cleared in OnDisable; because of ExecuteInEditMode this also happens
        /// in the editor. A helper enabled later replaces the earlier one here.
        /// </summary>
        private static KHAWUIHelper _instance = null;

        public List<UIAtlas> ListUIAtlas;

        public List<MapObject> ListMapObjects;

        public DalbelixBinAnimation BinAnimationInfo;

        [HideInInspector]
        [SerializeField]
        public List<IntDictValueListStats> vertsStatistics;

        [HideInInspector]
        [SerializeField]
        public List<UIAtlasRendererStats> uv2Statistics;

        [HideInInspector]
        [SerializeField]
        public List<int> useStatistics;

        public static DalbelixBinAnimation AnimationInfo {
            get {
                return ( _instance != null ) ? _instance.BinAnimationInfo : null;
            }
        }

        public static int AtlasCount {
            get {
                return ( _instance != null ) ? _instance.ListUIAtlas.Count : 0;
            }
        }

        /// <summary>
        /// Returns a new list of the entries matching both layer and layId. The list is empty, not
        /// null, when nothing matches or no instance is enabled.
        /// </summary>
        public static List<IntDictValueListStats> GetVertsStatistics( int layer, int layId ) {
            List<IntDictValueListStats> result = new List<IntDictValueListStats>();
            if( _instance == null || _instance.vertsStatistics == null ) {
                return result;
            }

            foreach( var ast in _instance.vertsStatistics ) {
                if( ast.layer == layer && ast.layId == layId ) {
                    result.Add( ast );
                }
            }

            return result;
        }

        /// <summary>
        /// Same filter as GetVertsStatistics, applied to the UV2 entries.
        /// </summary>
        public static List<UIAtlasRendererStats> GetUV2Statistics( int layer, int layId ) {
            List<UIAtlasRendererStats> result = new List<UIAtlasRendererStats>();
            if( _instance == null || _instance.uv2Statistics == null ) {
                return result;
            }

            foreach( var ast in _instance.uv2Statistics ) {
                if( ast.layer == layer && ast.layId == layId ) {
                    result.Add( ast );
                }
            }

            return result;
        }

        /// <summary>
        /// True only when the layer appears in useStatistics.
        /// </summary>
        public static bool GetUseStatistics( int layer ) {
            if( _instance == null || _instance.useStatistics == null || _instance.useStatistics.Count < 1 ) {
                return false;
            }
            return _instance.useStatistics.Contains( layer );
        }

        /// <summary>
        /// Indexes ListUIAtlas by the position recorded in Sprites, and out-of-range ids give null.
        /// The entry itself may be null, since OnEnable skips null atlases without removing them.
        /// </summary>
        public static UIAtlas GetAtlasByID( int atlasId ) {
            if( _instance == null || atlasId < 0 || atlasId >= _instance.ListUIAtlas.Count ) {
                return null;
            }
            return _instance.ListUIAtlas[atlasId];
        }

        /// <summary>
        /// Finds the atlas index through Sprites, so a name present in several atlases is served
        /// from the first one registered.
        /// </summary>
        public static UISpriteData GetSprite( string spriteName ) {
            if( _instance == null || !Sprites.ContainsKey( spriteName ) ) {
                return null;
            }
            return _instance.ListUIAtlas[Sprites[spriteName]].GetSprite( spriteName );
        }

        /// <summary>
        /// Resolves the name through MapObjects, then checks the stored index against the current
        /// list length.
        /// </summary>
        public static MapObject GetMapObjectByName( string moName ) {
            if( _instance == null || !MapObjects.ContainsKey( moName ) ) {
                return null;
            }
            var moId = MapObjects[moName];
            if( moId < 0 || moId >= _instance.ListMapObjects.Count ) {
                return null;
            }
            return _instance.ListMapObjects[moId];
        }

        /// <summary>
        /// Maps a sprite name to its ListUIAtlas index. It is filled in OnEnable, cleared in
        /// OnDisable, and shared by all instances because it is static.
        /// </summary>
        public static Dictionary<string, int> Sprites = new Dictionary<string, int>();

        /// <summary>
        /// Maps a map object's Name to its ListMapObjects index, with the same lifecycle as
        /// Sprites.
        /// </summary>
        public static Dictionary<string, int> MapObjects = new Dictionary<string, int>();

        public static bool AtlasExists( int atlasId ) {
            return _instance != null && atlasId >= 0 && atlasId < _instance.ListUIAtlas.Count;
        }

        /// <summary>
        /// -1 means not computed yet. Awake sets 1 for a Windows player with a shader level below
        /// 40 on a Direct3D device, else 0, and computes it once per process.
        /// </summary>
        public static int dx9BugWorkaround = -1;

        /// <summary>
        /// The cast -1 marks the color space as not read yet; Awake caches
        /// QualitySettings.activeColorSpace on the first run.
        /// </summary>
        public static ColorSpace mColorSpace = ( ColorSpace )( -1 );

        private void Awake() {
            if( dx9BugWorkaround == -1 ) {
                var platform = Application.platform;
                dx9BugWorkaround = ( platform == RuntimePlatform.WindowsPlayer
                    && SystemInfo.graphicsShaderLevel < 40 && SystemInfo.graphicsDeviceVersion.Contains( "Direct3D" ) ) ? 1 : 0;
            }

            if( mColorSpace == ( ColorSpace )( -1 ) ) {
                mColorSpace = QualitySettings.activeColorSpace;
            }
        }

        private void OnDisable() {
            _instance = null;
            Sprites.Clear();
            MapObjects.Clear();
        }

        private void OnEnable() {
            _instance = this;

            int atlasId = -1;
            // The index is incremented before the null check, so a skipped null atlas still uses
            // up its index and later ids stay equal to their list positions.
            while( atlasId < ListUIAtlas.Count - 1 ) {
                atlasId++;
                UIAtlas atlas = ListUIAtlas[atlasId];
                if( atlas == null ) {
                    continue;
                }
                var spriteList = atlas.GetListOfSprites();
                foreach( string sprite in spriteList ) {
                    // The first atlas listing a name keeps it; the same name in a later atlas is
                    // ignored.
                    if( !Sprites.ContainsKey( sprite ) ) {
                        Sprites.Add( sprite, atlasId );
                    }
                }
            }

            int mObjectId = -1;
            while( mObjectId < ListMapObjects.Count - 1 ) {
                mObjectId++;
                MapObject mObject = ListMapObjects[mObjectId];
                if( mObject == null ) {
                    continue;
                }
                // Unlike sprites, names are added with Dictionary.Add, so two map objects with the
                // same Name make it throw ArgumentException.
                MapObjects.Add( mObject.Name, mObjectId );
            }
        }

        /// <summary>
        /// Disabling applies the blocked material, puts UIButton and UIButtonColor into Disabled,
        /// turns off the BoxCollider so clicks stop, and sets the label alpha to 0.5. Enabling
        /// reverses this and sets the label alpha to labelAlpha. Components missing from the object
        /// are skipped.
        /// </summary>
        public static void SetButtonState( bool enabled, GameObject button, float labelAlpha = 1.0f ) {
            if( null == _instance || button == null ) {
                return;
            }

            UIButton buttonA = button.GetComponent<UIButton>();
            if( buttonA != null ) {
                if( enabled ) {
                    SetSpriteBlocked( false, button );
                    buttonA.SetState( UIButtonColor.State.Normal, true );
                } else {
                    SetSpriteBlocked( true, button );
                    buttonA.SetState( UIButtonColor.State.Disabled, true );
                }

            }
            UIButtonColor buttonB = button.GetComponent<UIButtonColor>();
            if( buttonB != null ) {
                if( enabled ) {
                    SetSpriteBlocked( false, button );
                    buttonB.SetState( UIButtonColor.State.Normal, true );
                } else {
                    SetSpriteBlocked( true, button );
                    buttonB.SetState( UIButtonColor.State.Disabled, true );
                }
            }
            BoxCollider collider = button.GetComponent<BoxCollider>();
            if( collider != null ) {
                collider.enabled = enabled;
            }
            UILabel label = button.GetComponent<UILabel>();
            if( label != null ) {
                label.color = new Color( label.color.r, label.color.g, label.color.b,
                    ( enabled ? labelAlpha : 0.5f ) );
            }
        }

        /// <summary>
        /// The collider decides when present; otherwise the UIButton state decides, then the
        /// UIButtonColor state. No collider and no button component gives false.
        /// </summary>
        public static bool GetButtonState( GameObject button ) {
            if( null == _instance || button == null ) {
                return false;
            }

            BoxCollider collider = button.GetComponent<BoxCollider>();
            if( collider != null ) {
                return collider.enabled;
            } else {
                UIButton buttonA = button.GetComponent<UIButton>();
                if( buttonA != null ) {
                    return ( ( buttonA.state == UIButtonColor.State.Disabled ) ? false : true );
                } else {
                    UIButtonColor buttonB = button.GetComponent<UIButtonColor>();
                    if( buttonB != null ) {
                        return ( ( buttonB.state == UIButtonColor.State.Disabled ) ? false : true );
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Turning it on goes through SetSpriteBlockedForMobile, and turning it off clears the
        /// material override. Unlike SetSpriteBlocked, the off path needs the object to carry a
        /// UISprite.
        /// </summary>
        public static void SetSpriteGray( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( active ) {
                SetSpriteBlockedForMobile( active, sprite );
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// Same behaviour as SetSpriteGray.
        /// </summary>
        public static void SetSpriteGrayForScroll( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( active ) {
                SetSpriteBlockedForMobile( active, sprite );
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// Same behaviour as SetSpriteGray.
        /// </summary>
        public static void SetSpriteGrayForScrollScience( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( active ) {
                SetSpriteBlockedForMobile( active, sprite );
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// Same behaviour as SetSpriteGray.
        /// </summary>
        public static void SetSpriteGrayForScrollTalent( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( active ) {
                SetSpriteBlockedForMobile( active, sprite );
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// Returns quietly when the object has no UISprite.
        /// </summary>
        public static void SetSpriteBlocked( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( spriteA == null ) {
                return;
            }

            if( active ) {
                SetSpriteBlockedForMobile( active, sprite );
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// When active, looks in MobileBlockedMaterials for a material named after the sprite's
        /// atlas plus _blocked, and the last match wins. If nothing matches, or the sprite is in no
        /// registered atlas, the current material stays.
        /// </summary>
        public static void SetSpriteBlockedForMobile( bool active, GameObject sprite ) {
            if( null == _instance ) {
                return;
            }

            UISprite spriteA = sprite.GetComponent<UISprite>();
            if( spriteA == null ) {
                return;
            }

            if( active ) {
                var atlas = KHAWUIHelper.getAtlasByImage( spriteA.spriteName );
                foreach( var mat in _instance.MobileBlockedMaterials ) {
                    if( atlas != null && mat.name == atlas.name + "_blocked" ) {
                        spriteA.material = mat;
                    }
                }
            } else {
                spriteA.material = null;
            }
        }

        /// <summary>
        /// Converts channels from 0 to 255 into Unity's 0 to 1 range; for example, (255, 51, 0)
        /// gives (1, 0.2, 0, 1) with the default alpha.
        /// </summary>
        public static Color SetColor( float red, float green, float blue, float alpha = 255.0f ) {
            return new Color( red / 255.0f, green / 255.0f, blue / 255.0f, alpha / 255.0f );
        }

        public Material GrayscaleMaterial;

        public Material GrayscaleMaterialForScroll;

        public Material GrayscaleMaterialForScrollScience;

        public Material BlockedMaterial;

        public Material MobileBlockedMaterial;

        public List<Material> MobileBlockedMaterials;

        /// <summary>
        /// Truncates both sizes to int, so 12.9 becomes 12.
        /// </summary>
        public static void setImageSize( UISprite go, Vector2 size ) {
            go.SetDimensions( ( int )size.x, ( int )size.y );
        }

        /// <summary>
        /// Switches the atlas only when the name is registered in Sprites; otherwise the name is
        /// set against the sprite's current atlas.
        /// </summary>
        public static void setControlImage( UISprite go, string spriteName ) {
            if( null == _instance || null == go || spriteName == null ) {
                return;
            }
            UIAtlas atlas = KHAWUIHelper.getAtlasByImage( spriteName );
            if( atlas != null ) {
                go.atlas = atlas;
            }
            go.spriteName = spriteName;
        }

        /// <summary>
        /// Also resizes the sprite to the atlas entry's pixel width and height, but only when both
        /// the atlas and the entry are found.
        /// </summary>
        public static void setControlImageAndRestrictImageSize( UISprite go, string spriteName ) {
            if( null == _instance || null == go || spriteName == null ) {
                return;
            }
            UIAtlas atlas = KHAWUIHelper.getAtlasByImage( spriteName );
            if( atlas != null ) {
                go.atlas = atlas;
                UISpriteData sprite = atlas.GetSprite( spriteName );
                if( sprite != null ) {
                    setImageSize( go, new Vector2( sprite.width, sprite.height ) );
                }
            }
            go.spriteName = spriteName;
        }

        /// <summary>
        /// Chooses between the close and back sprite sets for the normal, hover and pressed states.
        /// </summary>
        public static void SetButtonClose( UIButton button, bool close ) {
            if( close ) {
                button.normalSprite = "button_close_no";
                button.hoverSprite = "button_close_mo";
                button.pressedSprite = "button_close_pr";
            } else {
                button.normalSprite = "button_back_no";
                button.hoverSprite = "button_back_mo";
                button.pressedSprite = "button_back_pr";
            }
        }

        /// <summary>
        /// Clears earlier finish callbacks, then plays forward with PlayReverse as the finish
        /// callback, so the tween goes out and back.
        /// </summary>
        public static void AnimatePingPongTweenerOnce( TweenPosition tweener ) {
            if( tweener != null ) {
                tweener.ClearOnFinished();
                tweener.SetOnFinished( tweener.PlayReverse );
                tweener.PlayForward();
            }
        }

        /// <summary>
        /// Null for unknown names; a known name can still give null if its index is out of range or
        /// its atlas slot is empty.
        /// </summary>
        public static UIAtlas getAtlasByImage( string spriteName ) {
            return ( !Sprites.ContainsKey( spriteName ) ) ? null : GetAtlasByID( Sprites[spriteName] );
        }

        /// <summary>
        /// Types 1 to 6 map to rarity colours; any other value leaves the colour unchanged.
        /// </summary>
        public static void setItemBGColor( UISprite bg, int itemType, float alpha = 0.5f ) {
            if( null == _instance || bg == null ) {
                return;
            }

            switch( itemType ) {
                case 1:
                    bg.color = new Color( 1.0f, 1.0f, 1.0f, alpha ); // white
                    break;
                case 2:
                    bg.color = new Color( 0.14f, 1.0f, 0.4f, alpha ); // green
                    break;
                case 3:
                    bg.color = new Color( 0.35f, 0.59f, 1.0f, alpha ); // blue
                    break;
                case 4:
                    bg.color = new Color( 0.8f, 0.4f, 1.0f, alpha ); // violet
                    break;
                case 5:
                    bg.color = new Color( 0.98f, 0.84f, 0.0f, alpha ); // gold
                    break;
                case 6:
                    bg.color = new Color( 1.0f, 0.0f, 0.0f, alpha ); // red
                    break;
            }
        }

        /// <summary>
        /// Tints white with the given alpha so the image keeps its own colours, then picks the
        /// background by type and size.
        /// </summary>
        public static void setItemBGImage( UISprite bg, int itemType, bool isSmall, float alpha = 0.5f ) {
            if( null == _instance || bg == null ) {
                return;
            }
            bg.color = new Color( 1.0f, 1.0f, 1.0f, alpha ); // white

            setControlImage( bg, getItemBGImage( itemType, isSmall ) );
        }

        /// <summary>
        /// Builds the sprite name from type and size; for example, type 3 small gives
        /// bg_flare_quality_small. An unknown type leaves the middle empty, giving bg_flare__big.
        /// </summary>
        public static string getItemBGImage( int itemType, bool isSmall ) {
            string result = "bg_flare_";
            switch( itemType ) {
                case 1:
                    result += "damaged";
                    break;
                case 2:
                    result += "simple";
                    break;
                case 3:
                    result += "quality";
                    break;
                case 4:
                    result += "perfect";
                    break;
                case 5:
                    result += "first_class";
                    break;
                case 6:
                    result += "unique";
                    break;
            }
            if( isSmall ) {
                result += "_small";
            } else {
                result += "_big";
            }
            return result;
        }

        /// <summary>
        /// Returns the localized rarity in parentheses with a leading space; unknown types give a
        /// space followed by empty parentheses.
        /// </summary>
        public static string getItemRareName( int itemType ) {
            string result = string.Empty;
            switch( itemType ) {
                case 1:
                    result = Localization.Get( "POOR" );
                    break;
                case 2:
                    result = Localization.Get( "NORMAL" );
                    break;
                case 3:
                    result = Localization.Get( "GOOD" );
                    break;
                case 4:
                    result = Localization.Get( "EXCELLENT" );
                    break;
                case 5:
                    result = Localization.Get( "TOP_CLASS" );
                    break;
                case 6:
                    result = Localization.Get( "NANOMATERIAL" );
                    break;
            }
            return string.Format( " ({0})", result );
        }

        /// <summary>
        /// Searches depth-first, checking each child's own name before its subtree, and returns the
        /// first match in child order.
        /// </summary>
        public static GameObject getControlChildByName( GameObject parent, string childName ) {
            if( childName == null || null == parent || null == parent.transform || parent.transform.childCount == 0 ) {
                return null;
            }
            GameObject result = null;
            foreach( Transform child in parent.transform ) {
                if( child.name == childName ) {
                    return child.gameObject;
                }

                result = getControlChildByName( child.gameObject, childName );
                if( result != null ) {
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks up from the object and keeps the ancestor name closest to the root that sits below
        /// UI Root, Scroll View or Grid. Names are cut at the first underscore unless the ancestor
        /// sits directly under Grid. For example, UI Root/Shop_main/Content/Button gives Content,
        /// then Shop, then stops at UI Root and returns Shop. An object with no parent returns its
        /// own name.
        /// </summary>
        public static string getMainControlNameByChildObject( GameObject childObject ) {
            var parent = childObject.transform;
            string result = childObject.name;
            while( parent.parent != null ) {
                parent = parent.parent;

                string parentName;
                if( parent.parent != null && parent.parent.name == "Grid" ) {
                    parentName = parent.name;
                } else {
                    parentName = ( ( parent.name.IndexOf( "_" ) > 0 ) ? parent.name.Substring( 0, parent.name.IndexOf( "_" ) ) : parent.name );
                }
                if( parentName != "UI Root" && parentName != "Scroll View" && parentName != "Grid" ) {
                    result = parentName;
                } else {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the element's 1-based position among the Grid children and moves the scroller up
        /// by (position minus 1) times cellHeight, lowering clipOffset.y by the same amount. For
        /// example, the third element with a cellHeight of 80 moves 160. The first element or a
        /// missing name leaves everything unchanged. The scroller needs a UIPanel when a move
        /// happens.
        /// </summary>
        public static void scrollSliderToElement( GameObject scroller, string elementName ) {
            GameObject grid = getControlChildByName( scroller, "Grid" );
            UIPanel panel = scroller.GetComponent<UIPanel>();
            if( grid != null ) {
                UIGrid gridA = grid.GetComponent<UIGrid>();
                if( gridA != null ) {
                    int elementId = 0;
                    float cellHeight = gridA.cellHeight;
                    int childId = 1;
                    foreach( var child in gridA.GetChildList() ) {
                        if( child.name == elementName ) {
                            elementId = childId;
                            break;
                        }
                        childId++;
                    }

                    if( elementId > 1 ) {
                        float heightChange = ( elementId * cellHeight - cellHeight );
                        scroller.transform.localPosition = new Vector3(
                            scroller.transform.localPosition.x,
                            scroller.transform.localPosition.y + heightChange );
                        panel.clipOffset = new Vector2( panel.clipOffset.x, ( -heightChange + panel.clipOffset.y ) );
                    }
                }
            }
        }

        /// <summary>
        /// Hides and removes each child Control before the table drops its children.
        /// </summary>
        public static void ClearTable( UITable table ) {
            if( table != null ) {
                List<Transform> childs = table.GetChildList();
                foreach( var child in childs ) {
                    Control childControl = child.GetComponent<Control>();
                    if( childControl != null ) {
                        childControl.HideControl();
                        childControl.RemoveControl();
                    }
                }
                table.Clear();
            }
        }

        /// <summary>
        /// Same as ClearTable, applied to a grid.
        /// </summary>
        public static void ClearGrid( UIGrid grid ) {
            if( grid != null ) {
                List<Transform> childs = grid.GetChildList();
                foreach( var child in childs ) {
                    Control childControl = child.GetComponent<Control>();
                    if( childControl != null ) {
                        childControl.HideControl();
                        childControl.RemoveControl();
                    }
                }
                grid.clear();
            }
        }

        /// <summary>
        /// Falls back to the first avatar in the dictionary for unknown ids; an empty dictionary
        /// makes First throw InvalidOperationException.
        /// </summary>
        public static string getUserAvatar( int id ) {
            if( GameStateStatic.avatarsDict.ContainsKey( id ) ) {
                return GameStateStatic.avatarsDict[id].Image;
            }
            return GameStateStatic.avatarsDict.First().Value.Image;
        }

    }

}
