/*
 * Shows one saved map mark as a card with its icon, title and coordinates, and routes its buttons.
 * Edit and action both open the mark editor in edit mode, delete sends a wrapper request keyed by
 * the mark's cell, and go centres the global map on the mark and closes the surrounding screens.
 * SetMark and SetParentControl must both be called before any button is clicked, because the
 * handlers read _mark and the parent MarksControl.
 */
namespace dalbelix.ui.marks
{
using UnityEngine;
using dalbelix.communication;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.more;
using dalbelix.ui.popups;
using dalbelix.components;
using synelix.subscription;

public class MarkCard
	:
		Control
	{
        /// <summary>
        /// Mode value passed to MarkAddControl.Set when editing an existing mark.
        /// </summary>
        const int ACTION_BUTTON_EDIT = 2;

        [SerializeField] UISprite spriteCityIcon;
        [SerializeField] GameObject goDialogWindow;
        [SerializeField] GameObject goGoButton;

        UserMark _mark;

        Control parentControl;

	    public MarkCard()
	    {
	    }
	
		public override ControlType getType()
		{
			return ControlType.SliderCard;
		}
	
	    public MarkCard SetMark(UserMark mark)
		{
			_mark = mark;
            KHAWUIHelper.setControlImage(spriteCityIcon, _mark.Image);
            return this;
        }

        public override void ShowControl()
        {
            base.ShowControl();
        }

        public override void HideControl()
        {
            base.HideControl();
        }

        public MarkCard SetParentControl(Control control)
        {
            parentControl = control;
            return this;
        }

        public bool CheckDialogWindow()
        {
            return goDialogWindow.activeSelf;
        }
        public void DeactivateDialogWindow()
        {
        }

	    string getNameLabelText(ManagedLabel mLabel)
	    {
            // Marks with an id below 1 produce no label text.
            if (_mark.Id < 1)
                return null;

            return _mark.Title;
	    }

	    string getCoordsLabelText(ManagedLabel mLabel)
	    {
            if (_mark.Id < 1)
                return null;

            return string.Format("({0}:{1})", _mark.MapCell.getVectorCoordinates().x, _mark.MapCell.getVectorCoordinates().y);
	    }

	    private string getETCLabelText(ManagedLabel mLabel)
	    {
            return "...";
	    }

		bool actionButtonClick(GameObject go)
		{
            parentControl.GetComponent<MarksControl>().SetMarkChanged();
            Controls.get<MarkAddControl>().Set(_mark.MapCell, ACTION_BUTTON_EDIT).ShowControl();
			return true;
		}

		bool editButtonClick(GameObject go)
		{
            parentControl.GetComponent<MarksControl>().SetMarkChanged();
            Controls.get<MarkAddControl>().Set(_mark.MapCell, ACTION_BUTTON_EDIT).ShowControl();
            return true;
		}

		bool deleteButtonClick(GameObject go)
        {
            // The parent is flagged as changed before the id check, so it is flagged even when the
            // delete is refused.
            parentControl.GetComponent<MarksControl>().SetMarkChanged();
			if (_mark.Id < 1)
				return false;

            int status1 = WrapperHelper.wrapperRequest(200, _mark.MapCell.ToString());
            // Reports success only when the request returns a positive status.
            if (status1 > 0)
                return true; 
            return false;
		}

		bool goButtonClick(GameObject go)
		{
			if (_mark.Id < 1)
				return false;
			
			GameController.ShowGlobalMapOnTile(_mark.MapCell.getVectorCoordinates());
			Controls.get<MoreControl>().HideControl();
            parentControl.HideControl();

			return true;
		}
	    bool bGClick(GameObject go)
	    {
            // Hands the parent the grid this card sits in, taken from the card's parent transform.
            parentControl.GetComponent<MarksControl>().CheckPopup(transform.parent.GetComponent<UIGrid>());
            return true;
        }
	}
}
