/*
 * Draws a tutorial pointer: an arrow beside a focus object, optionally surrounded by darkened fog
 * and a glow frame sized to that object. SetArrowType stores the arrow direction, darkness shape
 * and focus object, and measures the focus sprite to get the center size. ShowControl then places
 * the arrow and, when a darkness shape is set, sizes the frame and moves four darkness pieces to
 * the center's edges. The darkness type selects the glow sprite names, frame padding, flip and
 * background visibility through parallel switch statements, and unlisted types fall back to no
 * frame sprite and zero padding.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.data;

namespace dalbelix.ui.indicators
{
	internal class UIArrowIndicator: Control
	{
		/// <summary>
		/// Arrow constants are read only by setNeededArrow. Darkness constants drive the switch
		/// helpers, and DARKNESS_TYPE_NONE (0) disables the fog.
		/// </summary>
		public const int ARROW_TYPE_LEFT = 1;
		public const int ARROW_TYPE_BOTTOM = 2;
		public const int ARROW_TYPE_RIGHT = 3;
		public const int ARROW_TYPE_TOP = 4;
		public const int DARKNESS_TYPE_NONE = 0;
		public const int DARKNESS_TYPE_RECTANGLE = 1;
		public const int DARKNESS_TYPE_CIRCLE = 2;
		public const int DARKNESS_TYPE_BUTTON = 3;
		public const int DARKNESS_TYPE_HEXAGONE = 4;
		public const int DARKNESS_TYPE_SMALL_BUTTON = 5;
		public const int DARKNESS_TYPE_PROGRESS_BUTTON = 6;
		public const int DARKNESS_TYPE_HEXAGONE_QUEST = 7;

		public const int DARKNESS_TYPE_BUTTON_ASSISTANT_MOBILE = 10;
		public const int DARKNESS_TYPE_BUTTON_SMALL_MOBILE = 11;
		public const int DARKNESS_TYPE_BUTTON_MOBILE = 12;
		public const int DARKNESS_TYPE_HEXAGONE_MOBILE = 13;

		public const int DARKNESS_TYPE_GUI_BUTTON_LEFT_MOBILE = 14;
		public const int DARKNESS_TYPE_GUI_BUTTON_CENTER_MOBILE = 15;
		public const int DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE = 16;

		public const int DARKNESS_TYPE_BUTTON_CLOSE_MOBILE = 17;


		[SerializeField]
		private UISprite spriteFocusFrame;

		[SerializeField]
		private GameObject goArrow;

		[SerializeField]
		private GameObject goArrowBottom;
		
		[SerializeField]
		private GameObject goArrowTop;
		
		[SerializeField]
		private GameObject goArrowRight;
		
		[SerializeField]
		private GameObject goArrowLeft;
		
		[SerializeField]
		private GameObject goFogOfWar;
		
		[SerializeField]
		private GameObject goFrameDarkness;
		
		[SerializeField]
		private GameObject goDarkness;
		
		[SerializeField]
		private GameObject goTop;
		
		[SerializeField]
		private GameObject goBottom;
		
		[SerializeField]
		private GameObject goLeft;
		
		[SerializeField]
		private GameObject goRight;

		private int _arrowType;
		private int _darknessType;
		/// <summary>
		/// Width and height of the focus sprite, or zero when there is no darkness type or no
		/// UISprite; used for the arrow offset and darkness placement.
		/// </summary>
		private Vector2 _centerSize;
		private GameObject _focusObject;
		private UISprite _topDarknessSprite;
		private UISprite _bottomDarknessSprite;
		private UISprite _spriteFrameDarkness;
		
		private UISprite _focusObjectSprite;
		
		/// <summary>
		/// Must run before ShowControl and returns this for chaining. needDarkness only toggles
		/// goDarkness, independently of darknessType. A positive darknessType requires a non-null
		/// focusObject, because GetComponent is called on it.
		/// </summary>
		public UIArrowIndicator SetArrowType(int arrowType, int darknessType, GameObject focusObject, bool needDarkness = true)
		{
			this._arrowType = arrowType;
			this._darknessType = darknessType;
			this._focusObject = focusObject;
			
			goDarkness.SetActive(needDarkness);
			
			// Example: a 120x40 focus sprite gives a center size of (120, 40).
			if(_darknessType > DARKNESS_TYPE_NONE)
			{
				_focusObjectSprite = _focusObject.GetComponent<UISprite>();
				
				if(_focusObjectSprite != null)
				{
					this._centerSize = new Vector2(_focusObjectSprite.width, _focusObjectSprite.height);
				}
				else
				{
					this._centerSize = new Vector2(0,0);
				}
			}
			else
			{
				this._centerSize = new Vector2(0,0);
			}
			
			return this;
		}
		
		public override ControlType getType ()
		{
			return ControlType.Notification;
		}
		
		/// <summary>
		/// Both steps read the fields set by SetArrowType, so that call must come first.
		/// </summary>
		public override void ShowControl ()
		{
			setNeededArrow();
			setDarkness();
			
			base.ShowControl();
		}
		
		public override void UpdateControl ()
		{
			base.UpdateControl();
		}
		
		public override void HideControl ()
		{
			base.HideControl();
		}
		
		private void setNeededArrow()
		{
			// Offsets goArrow by half the center size: with 120x40, LEFT puts it at x=60, RIGHT at
			// x=-60, TOP at y=-20 and BOTTOM at y=20. An unknown arrowType leaves the arrows as
			// they were.
			switch(_arrowType)
			{
			case ARROW_TYPE_LEFT:
				goArrowLeft.SetActive(true);
				goArrow.transform.localPosition = new Vector2(_centerSize.x / 2, 0);

				goArrowRight.SetActive(false);
				goArrowTop.SetActive(false);
				goArrowBottom.SetActive(false);			
				
				break;
				
			case ARROW_TYPE_RIGHT:
				goArrowLeft.SetActive(false);
				goArrowRight.SetActive(true);
				goArrow.transform.localPosition = new Vector2(-_centerSize.x / 2, 0);

				goArrowTop.SetActive(false);	
				goArrowBottom.SetActive(false);
				
				break;
				
			case ARROW_TYPE_TOP:

				goArrowLeft.SetActive(false);
				goArrowRight.SetActive(false);
				
				goArrowTop.SetActive(true);
				goArrow.transform.localPosition = new Vector2(0, -_centerSize.y / 2);

				goArrowBottom.SetActive(false);
                
                break;
				
			case ARROW_TYPE_BOTTOM:

				goArrowLeft.SetActive(false);
				goArrowRight.SetActive(false);
				goArrowTop.SetActive(false);

				goArrowBottom.SetActive(true);
				goArrow.transform.localPosition = new Vector2(0, _centerSize.y / 2);

                
            break;
			}
			
		}
		
		private void setDarkness()
		{
			// Fog appears only when both a darkness type and a focus object are set.
			if(_darknessType > DARKNESS_TYPE_NONE && _focusObject != null)
			{
				goFogOfWar.SetActive(true);
				
				setDarknessCenter();
				setDarknessParts();
			}
			else
			{
				goFogOfWar.SetActive(false);
			}
		}

		private void setDarknessCenter()
		{
			if(_focusObject != null && spriteFocusFrame != null)
			{
				// The darkness frame sprite is looked up once and cached.
				if(_spriteFrameDarkness == null)
				{
					_spriteFrameDarkness = goFrameDarkness.GetComponent<UISprite>();
				}
				
				// Without a UISprite on the focus object the frame keeps its size, though the fog
				// pieces are still placed around a zero center.
				if(spriteFocusFrame != null && _focusObjectSprite != null)
				{
					// The name getter also sets goFrameDarkness visibility, and the background
					// getter, called second, only repeats that setting for the types it touches.
					KHAWUIHelper.setControlImage(spriteFocusFrame, this.getFocusFrameSpriteName());
					KHAWUIHelper.setControlImage(_spriteFrameDarkness, this.getFocusFrameBGSpriteName());
					
					this.setGlowPartsFlip();
					
					// Example: a 100x50 focus with BUTTON padding 4 gives a 104x54 frame, while
					// the darkness frame stays 100x50; CLOSE_MOBILE adds 80 to both.
					spriteFocusFrame.width = _focusObjectSprite.width + this.getFrameBorder();
					spriteFocusFrame.height = _focusObjectSprite.height + this.getFrameBorder();
					
					_spriteFrameDarkness.width = _focusObjectSprite.width + this.getDarknessBorder();
					_spriteFrameDarkness.height = _focusObjectSprite.height + this.getDarknessBorder();
				}
			}
		}

		private void setDarknessParts()
		{
			// With a 120x40 center, the side pieces sit at x=±60, and the top and bottom pieces
			// are 120 wide at y=20 and y=-20.
			goRight.transform.localPosition = new Vector3(_centerSize.x / 2, 0);
			goLeft.transform.localPosition = new Vector3(-_centerSize.x/ 2, 0);

			
			if(_topDarknessSprite == null)
			{
				_topDarknessSprite = goTop.GetComponent<UISprite>();
			}
			_topDarknessSprite.width = (int)_centerSize.x;
			goTop.transform.localPosition = new Vector3(0, _centerSize.y / 2);
			
			if(_bottomDarknessSprite == null)
			{
				_bottomDarknessSprite = goBottom.GetComponent<UISprite>();
			}
			_bottomDarknessSprite.width = (int)_centerSize.x;
			goBottom.transform.localPosition = new Vector3(0, -_centerSize.y / 2);
		}
		
		private void setGlowPartsFlip()
		{
			// Only the right-end GUI type mirrors both sprites, which lets it reuse the left-end
			// sprite names.
			switch(_darknessType)
			{
			case DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE:
				spriteFocusFrame.flip = UIBasicSprite.Flip.Both;
				_spriteFrameDarkness.flip = UIBasicSprite.Flip.Both;
				
				break;
			default:
				spriteFocusFrame.flip = UIBasicSprite.Flip.Nothing;
				_spriteFrameDarkness.flip = UIBasicSprite.Flip.Nothing;
				
				break;
			}
		}
		
		/// <summary>
		/// Only the close-button type pads the darkness frame.
		/// </summary>
		private int getDarknessBorder()
		{
			switch(_darknessType)
			{
			case DARKNESS_TYPE_BUTTON_CLOSE_MOBILE:
				return 80;
			}
			
			return 0;
		}
		
		/// <summary>
		/// The padding is added to both width and height; the hexagon type's -10 makes the frame
		/// smaller than the focus sprite.
		/// </summary>
		private int getFrameBorder()
		{
			switch(_darknessType)
			{
			case DARKNESS_TYPE_RECTANGLE:
				return DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE;
			case DARKNESS_TYPE_BUTTON:
				return 4;
			case DARKNESS_TYPE_CIRCLE:
				return 4;
			case DARKNESS_TYPE_HEXAGONE:
				return - 10;
			case DARKNESS_TYPE_SMALL_BUTTON:
				return 4;
			case DARKNESS_TYPE_PROGRESS_BUTTON:
				return 8;
			case DARKNESS_TYPE_HEXAGONE_QUEST:
				return 8;
			case DARKNESS_TYPE_BUTTON_ASSISTANT_MOBILE:
				return 8;
			case DARKNESS_TYPE_BUTTON_SMALL_MOBILE:
				return 8;
			case DARKNESS_TYPE_BUTTON_MOBILE:
				return 8;
			case DARKNESS_TYPE_HEXAGONE_MOBILE:
				return 28;
			case DARKNESS_TYPE_GUI_BUTTON_LEFT_MOBILE:
				return 8;
			case DARKNESS_TYPE_GUI_BUTTON_CENTER_MOBILE:
				return 8;
			case DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE:
				return 8;
			case DARKNESS_TYPE_BUTTON_CLOSE_MOBILE:
				return 80;
			}
			
			return 0;
		}
		
		/// <summary>
		/// Also shows or hides goFrameDarkness per type; unlisted types hide it and return an empty
		/// name.
		/// </summary>
		private string getFocusFrameSpriteName()
		{
			switch(_darknessType)
			{
			case DARKNESS_TYPE_RECTANGLE:
				goFrameDarkness.SetActive(false);
				return "tutorial_glow_rectangle";
			case DARKNESS_TYPE_BUTTON:
				goFrameDarkness.SetActive(false);
				return "tutorial_glow_button";
			case DARKNESS_TYPE_CIRCLE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_circle";
			case DARKNESS_TYPE_HEXAGONE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_hex";
			case DARKNESS_TYPE_SMALL_BUTTON:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_button_small";
			case DARKNESS_TYPE_PROGRESS_BUTTON:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_progress";
			case DARKNESS_TYPE_HEXAGONE_QUEST:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_hex_science";
			case DARKNESS_TYPE_BUTTON_SMALL_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_button_small_mob";
			case DARKNESS_TYPE_BUTTON_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_button_mob";
			case DARKNESS_TYPE_BUTTON_ASSISTANT_MOBILE:
				goFrameDarkness.SetActive(false);
				return "tutorial_glow_button_mob";
			case DARKNESS_TYPE_HEXAGONE_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_hex_button_mob";
			case DARKNESS_TYPE_GUI_BUTTON_LEFT_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_guI_button_end_mob";
			case DARKNESS_TYPE_GUI_BUTTON_CENTER_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_gui_button_row_mob";
			case DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_guI_button_end_mob";
			case DARKNESS_TYPE_BUTTON_CLOSE_MOBILE:
				goFrameDarkness.SetActive(false);
				return "tutorial_glow_rectangle";
			}
			
			goFrameDarkness.SetActive(false);
			return string.Empty;
		}
		
		/// <summary>
		/// The RECTANGLE and CLOSE_MOBILE types return no background, and the name getter has
		/// already hidden the frame for both.
		/// </summary>
		private string getFocusFrameBGSpriteName()
		{
			switch(_darknessType)
			{
			case DARKNESS_TYPE_RECTANGLE:
				return string.Empty;
			case DARKNESS_TYPE_BUTTON:
				return "tutorial_glow_button_bg";
			case DARKNESS_TYPE_CIRCLE:
				return "tutorial_glow_circle_bg";
			case DARKNESS_TYPE_HEXAGONE:
				return "tutorial_glow_hex_bg";
			case DARKNESS_TYPE_SMALL_BUTTON:
				return "tutorial_glow_button_small_bg";
			case DARKNESS_TYPE_PROGRESS_BUTTON:
				return "tutorial_glow_progress_bg";
			case DARKNESS_TYPE_HEXAGONE_QUEST:
				return "tutorial_glow_hex_science_bg";
			case DARKNESS_TYPE_BUTTON_SMALL_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_button_small_bg_mob";
			case DARKNESS_TYPE_BUTTON_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_button_bg_mob";
			case DARKNESS_TYPE_HEXAGONE_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_hex_button_bg_mob";
			case DARKNESS_TYPE_GUI_BUTTON_LEFT_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_guI_button_end_mob_bg";
			case DARKNESS_TYPE_GUI_BUTTON_CENTER_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_gui_button_row_mob_bg";
			case DARKNESS_TYPE_GUI_BUTTON_RIGHT_MOBILE:
				goFrameDarkness.SetActive(true);
				return "tutorial_glow_guI_button_end_mob_bg";
			case DARKNESS_TYPE_BUTTON_ASSISTANT_MOBILE:
				goFrameDarkness.SetActive(false);
				return "tutorial_glow_guI_button_end_mob_bg";
			case DARKNESS_TYPE_BUTTON_CLOSE_MOBILE:
				goFrameDarkness.SetActive(false);
				return string.Empty;
			}
			
			return string.Empty;
		}
	}
}
