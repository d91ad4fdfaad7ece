/*
 * A small coordinate-entry popup that reads typed X and Y values, limits them to the map bounds
 * and moves the global map camera to that tile. The X and Y labels show "X" and "Y" as
 * placeholders when empty, and validation relies on this to tell which field is missing. Update
 * handles Tab to cycle focus and Return to submit. UpdateControl re-validates on each refresh, so
 * the warning sprites and label colours always match the current input. HideControl clears both
 * fields and warnings, so every opening starts blank.
 */
using System;
using dalbelix.components;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.popups {
	internal class EnterCoordinatesControl : Control {
		/// <summary>
		/// Warning states passed to setWarningMarks; each value chooses which field or fields are
		/// drawn as wrong.
		/// </summary>
		private const int WARNING_STATE_NORMAL = 0;
		private const int WARNING_STATE_WRONG_X = 1;
		private const int WARNING_STATE_WRONG_Y = 2;
		private const int WARNING_STATE_WRONG_BOTH = 3;

		[SerializeField]
		private ManagedLabel lblOutputCoordinateXLabel;
		[SerializeField]
		private ManagedLabel lblOutputCoordinateYLabel;
		[SerializeField]
		private GameObject goWrongCoordinatesMark;
		[SerializeField]
		private GameObject goColliderInputCoordinateXLabel;
		[SerializeField]
		private GameObject goWrongCoordinateXSprite;
		[SerializeField]
		private GameObject goColliderInputCoordinateYLabel;
		[SerializeField]
		private GameObject goWrongCoordinateYSprite;

		/// <summary>
		/// Label colour pairs: the red text with red shadow marks a wrong field, and the white text
		/// with blue shadow is the normal look.
		/// </summary>
		private Color32 COLOR_RED = new Color32(255, 181, 181, 255);
		private Color32 COLOR_WHITE = new Color32(199, 199, 199, 255);
		private Color32 COLOR_SHADOW_BLUE = new Color32(0, 186, 255, 255);
		private Color32 COLOR_SHADOW_RED = new Color32(214, 0, 0, 255);

		/// <summary>
		/// Last validated, bounds-limited coordinates. They are written only when both fields hold
		/// values, and enterCoordinates reads them.
		/// </summary>
		private int _coordinateX;
		private int _coordinateY;

		/// <summary>
		/// Looked up in ShowControl, so HideControl and changeFieldFocus depend on ShowControl
		/// having run first.
		/// </summary>
		private UIInput _inputX;
		private UIInput _inputY;

		private void Update() {
			if (Input.GetKeyDown(KeyCode.Tab)) {
				changeFieldFocus();
			}
			
			if (Input.GetKeyDown(KeyCode.Return)) {
				enterCoordinates();
			}
		}
		
		/// <summary>
		/// Moves focus one step along the cycle: neither field, then X, then Y, then neither again.
		/// If both fields are selected, both are cleared.
		/// </summary>
		public void changeFieldFocus() {
			if (!_inputX.isSelected && !_inputY.isSelected) {
				_inputX.isSelected = true;
			}
			else if (_inputX.isSelected && !_inputY.isSelected) {
				_inputX.isSelected = false;
				_inputY.isSelected = true;
			}
			else {
				_inputX.isSelected = false;
				_inputY.isSelected = false;
			}
		}
		
		public override ControlType getType() {
			return ControlType.SmallInterface;
		}
		
		/// <summary>
		/// The inputs are fetched before changeFieldFocus, and that call puts focus on X when
		/// neither field is selected.
		/// </summary>
		public override void ShowControl() {
			base.ShowControl();
			_inputX = goColliderInputCoordinateXLabel.GetComponent<UIInput>();
			_inputY = goColliderInputCoordinateYLabel.GetComponent<UIInput>();
			changeFieldFocus();
		}

		public override void UpdateControl() {
			checkAndValidateCoordinates();
			base.UpdateControl();
		}

		/// <summary>
		/// Clearing the inputs and removing focus here means the next ShowControl opens with empty
		/// fields and no leftover warning marks.
		/// </summary>
		public override void HideControl() {
			setWarningMarks(WARNING_STATE_NORMAL);
			goColliderInputCoordinateXLabel.GetComponent<UIInput>().value = string.Empty;
			goColliderInputCoordinateYLabel.GetComponent<UIInput>().value = string.Empty;
			_inputX.RemoveFocus();
			_inputY.RemoveFocus();
			base.HideControl();
		}

		// Localization methods
		protected string getOutputCoordinateXLabelText(ManagedLabel mLabel) {
			return "X";
		}

		protected string getOutputCoordinateYLabelText(ManagedLabel mLabel) {
			return "Y";
		}

		// Button clicks
		protected bool moveToPointButtonClick(GameObject go) {
			enterCoordinates();
			return true;
		}

		/// <summary>
		/// Moves the map and closes the popup only when validation passes. Otherwise the popup
		/// stays open with the warning marks set by validation.
		/// </summary>
		public void enterCoordinates() {
			if (checkAndValidateCoordinates()) {
				GlobalMapController.getInstance().MoveGlobalMapToTile(new Vector2(_coordinateX, _coordinateY), 0.01f, null);
				HideControl();
			}
		}

		/// <summary>
		/// In every state both label colours and both shadow colours are set, so switching between
		/// states leaves no colour from an earlier state behind.
		/// </summary>
		private void setWarningMarks(int state) {
			switch (state) {
				case WARNING_STATE_NORMAL:
					goWrongCoordinatesMark.SetActive(false);
					goWrongCoordinateXSprite.SetActive(false);
					goWrongCoordinateYSprite.SetActive(false);
					lblOutputCoordinateXLabel.GetComponent<UILabel>().color = COLOR_WHITE;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().color = COLOR_WHITE;
					lblOutputCoordinateXLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_BLUE;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_BLUE;
					break;
				case WARNING_STATE_WRONG_X:
					goWrongCoordinateXSprite.SetActive(true);
					goWrongCoordinateYSprite.SetActive(false);
					lblOutputCoordinateXLabel.GetComponent<UILabel>().color = COLOR_RED;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().color = COLOR_WHITE;
					lblOutputCoordinateXLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_RED;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_BLUE;
					break;
				case WARNING_STATE_WRONG_Y:
					goWrongCoordinateXSprite.SetActive(false);
					goWrongCoordinateYSprite.SetActive(true);
					lblOutputCoordinateXLabel.GetComponent<UILabel>().color = COLOR_WHITE;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().color = COLOR_RED;
					lblOutputCoordinateXLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_BLUE;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_RED;
					break;
				case WARNING_STATE_WRONG_BOTH:
					goWrongCoordinateXSprite.SetActive(true);
					goWrongCoordinateYSprite.SetActive(true);
					lblOutputCoordinateXLabel.GetComponent<UILabel>().color = COLOR_RED;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().color = COLOR_RED;
					lblOutputCoordinateXLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_RED;
					lblOutputCoordinateYLabel.GetComponent<UILabel>().effectColor = COLOR_SHADOW_RED;
					break;
			}
		}

		/// <summary>
		/// Reads the label text, not the input value. An empty field therefore shows up as the "X"
		/// or "Y" placeholder.
		/// </summary>
		private bool checkAndValidateCoordinates() {
			string coordinateXString = lblOutputCoordinateXLabel.GetComponent<UILabel>().text;
			string coordinateYString = lblOutputCoordinateYLabel.GetComponent<UILabel>().text;

			// This accepts only when both labels hold something other than empty or the
			// placeholder. Non-numeric text makes Convert.ToInt32 throw, because nothing here
			// catches the exception.
			if (coordinateXString != string.Empty && coordinateXString != "X" && coordinateYString != string.Empty && coordinateYString != "Y") {
				setWarningMarks(WARNING_STATE_NORMAL);
				_coordinateX = Convert.ToInt32(coordinateXString);
				// Limits X to the range 0 to mapWidth. For example, "-5" becomes 0, and a value
				// above mapWidth becomes mapWidth. Y is limited the same way against mapHeight.
				if (_coordinateX < 0) {
					_coordinateX = 0;
				}
				if (_coordinateX > GameState.mapWidth) {
					_coordinateX = GameState.mapWidth;
				}
				_coordinateY = Convert.ToInt32(coordinateYString);
				if (_coordinateY < 0) {
					_coordinateY = 0;
				}
				if (_coordinateY > GameState.mapHeight) {
					_coordinateY = GameState.mapHeight;
				}
				
				return true;
			}
                   
			// Picks a warning state from which labels still show their placeholder. If neither
			// does, yet validation failed (for example, one label is empty text), no branch runs
			// and the current marks stay as they are.
			if (coordinateXString == "X" && coordinateYString == "Y") {
				setWarningMarks(WARNING_STATE_WRONG_BOTH);		
			}
			else if (coordinateXString == "X" && coordinateYString != "Y") {
				setWarningMarks(WARNING_STATE_WRONG_X);				
			}
			else if (coordinateXString != "X" && coordinateYString == "Y") {
				setWarningMarks(WARNING_STATE_WRONG_Y);				
			}

			return false;
		}
	}
}
