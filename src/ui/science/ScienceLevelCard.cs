/*
 * Draws one university level of a science tree: science slots placed by column, plus the connector
 * sprites that join them to related sciences across columns 1 to 5. A caller sets up the card with
 * SetLevel, SetParentControl and, if needed, SelectScience, then calls ShowControl or
 * UpdateControl. The update binds each science to the slot at its column and calls createLink for
 * it. createLink draws forward links from GameStateStatic.staticScienceTree with the bottom and
 * vertical connectors, and reverse links from staticScienceTreeReverse with the top connectors.
 * SetLinkState styles and sizes each sprite that createLink turns on, and SetLevel is the only
 * place connectors are turned off.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using dalbelix.ui.troop_shop;
using dalbelix.ui.science;
using dalbelix.quest;

namespace dalbelix.ui.science
{
/// <summary>
/// A Control whose registered child controls are the science slots: slot i-1 holds the science at
/// column i, and each slot carries a UIToggle and a ScienceCard. The parent must be a
/// ScienceControl, because UpdateControl and createLink cast it to that type before calling it.
/// </summary>
public class ScienceLevelCard : Control
{
	#region Fields
	
	#endregion // Fields

	#region Constructors

	#endregion // Constructors

	#region Control implementation

	#endregion // Control implementation

	#region UI handlers

	#endregion // UI handlers

	#region Methods

	/// <summary>
	/// Small light, shown only when this card is both the first and the last level; UpdateControl
	/// picks between this light, goLightBig and neither.
	/// </summary>
	[SerializeField]
	private GameObject goLight;

	/// <summary>
	/// University-level icons appear only on the first-level card: the open one once the player's
	/// university level has reached _scienceLevel, the closed one otherwise. Every other card hides
	/// both.
	/// </summary>
	[SerializeField]
	private GameObject goUniversityLevelOpenIcon;
	[SerializeField]
	private GameObject goUniversityLevelClosedIcon;

	/// <summary>
	/// Holds the 28 connector objects. For each column 1-5 there is a LinkVerticalFrom, a
	/// LinkNodeVertical, a bottom node icon and a top node icon. There are also four bottom and
	/// four top horizontal segments, one between each pair of neighbouring columns. The digit in
	/// each name is the column.
	/// </summary>
	[SerializeField]
	private LinkedGameObjects linkedGameObjects;

	/// <summary>
	/// Big light, shown when this card is the last level but not also the first.
	/// </summary>
	[SerializeField]
	private GameObject goLightBig;

	/// <summary>
	/// University level this card shows; it is compared with the player's university level for the
	/// icons and printed by getUniversityLevelCountText.
	/// </summary>
	private int _scienceLevel;

	/// <summary>
	/// Base sprite heights, restored in UpdateControl and returned by GetBaseHeight: 326 for each
	/// LinkNodeVertical and 130 for each LinkVerticalFrom. widthBetweenLevels is the height that
	/// SetLinkState's vertical mode adds per unit of width.
	/// </summary>
	private const int linkNodeVerticalSize = 326;
	private const int widthBetweenLevels = 364;
	private const int linkVerticalSize = 130;

	/// <summary>
	/// Sciences of this level as passed to SetLevel, held by reference; each one's GetPosition().x
	/// picks its slot, and createLink also searches this list for occupied columns.
	/// </summary>
	private List<Science> _sciences;
	/// <summary>
	/// Flags from SetLevel. They choose the light and the university icon, and createLink receives
	/// them too: on a first level that is not the last, a link between adjacent levels gets one
	/// extra unit of height.
	/// </summary>
	private bool _firstLevel;
	private bool _lastLevel;
	/// <summary>
	/// When true, this card draws its connectors even before the tutorial is finished.
	/// </summary>
	private bool _isFirstCard;
	/// <summary>
	/// UIToggle group given to every slot on each update; NGUI lets only one toggle per nonzero
	/// group be on, so slots that share this value across cards act as one radio set.
	/// </summary>
	private int _tabGroup;
	/// <summary>
	/// Science id queued by SelectScience. UpdateControl consumes it at most once and resets it to
	/// 0; a value of 0 or less means there is nothing to select.
	/// </summary>
	private int _selectedScienceId;

	/// <summary>
	/// Set by SetParentControl and cast to ScienceControl in UpdateControl and createLink, so it
	/// must be set before the first update.
	/// </summary>
	private Control parentControl;

    /// <summary>
    /// Used inside createLink's first pass. It is reset to true for each prerequisite and cleared
    /// by the reverse check, and that suppresses the LinkNodeVertical drop for that prerequisite.
    /// It is a field, so it keeps its last value between calls, but createLink always resets it
    /// before reading it.
    /// </summary>
    private bool LinkNodeVerticalVisible = true;

	/// <summary>
	/// Reports this card to the Control base as a SliderCard.
	/// </summary>
	public override ControlType getType()
	{
		return ControlType.SliderCard;
	}

	/// <summary>
	/// Resets the card for a new level. It hides all 28 connectors, every slot and both university
	/// icons, then stores the level data. Nothing is drawn until UpdateControl runs. The hiding is
	/// needed because createLink only turns connectors on; without it, links from an earlier level
	/// would stay visible. Returns this so SetParentControl and SelectScience can be chained.
	/// </summary>
	public ScienceLevelCard SetLevel(int level, List<Science> sciences, bool firstLevel, bool lastLevel, int tabGroup, bool isFirstCard)
	{
		// Straight per-column drops come first. Each activeSelf test only skips SetActive(false)
		// on an object that is already inactive, so the result is the same either way.
		if (linkedGameObjects.LinkVerticalFrom1.activeSelf)
		{
			linkedGameObjects.LinkVerticalFrom1.SetActive(false);
		}
		if (linkedGameObjects.LinkVerticalFrom2.activeSelf)
		{
			linkedGameObjects.LinkVerticalFrom2.SetActive(false);
		}
		if (linkedGameObjects.LinkVerticalFrom3.activeSelf)
		{
			linkedGameObjects.LinkVerticalFrom3.SetActive(false);
		}
		if (linkedGameObjects.LinkVerticalFrom4.activeSelf)
		{
			linkedGameObjects.LinkVerticalFrom4.SetActive(false);
		}
		if (linkedGameObjects.LinkVerticalFrom5.activeSelf)
		{
			linkedGameObjects.LinkVerticalFrom5.SetActive(false);
		}
		// Bottom node icons, turned on by createLink's first pass where a link turns from
		// horizontal to vertical.
		if (linkedGameObjects.IconNodeBottom1.activeSelf)
		{
			linkedGameObjects.IconNodeBottom1.SetActive(false);
		}
		if (linkedGameObjects.IconNodeBottom2.activeSelf)
		{
			linkedGameObjects.IconNodeBottom2.SetActive(false);
		}
		if (linkedGameObjects.IconNodeBottom3.activeSelf)
		{
			linkedGameObjects.IconNodeBottom3.SetActive(false);
		}
		if (linkedGameObjects.IconNodeBottom4.activeSelf)
		{
			linkedGameObjects.IconNodeBottom4.SetActive(false);
		}
		if (linkedGameObjects.IconNodeBottom5.activeSelf)
		{
			linkedGameObjects.IconNodeBottom5.SetActive(false);
		}
		// Bottom horizontal segments between neighbouring columns, used by cross-level links whose
		// prerequisite sits in another column.
		if (linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(false);
		}
		// LinkNodeVertical drops that hang under a bottom node; UpdateControl later resets their
		// heights to 326 before any of them is resized.
		if (linkedGameObjects.LinkNodeVertical1.activeSelf)
		{
			linkedGameObjects.LinkNodeVertical1.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeVertical2.activeSelf)
		{
			linkedGameObjects.LinkNodeVertical2.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeVertical3.activeSelf)
		{
			linkedGameObjects.LinkNodeVertical3.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeVertical4.activeSelf)
		{
			linkedGameObjects.LinkNodeVertical4.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeVertical5.activeSelf)
		{
			linkedGameObjects.LinkNodeVertical5.SetActive(false);
		}
		// Top node icons and, below, top segments, used by createLink's reverse pass and by
		// same-level, same-row links.
		if (linkedGameObjects.IconNodeTop1.activeSelf)
		{
			linkedGameObjects.IconNodeTop1.SetActive(false);
		}
		if (linkedGameObjects.IconNodeTop2.activeSelf)
		{
			linkedGameObjects.IconNodeTop2.SetActive(false);
		}
		if (linkedGameObjects.IconNodeTop3.activeSelf)
		{
			linkedGameObjects.IconNodeTop3.SetActive(false);
		}
		if (linkedGameObjects.IconNodeTop4.activeSelf)
		{
			linkedGameObjects.IconNodeTop4.SetActive(false);
		}
		if (linkedGameObjects.IconNodeTop5.activeSelf)
		{
			linkedGameObjects.IconNodeTop5.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalTopBetween1And2.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(false);
		}
		if (linkedGameObjects.LinkNodeHorizontalTopBetween4And5.activeSelf)
		{
			linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(false);
		}

		// Every registered slot is deactivated, including slots this level will not fill.
		foreach (Control m_context in this.getRegisteredControls())
		{
			m_context.gameObject.SetActive(false);
		}
		// Stored values are read later by UpdateControl and createLink; changing the passed list
		// afterwards changes what the next update shows.
		_scienceLevel = level;
		_sciences = sciences;
		_firstLevel = firstLevel;
		_lastLevel = lastLevel;
		_tabGroup = tabGroup;
		_isFirstCard = isFirstCard;
		// Both icons start hidden; UpdateControl shows one of them again only when _firstLevel is
		// set.
		goUniversityLevelOpenIcon.SetActive(false);
		goUniversityLevelClosedIcon.SetActive(false);
		return this;
	}

	/// <summary>
	/// Queues a selection by science id. UpdateControl then selects the slot whose science has the
	/// same FType as that id's entry in GameStateStatic.sciencesDict, so an id of any science of
	/// that type selects the slot. Returns this for chaining.
	/// </summary>
	public ScienceLevelCard SelectScience(int selectedScienceId)
	{
		_selectedScienceId = selectedScienceId;
		return this;
	}

	/// <summary>
	/// Rebuilds the card from stored state. It resets vertical heights, sets icons and lights,
	/// binds each science to its slot, applies a queued selection, draws links, and then reports
	/// the toggled slot to the parent. Connectors are not hidden here. A second UpdateControl
	/// without SetLevel keeps every connector the first one turned on, and restyles only the ones
	/// it reaches again.
	/// </summary>
	public override void UpdateControl()
	{
		// Heights are reset to their base values on every update, so a connector keeps no height
		// from an earlier update. Only these vertical sprites need it, since
		// horizontal segments and node icons are always scaled by 1.
		linkedGameObjects.LinkVerticalFrom1.GetComponent<UISprite>().height = linkVerticalSize;
		linkedGameObjects.LinkVerticalFrom2.GetComponent<UISprite>().height = linkVerticalSize;
		linkedGameObjects.LinkVerticalFrom3.GetComponent<UISprite>().height = linkVerticalSize;
		linkedGameObjects.LinkVerticalFrom4.GetComponent<UISprite>().height = linkVerticalSize;
		linkedGameObjects.LinkVerticalFrom5.GetComponent<UISprite>().height = linkVerticalSize;
		linkedGameObjects.LinkNodeVertical1.GetComponent<UISprite>().height = linkNodeVerticalSize;
		linkedGameObjects.LinkNodeVertical2.GetComponent<UISprite>().height = linkNodeVerticalSize;
		linkedGameObjects.LinkNodeVertical3.GetComponent<UISprite>().height = linkNodeVerticalSize;
		linkedGameObjects.LinkNodeVertical4.GetComponent<UISprite>().height = linkNodeVerticalSize;
		linkedGameObjects.LinkNodeVertical5.GetComponent<UISprite>().height = linkNodeVerticalSize;

		// Example: with the player's university level at 3, a first-level card for level 3 shows
		// the open icon and one for level 4 shows the closed icon.
		if (_firstLevel)
		{
			if (DALBELIXHelper.getUniversityLevel() >= _scienceLevel)
			{
				goUniversityLevelOpenIcon.SetActive(true);
				goUniversityLevelClosedIcon.SetActive(false);
			}
			else
			{
				goUniversityLevelOpenIcon.SetActive(false);
				goUniversityLevelClosedIcon.SetActive(true);
			}
		}
		else
		{
			goUniversityLevelOpenIcon.SetActive(false);
			goUniversityLevelClosedIcon.SetActive(false);
		}

		// A card that is first and last gets the small light, a last-only card gets the big one,
		// and a first card that is not last, like a middle card, shows neither.
		if (_firstLevel && _lastLevel)
		{
			goLight.SetActive(true);
			goLightBig.SetActive(false);
		}
		else if (_lastLevel)
		{
			goLight.SetActive(false);
			goLightBig.SetActive(true);
		}
		else
		{
			goLight.SetActive(false);
			goLightBig.SetActive(false);
		}

		// Filled by ScienceCard.SetScience for each science and passed to createLink as the
		// starting blocked state of that science's forward links.
		bool isBlocked;
		foreach (Science science in _sciences)
		{
			// The slot index is the column minus one, so column 1 uses the first registered
			// control; a column of 0, or one beyond the number of registered controls, is out of
			// range.
			Control control = getRegisteredControls()[science.GetPosition().x - 1];
			control.GetComponent<UIToggle>().group = _tabGroup;
			// Selection by type: when the queued id's science has this science's FType, the parent
			// records this card as selected and the slot's toggle is turned on with notification.
			// The id is then cleared, so later sciences and later updates do not select again.
			if (_selectedScienceId > 0)
			{
				if (science.FType == GameStateStatic.sciencesDict[_selectedScienceId].FType)
				{
					ScienceControl scienceControl = (ScienceControl)parentControl;
					scienceControl.SetSelectedCard(this);
					control.GetComponent<UIToggle>().Set(true, true);
					_selectedScienceId = 0;
				}
			}
			// The parent returns the player's science of this type. An Id above 0 means the player
			// has one, so that copy is shown with the flag true and its data drives the links;
			// otherwise the static definition is shown with false.
			Science userScience = ((ScienceControl)parentControl).getScienceByType(science.FType);
			if (userScience.Id > 0)
			{
				control.GetComponent<ScienceCard>().SetScience(userScience, true, out isBlocked);
				// Links are drawn only once the tutorial is finished or on the first card, so
				// during the tutorial the other cards show their slots without connectors.
				if (QuestHelper.isTutorialFinished() || _isFirstCard)
				{
					createLink(userScience, _firstLevel, _lastLevel, isBlocked);
				}
			}
			else
			{
				control.GetComponent<ScienceCard>().SetScience(science, false, out isBlocked);
				if (QuestHelper.isTutorialFinished() || _isFirstCard)
				{
					createLink(science, _firstLevel, _lastLevel, isBlocked);
				}
			}
		}
		// checkToggled runs after the loop, so the parent hears about a slot turned on by the
		// selection above as well as one left on from before.
		checkToggled();
		SetControlChanged();
		base.UpdateControl();
	}

	/// <summary>
	/// Stores the parent that receives toggle events and answers science lookups; returns this for
	/// chaining.
	/// </summary>
	public ScienceLevelCard SetParentControl(Control control)
	{
		parentControl = control;
		return this;
	}

	/// <summary>
	/// Only toggles turning on are forwarded, so the parent gets the newly chosen ScienceCard and
	/// never the one being switched off.
	/// </summary>
	public override void OnControlToggle(UIToggle toggle)
	{
		if (toggle.value)
		{
			parentControl.OnToggleControl(toggle.GetComponent<ScienceCard>());
		}
	}

	/// <summary>
	/// Clears the first slot found on, with notification, before rebuilding, so the card does not
	/// show an old selection. UpdateControl can then turn a slot back on from a queued
	/// SelectScience, and checkToggled reports it.
	/// </summary>
	public override void ShowControl()
	{
		foreach (Control m_context in this.getRegisteredControls())
		{
			if (m_context.GetComponent<UIToggle>().value)
			{
				m_context.GetComponent<UIToggle>().Set(false, true);
				break;
			}
		}
		UpdateControl();
		base.ShowControl();
	}

	/// <summary>
	/// Scans the slots in registration order and passes the ScienceCard of the first slot whose
	/// toggle is on to the parent, returning true. If no slot is on, it returns false and makes no
	/// call.
	/// </summary>
	public bool checkToggled()
	{
		foreach (Control m_context in this.getRegisteredControls())
		{
			if (m_context.GetComponent<UIToggle>().value)
			{
				parentControl.OnToggleControl(m_context.GetComponent<UIToggle>().GetComponent<ScienceCard>());
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds label text from the level number, a space and the localized "LVL" entry; for level 4
	/// the text starts with "4 ".
	/// </summary>
	private string getUniversityLevelCountText(ManagedLabel mLabel)
	{
		return _scienceLevel.ToString() + " " + Localization.Get("LVL");
	}
	/// <summary>
	/// Restyles one connector and rescales it from its base height, so a connector set by several
	/// links takes the size of the last one. Other sprites are scaled from their current height. Blocked
	/// links get the "unknown" sprites and open links the "known" ones; isNode picks the circle
	/// variant used for node icons.
	/// </summary>
	private void SetLinkState(bool block, GameObject go, float width = 1f, bool isVertical = false, bool isNode = false)
	{
		// The sprite name is chosen from two flags: blocked picks the unknown pair and open picks
		// the known pair, while isNode picks the circle member of the pair.
		UISprite sprite = go.GetComponent<UISprite>();
		if (block)
		{
			if (isNode)
			{
				KHAWUIHelper.setControlImage(sprite, "science_tree_unknown_circle_mob");
			}
			else
			{
				KHAWUIHelper.setControlImage(sprite, "science_tree_unknown_mob");
			}
		}
		else
		{
			if (isNode)
			{
				KHAWUIHelper.setControlImage(sprite, "science_tree_known_circle_mob");
			}
			else
			{
				KHAWUIHelper.setControlImage(sprite, "science_tree_known_mob");
			}
		}
		int height = 0;
		// Vertical connectors start from their fixed base, so several calls on the same sprite do
		// not compound; any other sprite starts from the height it has now.
		int baseHeight = GetBaseHeight(go, sprite.height);
		if (isVertical)
		{
			// Additive mode: each unit of width adds one level spacing to the base height. On
			// the 130 base with width 2, the sprite becomes 130 + 364 * 2 = 858.
			height = Mathf.RoundToInt(baseHeight + widthBetweenLevels * width);
		}
		else
		{
			// Multiplicative mode. Node icons and horizontal segments pass width 1, so their
			// height is unchanged. LinkNodeVertical drops and the offset LinkVerticalFrom drops
			// pass a computed width. Example: a LinkNodeVertical with width 2 becomes 326 * 2 =
			// 652, and width 0.5 gives 163.
			height = Mathf.RoundToInt(baseHeight * width);
		}
		sprite.height = height;
	}

	/// <summary>
	/// Matches the ten vertical connectors by reference to their constant base heights. Any other
	/// object returns currentHeight, which makes its multiplicative scaling relative to its present
	/// size.
	/// </summary>
	private int GetBaseHeight(GameObject go, int currentHeight)
	{
		if (go == linkedGameObjects.LinkNodeVertical1 || go == linkedGameObjects.LinkNodeVertical2
			|| go == linkedGameObjects.LinkNodeVertical3 || go == linkedGameObjects.LinkNodeVertical4
			|| go == linkedGameObjects.LinkNodeVertical5)
		{
			return linkNodeVerticalSize;
		}
		if (go == linkedGameObjects.LinkVerticalFrom1 || go == linkedGameObjects.LinkVerticalFrom2
			|| go == linkedGameObjects.LinkVerticalFrom3 || go == linkedGameObjects.LinkVerticalFrom4
			|| go == linkedGameObjects.LinkVerticalFrom5)
		{
			return linkVerticalSize;
		}
		return currentHeight;
	}


	/// <summary>
	/// Turns on and styles the connectors for one science of this card. The first pass walks its
	/// prerequisites from staticScienceTree. It draws a straight LinkVerticalFrom drop when a
	/// prerequisite shares the column, bottom segments to a node plus a LinkNodeVertical drop when
	/// it does not, and top segments when both share a level and row. The second pass walks
	/// staticScienceTreeReverse and draws top nodes and segments. Related sciences are always read
	/// as their level-1 entries, and positions are 1-based columns (x) and rows (y).
	/// </summary>
	private void createLink(Science science, bool firstLevel, bool lastLevel, bool isBlocked)
	{
		// A science with no entry in staticScienceTree gets no forward links, but the reverse pass
		// below still runs for it.
		if (GameStateStatic.staticScienceTree.ContainsKey(science.FType))
		{
			foreach (int scienceFromType in GameStateStatic.staticScienceTree[science.FType])
			{
				// Each prerequisite starts from the card's own blocked state, so one
				// prerequisite's restriction check does not carry over to the next.
				bool _isBlocked = isBlocked;
				Science scienceFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceFromType);
				LinkNodeVerticalVisible = true;
				// An open link to a prerequisite that is not yet researched is checked again. It
				// becomes blocked when one of the prerequisite's uncompleted restrictions names
				// this science by ScienceId, or has FType 5 and a Value / 100 equal to this
				// science's FType. The scan stops at the first such restriction. Example: a Value
				// of 1207 gives 12 by integer division, which matches a science of FType 12.
				if (!_isBlocked && !((ScienceControl)parentControl).IsScienceResearched(scienceFrom.FType, scienceFrom.Level))
				{
					List<ScienceRestriction> scienceRestrictions = scienceFrom.GetScienceRestrictions();
					foreach (ScienceRestriction scienceRestriction in scienceRestrictions)
					{
						if (RestrictionCard.isRestrictionNotCompleted(scienceRestriction.FType, scienceRestriction.Value))
						{
							if (scienceRestriction.ScienceId == science.Id)
							{
								_isBlocked = true;
								break;
							}
							else
							{
								if (scienceRestriction.FType == 5
									&& (scienceRestriction.Value / 100) == science.FType)
								{
									_isBlocked = true;
									break;
								}
							}
						}
					}
				}
				// Cross-level or lower-row link: the science is at a lower university level than
				// the prerequisite, or in a lower-numbered row. The float height counts units of
				// level spacing. With only the row condition true, the level difference can be 0
				// or negative, and the clamp below lifts it to 1.
				if (science.UniversityLevel < scienceFrom.UniversityLevel || science.GetPosition().y < scienceFrom.GetPosition().y)
				{
					float height = (scienceFrom.UniversityLevel - science.UniversityLevel);
					if (height < 1f)
					{
						height = 1f;
					}
					// More than one level apart: each level in between adds
					// GetMaxPositionByUnivercityLevel for the science's group. One more unit is
					// added if the prerequisite is below row 1 on a level where that value is
					// positive, or else if the science is on row 1 and its own level's value is
					// positive. Example: levels 2 and 4 with an in-between value of 2 give 2 + 2 =
					// 4, and 5 if the prerequisite sits on row 2.
					if ((scienceFrom.UniversityLevel - science.UniversityLevel) > 1)
					{
						for (int i = (science.UniversityLevel + 1); i < scienceFrom.UniversityLevel; i++)
						{
							height += ScienceHelper.GetMaxPositionByUnivercityLevel(i, science.GroupType);
						}
						if (scienceFrom.GetPosition().y > 1 && ScienceHelper.GetMaxPositionByUnivercityLevel(scienceFrom.UniversityLevel, scienceFrom.GroupType) > 0)
						{
							height++;
						}
						else if (science.GetPosition().y == 1 && ScienceHelper.GetMaxPositionByUnivercityLevel(science.UniversityLevel, science.GroupType) > 0)
						{
							height++;
						}
					}
					else if ((scienceFrom.UniversityLevel - science.UniversityLevel) == 1)
					{
						if (firstLevel && !lastLevel)
						{
							height++;
						}
						if (scienceFrom.GetPosition().y > 1)
						{
							List<Science> sciencesInLevel = ScienceHelper.GetAllSciencesInUnivercityLevelAndGroupType(scienceFrom.UniversityLevel, scienceFrom.GroupType);
							int rowPosition = scienceFrom.GetPosition().y;
							foreach (Science loopScience in sciencesInLevel)
							{
								if (loopScience.GetPosition().y != rowPosition)
								{
									height++;
									break;
								}
							}
						}
					}
					// Same column: a single LinkVerticalFrom drop in additive mode, one unit
					// shorter than computed. Example: a computed 2 becomes 1 and gives 130 + 364 =
					// 494, while a computed 1 becomes 0 and leaves the 130 base.
					if (science.GetPosition().x == scienceFrom.GetPosition().x)
					{
						height--;
						switch (science.GetPosition().x)
						{
							case 1:
								linkedGameObjects.LinkVerticalFrom1.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom1, height, true);
								break;
							case 2:
								linkedGameObjects.LinkVerticalFrom2.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom2, height, true);
								break;
							case 3:
								linkedGameObjects.LinkVerticalFrom3.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom3, height, true);
								break;
							case 4:
								linkedGameObjects.LinkVerticalFrom4.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom4, height, true);
								break;
							case 5:
								linkedGameObjects.LinkVerticalFrom5.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom5, height, true);
								break;
						}
					}
					else if (science.GetPosition().x < scienceFrom.GetPosition().x)
					{
						switch (science.GetPosition().x)
						{
							// From column 1 the 1-2 segment is always drawn; the column offset
							// then decides how far the segments extend and which node and drop are
							// used.
							case 1:
								linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween1And2);
								switch (scienceFrom.GetPosition().x - science.GetPosition().x)
								{
									case 1:
										linkedGameObjects.IconNodeBottom2.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom2, 1f, false, true);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical2, height, false);
										}
										break;
									case 2:
										linkedGameObjects.IconNodeBottom3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom3, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical3, height, false);
										}
										break;
									// Offset 3 from column 1. If this card has a science in column
									// 4, the link turns down at column 2 and draws only node 2 and
									// drop 2. Otherwise it runs through segments 2-3 and 3-4 to
									// node 4 and drop 4. science2 starts as Defaults.Science and
									// counts as found only when its Id is above 0.
									case 3:
										Science science2 = Defaults.Science;
										foreach (Science scienceTmp in _sciences)
										{
											if (scienceTmp.GetPosition().x == 4)
											{
												science2 = scienceTmp;
												break;
											}
										}
										if (science2.Id > 0)
										{
											linkedGameObjects.IconNodeBottom2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom2, 1f, false, true);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical2.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical2, height, false);
											}
										}
										else
										{
											linkedGameObjects.IconNodeBottom4.SetActive(true);
											linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
											linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom4, 1f, false, true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical4.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical4, height, false);
											}
										}
										break;
									// Offset 4 from column 1 spans every bottom segment and ends
									// at node 5 and drop 5.
									case 4:
										linkedGameObjects.IconNodeBottom5.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom5, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween4And5);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical5.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical5, height, false);
										}
										break;
								}
								break;
							// From column 2 no segment is drawn up front; each offset adds its own
							// segments, starting with 2-3.
							case 2:
								switch (scienceFrom.GetPosition().x - science.GetPosition().x)
								{
									// Offset 1 from column 2. The scan for a science in the
									// prerequisite's column on a level strictly between the two
									// runs only when the levels differ by more than 1. If one is
									// found, the link becomes a LinkVerticalFrom2 drop scaled in
									// multiplicative mode by height + 1.5, for example 130 * (3 +
									// 1.5) = 585. Otherwise it goes through segment 2-3 to node 3
									// and drop 3.
									case 1:
										bool nodeFound = false;
										if ((scienceFrom.UniversityLevel - science.UniversityLevel) > 1)
										{
											for (int i = (science.UniversityLevel + 1); i < scienceFrom.UniversityLevel; i++)
											{
												List<Science> sciencesInLevel = ScienceHelper.GetAllSciencesInUnivercityLevelAndGroupType(i, science.GroupType);
												foreach (Science scienceInLvl in sciencesInLevel)
												{
													if (scienceInLvl.GetPosition().x == scienceFrom.GetPosition().x)
													{
														nodeFound = true;
														break;
													}
												}
												if (nodeFound)
												{
													break;
												}
											}
										}
										if (nodeFound)
										{
											height += 1.5f;
											linkedGameObjects.LinkVerticalFrom2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom2, height, false);
										}
										else
										{
											linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
											linkedGameObjects.IconNodeBottom3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom3, 1f, false, true);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical3.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical3, height, false);
											}
										}
										break;
									case 2:
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										linkedGameObjects.IconNodeBottom4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom4, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical4, height, false);
										}
										break;
									case 3:
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										linkedGameObjects.IconNodeBottom5.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom5, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween4And5);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical5.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical5, height, false);
										}
										break;
								}
								break;
							// From column 3 the 3-4 segment is always drawn; offset 1 ends at node
							// 4, and offset 2 adds 4-5 and ends at node 5.
							case 3:
								linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
								switch (scienceFrom.GetPosition().x - science.GetPosition().x)
								{
									case 1:
										linkedGameObjects.IconNodeBottom4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom4, 1f, false, true);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical4, height, false);
										}
										break;
									case 2:
										linkedGameObjects.IconNodeBottom5.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom5, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween4And5);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical5.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical5, height, false);
										}
										break;
								}
								break;
							// From column 4, segment 4-5, node 5 and drop 5 are drawn for any
							// offset.
							case 4:
								linkedGameObjects.IconNodeBottom5.SetActive(true);
								linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom5, 1f, false, true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween4And5);
								if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
								{
									foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
									{
										Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
										if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
										{
											if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
											{
												LinkNodeVerticalVisible = false;
												break;
											}
										}
									}
								}
								if (LinkNodeVerticalVisible)
								{
									linkedGameObjects.LinkNodeVertical5.SetActive(true);
									SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical5, height, false);
								}
								break;
						}
					}
					else if (science.GetPosition().x > scienceFrom.GetPosition().x)
					{
						switch (science.GetPosition().x)
						{
							// From column 2, node 1, segment 1-2 and drop 1 are drawn for any
							// offset.
							case 2:
								linkedGameObjects.IconNodeBottom1.SetActive(true);
								linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom1, 1f, false, true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween1And2);
								if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
								{
									foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
									{
										Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
										if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
										{
											if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
											{
												LinkNodeVerticalVisible = false;
												break;
											}
										}
									}
								}
								if (LinkNodeVerticalVisible)
								{
									linkedGameObjects.LinkNodeVertical1.SetActive(true);
									SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical1, height, false);
								}
								break;
							// From column 3 the 2-3 segment is always drawn; offset 1 ends at node
							// 2, and offset 2 adds 1-2 and ends at node 1.
							case 3:
								linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
								switch (science.GetPosition().x - scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.IconNodeBottom2.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom2, 1f, false, true);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical2, height, false);
										}
										break;
									case 2:
										linkedGameObjects.IconNodeBottom1.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom1, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween1And2);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical1.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical1, height, false);
										}
										break;
								}
								break;
							// Offset 1 from column 4 mirrors offset 1 from column 2. A science in
							// the prerequisite's column on an in-between level makes it a
							// LinkVerticalFrom4 drop scaled by height + 1.5. Otherwise it goes
							// through segment 3-4 to node 3 and drop 3.
							case 4:
								switch (science.GetPosition().x - scienceFrom.GetPosition().x)
								{
									case 1:
										bool nodeFound = false;
										if ((scienceFrom.UniversityLevel - science.UniversityLevel) > 1)
										{
											for (int i = (science.UniversityLevel + 1); i < scienceFrom.UniversityLevel; i++)
											{
												List<Science> sciencesInLevel = ScienceHelper.GetAllSciencesInUnivercityLevelAndGroupType(i, science.GroupType);
												foreach (Science scienceInLvl in sciencesInLevel)
												{
													if (scienceInLvl.GetPosition().x == scienceFrom.GetPosition().x)
													{
														nodeFound = true;
														break;
													}
												}
												if (nodeFound)
												{
													break;
												}
											}
										}
										if (nodeFound)
										{
											height += 1.5f;
											linkedGameObjects.LinkVerticalFrom4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkVerticalFrom4, height, false);
										}
										else
										{
											linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
											linkedGameObjects.IconNodeBottom3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom3, 1f, false, true);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical3.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical3, height, false);
											}
										}
										break;
									case 2:
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										linkedGameObjects.IconNodeBottom2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom2, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical2, height, false);
										}
										break;
									// Offset 3 from column 4. With a science of this card in
									// column 1 or 2, the link stops at node 3 and drop 3.
									// Otherwise it continues through 2-3 and 1-2 to node 1 and
									// drop 1.
									case 3:
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);

										Science science2 = Defaults.Science;
										foreach (Science scienceTmp in _sciences)
										{
											if (scienceTmp.GetPosition().x == 1
												|| scienceTmp.GetPosition().x == 2)
											{
												science2 = scienceTmp;
												break;
											}
										}
										if (science2.Id > 0)
										{
											linkedGameObjects.IconNodeBottom3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom3, 1f, false, true);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical3.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical3, height, false);
											}
										}
										else
										{
											linkedGameObjects.IconNodeBottom1.SetActive(true);
											linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(true);
											linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom1, 1f, false, true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween1And2);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
											if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
											{
												foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
												{
													Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
													if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
													{
														if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
														{
															LinkNodeVerticalVisible = false;
															break;
														}
													}
												}
											}
											if (LinkNodeVerticalVisible)
											{
												linkedGameObjects.LinkNodeVertical1.SetActive(true);
												SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical1, height, false);
											}
										}
										break;
								}
								break;
							// From column 5 the 4-5 segment is always drawn. Each further offset
							// adds one segment to the left and moves the node and drop to the
							// prerequisite's column, down to node 1 for offset 4.
							case 5:
								linkedGameObjects.LinkNodeHorizontalBottomBetween4And5.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween4And5);
								switch (science.GetPosition().x - scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.IconNodeBottom4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom4, 1f, false, true);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical4.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical4, height, false);
										}
										break;
									case 2:
										linkedGameObjects.IconNodeBottom3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom3, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical3.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical3, height, false);
										}
										break;
									case 3:
										linkedGameObjects.IconNodeBottom2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom2, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical2.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical2, height, false);
										}
										break;
									case 4:
										linkedGameObjects.IconNodeBottom1.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween1And2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalBottomBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.IconNodeBottom1, 1f, false, true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween1And2);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalBottomBetween3And4);
										if (GameStateStatic.staticScienceTreeReverse.ContainsKey(scienceFrom.FType))
										{
											foreach (int scienceToType in GameStateStatic.staticScienceTreeReverse[scienceFrom.FType])
											{
												Science scienceReverseFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceToType);
												if (scienceReverseFrom.UniversityLevel < science.UniversityLevel)
												{
													if (scienceReverseFrom.GetPosition().x == scienceFrom.GetPosition().x)
													{
														LinkNodeVerticalVisible = false;
														break;
													}
												}
											}
										}
										if (LinkNodeVerticalVisible)
										{
											linkedGameObjects.LinkNodeVertical1.SetActive(true);
											SetLinkState(_isBlocked, linkedGameObjects.LinkNodeVertical1, height, false);
										}
										break;
								}
								break;
						}
					}

				}
				else if (science.UniversityLevel == scienceFrom.UniversityLevel)
				{
					if (science.GetPosition().y == scienceFrom.GetPosition().y)
					{
						switch (science.GetPosition().x)
						{
							// Column 1 always lights 1-2, which is all a prerequisite in column 2
							// needs; column 5 below likewise always lights 4-5.
							case 1:
								linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);

								switch (scienceFrom.GetPosition().x)
								{
									case 3:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										break;
									case 4:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 5:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
										break;
								}
								break;
							// Columns 2 to 4 light exactly the segments between the two columns; a
							// prerequisite in the same column lights none.
							case 2:
								switch (scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
										break;
									case 3:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										break;
									case 4:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 5:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
										break;
								}
								break;
							case 3:
								switch (scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										break;
									case 2:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										break;
									case 4:
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 5:
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
										break;
								}
								break;
							case 4:
								switch (scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 2:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 3:
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 5:
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
										break;
								}
								break;
							case 5:
								linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
								SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);

								switch (scienceFrom.GetPosition().x)
								{
									case 1:
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 2:
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
									case 3:
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(_isBlocked, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										break;
								}
								break;
						}
					}
				}
			}
		}
		// Second pass. For each science type listed under this science's type in
		// staticScienceTreeReverse, take its level-1 science, named scienceFrom here, and draw top
		// connectors towards it. Pairs on the same level and the same row are skipped by this
		// pass.
		if (GameStateStatic.staticScienceTreeReverse.ContainsKey(science.FType))
		{
			foreach (int scienceoType in GameStateStatic.staticScienceTreeReverse[science.FType])
			{
				Science scienceFrom = ScienceHelper.GetScienceByLevelAndType(1, scienceoType);
				if (science.UniversityLevel == scienceFrom.UniversityLevel)
				{
					if (science.GetPosition().y == scienceFrom.GetPosition().y)
					{
						continue;
					}
				}
				// similarScience collects every level-1 science in sciencesDict that has
				// scienceFrom's university level, group and row but a different column. Each top
				// link below is drawn only if this list has an entry in a required column.
				List<Science> similarScience = GameStateStatic.sciencesDict.Values.Where(x => x.Level == 1 && x.UniversityLevel == scienceFrom.UniversityLevel && x.GroupType == scienceFrom.GroupType && x.GetPosition().y == scienceFrom.GetPosition().y && x.GetPosition().x != scienceFrom.GetPosition().x).ToList();
				// The researched state sets the style: a researched scienceFrom gives open
				// sprites, otherwise they are blocked.
				bool scienceFromResearched = ((ScienceControl)parentControl).IsScienceResearched(scienceFrom.FType, scienceFrom.Level);
				if (scienceFromResearched)
				{
					// For an unresearched level-1 science, its restrictions are checked again.
					// Each restriction that is not a completed FType 5 one whose Value / 100
					// equals scienceFrom's FType sets the flag false. Reaching a matching one sets
					// it true and stops the scan. So the flag stays true only if the list is empty
					// or a matching restriction is reached.
					if (science.Level == 1 && !((ScienceControl)parentControl).IsScienceResearched(science.FType, science.Level))
					{
						List<ScienceRestriction> tmpScienceRestrictions = science.GetScienceRestrictions();
						foreach (ScienceRestriction scienceRestriction in tmpScienceRestrictions)
						{
							if (!RestrictionCard.isRestrictionNotCompleted(scienceRestriction.FType, scienceRestriction.Value))
							{
								if (scienceRestriction.FType == 5
									&& (scienceRestriction.Value / 100) == scienceFrom.FType)
								{
									scienceFromResearched = true;
									break;
								}
							}
							scienceFromResearched = false;
						}
					}
				}
				// nodeFound is set false again in each case before that case's search.
				bool nodeFound = false;
				// The top node sits one column towards scienceFrom for an offset of 1, and two
				// columns for larger offsets, except from column 3. A link is drawn when any
				// segment it needs is still off, or when scienceFrom is researched. An open link
				// can therefore repaint segments already on, while a blocked one draws only if a
				// segment is off, and then restyles all of them. Offsets not listed in a case draw
				// nothing.
				switch (science.GetPosition().x)
				{
					case 1:
						switch (scienceFrom.GetPosition().x - science.GetPosition().x)
						{
							case 1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 1)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween1And2.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop2, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
									}
								}
								break;
							// Example: a science in column 1 with scienceFrom in column 3 (offset
							// 2) needs a similarScience entry in column 1 or 2, and then lights
							// node 3 and segments 1-2 and 2-3.
							case 2:
							case 3:
							case 4:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 1 || science1.GetPosition().x == 2)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween1And2.activeSelf
										|| !linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf
										|| scienceFromResearched)
									{

										linkedGameObjects.IconNodeTop3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween1And2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop3, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween1And2);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
									}
								}
								break;
						}
						break;
					// From column 2 only rightward offsets are handled: offset 1 needs an entry in
					// column 2 and lights node 3; offsets 2 and 3 need one in column 2 or 3 and
					// light node 4.
					case 2:
						switch (scienceFrom.GetPosition().x - science.GetPosition().x)
						{
							case 1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 2)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop3, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
									}
								}
								break;
							case 2:
							case 3:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 2 || science1.GetPosition().x == 3)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf
										|| !linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf
										|| scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop4, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
									}
								}
								break;
						}
						break;
					// From column 3 the node is always the neighbour towards scienceFrom. For
					// offsets of plus or minus 1, an empty column 3 in similarScience is not final
					// when this science's level exceeds scienceFrom's by more than 1. In that case
					// a science of this group in column 3 on a level in between also counts; for
					// levels 2 and 5, levels 3 and 4 are scanned.
					case 3:
						switch (scienceFrom.GetPosition().x - science.GetPosition().x)
						{
							case 1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 3)
									{
										nodeFound = true;
										break;
									}
								}
								if (!nodeFound && (science.UniversityLevel - scienceFrom.UniversityLevel) > 1)
								{
									for (int i = (scienceFrom.UniversityLevel + 1); i < science.UniversityLevel; i++)
									{
										List<Science> sciencesInLevel = ScienceHelper.GetAllSciencesInUnivercityLevelAndGroupType(i, science.GroupType);
										foreach (Science scienceInLvl in sciencesInLevel)
										{
											if (scienceInLvl.GetPosition().x == science.GetPosition().x)
											{
												nodeFound = true;
												break;
											}
										}
										if (nodeFound)
										{
											break;
										}
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop4, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
									}
								}
								break;
							case 2:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 3)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop4, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
									}
								}
								break;
							case -1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 3)
									{
										nodeFound = true;
										break;
									}
								}
								if (!nodeFound && (science.UniversityLevel - scienceFrom.UniversityLevel) > 1)
								{
									for (int i = (scienceFrom.UniversityLevel + 1); i < science.UniversityLevel; i++)
									{
										List<Science> sciencesInLevel = ScienceHelper.GetAllSciencesInUnivercityLevelAndGroupType(i, science.GroupType);
										foreach (Science scienceInLvl in sciencesInLevel)
										{
											if (scienceInLvl.GetPosition().x == science.GetPosition().x)
											{
												nodeFound = true;
												break;
											}
										}
										if (nodeFound)
										{
											break;
										}
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop2, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
									}
								}
								break;
							case -2:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 3)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop2, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
									}
								}
								break;
						}
						break;
					// From column 4 only leftward offsets are handled: offset -1 needs an entry in
					// column 4 and lights node 3; offsets -2 and -3 need one in column 3 or 4 and
					// light node 2.
					case 4:
						switch (scienceFrom.GetPosition().x - science.GetPosition().x)
						{
							case -1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 4)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop3, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
									}
								}
								break;
							case -2:
							case -3:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 3 || science1.GetPosition().x == 4)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween2And3.activeSelf
										|| !linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf
										|| scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop2.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween2And3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop2, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween2And3);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
									}
								}
								break;
						}
						break;
					// From column 5, offset -1 needs an entry in column 5 and lights node 4;
					// offsets -2 to -4 need one in column 4 or 5 and light node 3 with segments
					// 3-4 and 4-5.
					case 5:
						switch (scienceFrom.GetPosition().x - science.GetPosition().x)
						{
							case -1:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 5)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween4And5.activeSelf || scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop4, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
									}
								}
								break;
							case -4:
							case -3:
							case -2:
								nodeFound = false;
								foreach (Science science1 in similarScience)
								{
									if (science1.GetPosition().x == 4 || science1.GetPosition().x == 5)
									{
										nodeFound = true;
										break;
									}
								}
								if (nodeFound)
								{
									if (!linkedGameObjects.LinkNodeHorizontalTopBetween3And4.activeSelf
										|| !linkedGameObjects.LinkNodeHorizontalTopBetween4And5.activeSelf
										|| scienceFromResearched)
									{
										linkedGameObjects.IconNodeTop3.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween3And4.SetActive(true);
										linkedGameObjects.LinkNodeHorizontalTopBetween4And5.SetActive(true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.IconNodeTop3, 1f, false, true);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween3And4);
										SetLinkState(!scienceFromResearched, linkedGameObjects.LinkNodeHorizontalTopBetween4And5);
									}
								}
								break;
						}
						break;
				}
			}
		}
	}

	#endregion // Methods
}
}
