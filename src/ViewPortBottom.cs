/*
 * Drives a bottom screen strip with two cards: a daily-quest card and an online-bonus chest card.
 * The daily-quest card checks quest categories 1 to 3 that the player can use, based on clan and
 * VIP status. It asks the server for fresh quests or schedules a coroutine to do so later,
 * schedules its own redraw at the nearest quest finish time, and switches highlight objects. The
 * chest card shows an open chest or a closed chest with a countdown, using the first online-bonus
 * entry. ViewPortBottom subscribes to data sources so changes reach the cards, and shows or hides
 * the cards by game mode.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace dalbelix {

namespace ui {

namespace viewport
{

/// <summary>
/// Card for daily quests; UpdateControl recomputes everything from GameState each time it is
/// called, so repeated calls are expected.
/// </summary>
public class DailyQuestChestCard : dalbelix.components.Control {
	[SerializeField] GameObject goCheckBGUp;
	[SerializeField] GameObject goCheckBGDown;
	[SerializeField] GameObject goIconCheck;
	[SerializeField] GameObject goQuestCountLabelDown;
	[SerializeField] GameObject goLight;

    private int questCount;
    /// <summary>
    /// Per category, at most one pending server-refresh coroutine, keyed by the lastUpdate value it
    /// was scheduled for; a changed lastUpdate stops and replaces it.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, Dictionary<int, System.Collections.IEnumerator>> cour =
        new System.Collections.Generic.Dictionary<int, Dictionary<int, System.Collections.IEnumerator>>();

    /// <summary>
    /// Holds at most one redraw coroutine, keyed by the finish time it waits for.
    /// </summary>
    System.Collections.Generic.Dictionary<int, System.Collections.IEnumerator> nearestFinishedQuest = 
        new System.Collections.Generic.Dictionary<int, System.Collections.IEnumerator>();

    public override dalbelix.components.ControlType getType()
    {
        return dalbelix.components.ControlType.SliderCard;
    }

    public override void ShowControl()
    {
        UpdateControl();

        base.ShowControl();
    }


    public override void UpdateControl()
    {
        int finishTime = 0;

		// Categories are 1, 2 and 3; category 2 needs a clan (selfClanId > 0), category 3 needs an
		// active VIP. && binds tighter than ||, so each category is paired with its own condition.
		for (int category = 1; category <= 3; ++category)
		{
            // Для клана не проверяем
			if (
				(category == 2) && (dalbelix.data.GameState.selfClanId <= 0) ||
				(category == 3) && (!dalbelix.data.model.VipExt.isVipActive(dalbelix.data.model.UserExt.getCurrentVip(dalbelix.data.GameState.selfUser), dalbelix.data.model.UserExt.getVipInfo(dalbelix.data.GameState.selfUser).ExpireDate))
			)
			{
				// A category that becomes unavailable loses its pending refresh, so no request is
				// sent for it later.
				if (cour.ContainsKey(category) && cour[category].Count > 0)
				{
					StopCoroutine(cour[category].First().Value);
					cour[category].Clear();
				}
                continue;
			}

			// With no last-update record for this player and category, secDiff stays 0 and quests
			// are requested at once.
			int secDiff = 0;
            int lastUpdate = 0;
			if (dalbelix.data.GameState.userDailyQuestLastUpdatesList.Any(x => x.FType == category && x.UserId == dalbelix.data.GameState.selfUserId))
			{
				lastUpdate = dalbelix.data.GameState.userDailyQuestLastUpdatesList.FirstOrDefault(x => x.FType == category && x.UserId == dalbelix.data.GameState.selfUserId).LastUpdate;
				// Next refresh is due 18000 seconds after lastUpdate. Example: lastUpdate 1000,
				// server time 10000 gives 9000 seconds to wait; server time 20000 gives -1000, so
				// the request is sent now.
				secDiff = (int)(lastUpdate + 18000 - dalbelix.data.GameState.currentServerTime);
			}

			if (secDiff <= 0)
			{
				// просим сервер обновить квесты
				dalbelix.data.UserDailyQuestHelper.getUserDailyQuests(category, false);
			}
			else
			{
				// запланируем обновление квестов
				if (!cour.ContainsKey(category))
				{
					cour.Add(
						category,
						new System.Collections.Generic.Dictionary<int, System.Collections.IEnumerator>()
					);
				}

				// A coroutine already registered for the same lastUpdate is not restarted, so
				// repeated UpdateControl calls do not stack timers.
				if (!cour[category].ContainsKey(lastUpdate))
				{
					if (cour[category].Count > 0)
					{
						StopCoroutine(cour[category].First().Value);
						cour[category].Clear();
					}

					// The IEnumerator is kept so StopCoroutine can cancel this exact instance
					// later.
					System.Collections.IEnumerator coroutine = UpdateUserQuests(secDiff, category);
					StartCoroutine(coroutine);
					cour[category].Add(lastUpdate, coroutine);
				}
			}

			int tmpFinishTime = 0;

			if (dalbelix.data.GameState.userDailyQuestsList.Count > 0 &&
				dalbelix.data.GameStateStatic.dailyQuestsDict.Count > 0 &&
				dalbelix.data.GameState.userDailyQuestsList.Any(x => dalbelix.data.GameStateStatic.dailyQuestsDict.ContainsKey(x.DquestId) && x.WasGet == 0 && dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == category && x.FinishTime > dalbelix.data.GameState.currentServerTime)
			   )
			{
				// Find returns the first matching quest in list order, not the one finishing
				// earliest.
				tmpFinishTime = dalbelix.data.GameState.userDailyQuestsList.Find(x => dalbelix.data.GameStateStatic.dailyQuestsDict.ContainsKey(x.DquestId) && x.WasGet == 0 && dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == category && x.FinishTime > dalbelix.data.GameState.currentServerTime).FinishTime;

				// Keeps the smaller future time across categories; the initial 0 is never in the
				// future, so the first match wins. Example: now 100, category 1 gives 500,
				// category 3 gives 300, so finishTime ends at 300.
				finishTime = (finishTime < tmpFinishTime && finishTime > dalbelix.data.GameState.currentServerTime)  ? finishTime : tmpFinishTime;
			}
		}

        // запланируем обновление контрола
        if (finishTime > dalbelix.data.GameState.currentServerTime)
        {
            // Only a changed target time restarts the redraw timer.
            if (!nearestFinishedQuest.ContainsKey(finishTime))
            {
                if (nearestFinishedQuest.Count > 0)
                {
                    StopCoroutine(nearestFinishedQuest.First().Value);
                    nearestFinishedQuest.Clear();
                }

                System.Collections.IEnumerator coroutine = UpdateDailyQuests(finishTime);
                StartCoroutine(coroutine);
                nearestFinishedQuest.Add(finishTime, coroutine);
            }
        }
        else if(nearestFinishedQuest.Count > 0)
        {
            StopCoroutine(nearestFinishedQuest.First().Value);
            nearestFinishedQuest.Clear();
        }

        // Counts unclaimed quests of the player's available categories whose FinishTime is below
        // 1. Quests whose DquestId is not a key of dailyQuestsDict are not counted.
        questCount = dalbelix.data.GameState.userDailyQuestsList.Where(x =>
                                                                    dalbelix.data.GameStateStatic.dailyQuestsDict.ContainsKey(x.DquestId) &&
                                                                    x.WasGet == 0 &&
                                                                    (
                                                                        dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 1 ||
                                                                        (dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 2 && dalbelix.data.GameState.selfClanId > 0) ||
                                                                        (dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 3 && dalbelix.data.model.VipExt.isVipActive(dalbelix.data.model.UserExt.getCurrentVip(dalbelix.data.GameState.selfUser), dalbelix.data.model.UserExt.getVipInfo(dalbelix.data.GameState.selfUser).ExpireDate))
                                                                    ) && x.FinishTime < 1
                                                                ).ToList().Count;

        // Any available, unclaimed quest that IsFinished reports as done switches the card to its
        // highlighted check state, which takes priority over showing the count.
        if (dalbelix.data.GameState.userDailyQuestsList.Any(x => dalbelix.data.GameStateStatic.dailyQuestsDict.ContainsKey(x.DquestId) && x.WasGet == 0 && (dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 1 || (dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 2 && dalbelix.data.GameState.selfClanId > 0) || (dalbelix.data.GameStateStatic.dailyQuestsDict[x.DquestId].Type2 == 3 && dalbelix.data.model.VipExt.isVipActive(dalbelix.data.model.UserExt.getCurrentVip(dalbelix.data.GameState.selfUser), dalbelix.data.model.UserExt.getVipInfo(dalbelix.data.GameState.selfUser).ExpireDate))) && dalbelix.data.model.UserDailyQuestExt.IsFinished(x)))
        {
            goLight.SetActive(true);
            goCheckBGDown.SetActive(true);
            goCheckBGUp.SetActive(false);
            goQuestCountLabelDown.SetActive(false);
            goIconCheck.SetActive(true);
        }
        else
        {
            // goCheckBGUp is switched off in both branches; goQuestCountLabelDown is only switched
            // on here when questCount is positive, and is otherwise left as it was.
            goLight.SetActive(false);

            goCheckBGUp.SetActive(false);
            goIconCheck.SetActive(false);

            if (questCount > 0)
            {
                goCheckBGDown.SetActive(true);
                goQuestCountLabelDown.SetActive(true);
            }
            else
            {
                goCheckBGDown.SetActive(false);
            }
        }

        base.UpdateControl();

        // Runs after base.UpdateControl so the change flag is set on the fully updated state.
        SetControlChanged();
    }

    /// <summary>
    /// WaitForSeconds uses scaled game time, so the wait follows Time.timeScale.
    /// </summary>
    protected System.Collections.IEnumerator UpdateUserQuests(int wait, int tab)
    {
        yield return new WaitForSeconds(wait);
        // После обновления данных нужно будет перерисовать интерфейс
        dalbelix.data.UserDailyQuestHelper.getUserDailyQuests(tab, false);

        yield return true;
    }

    protected System.Collections.IEnumerator UpdateDailyQuests(int wait)
    {
        // The remaining seconds are computed when the coroutine first runs, which StartCoroutine
        // does immediately.
        yield return new WaitForSeconds((float)(wait - dalbelix.data.GameState.currentServerTime));
        // UpdateControl here also schedules the next nearest finish time, so redraws chain from
        // one finish to the next.
        UpdateControl();
        // The daily-quests window is refreshed only if it is currently active and enabled.
        if (dalbelix.components.Controls.get<dalbelix.ui.daily_quests.DailyQuestsControl>().isActiveAndEnabled)
        {
            dalbelix.components.Controls.get<dalbelix.ui.daily_quests.DailyQuestsControl>().UpdateControl();
        }

        yield return true;
    }

	/// <summary>
	/// Both label callbacks return the questCount stored by the last UpdateControl.
	/// </summary>
	private string getQuestCountLabelUpText(dalbelix.components.ManagedLabel mLabel)
	{
		return questCount.ToString();
    }

    private string getQuestCountLabelDownText(dalbelix.components.ManagedLabel mLabel)
	{
		return questCount.ToString();
    }
}

public class OnlineAwardChestCard : dalbelix.components.Control {
	[SerializeField] GameObject goChestOpen;
	[SerializeField] GameObject goChestCloseImage;
	[SerializeField] GameObject goAwardTime;

	/// <summary>
	/// Starts from the default bonus and keeps the last seen entry if the list later becomes empty.
	/// </summary>
	private dalbelix.data.model.UserOnlineBonus _onlineBonus = dalbelix.data.model.Defaults.UserOnlineBonus;

    public override dalbelix.components.ControlType getType()
    {
        return dalbelix.components.ControlType.SliderCard;
    }

    public override void ShowControl()
    {
        UpdateControl();

        base.ShowControl();
    }

    public override void UpdateControl()
    {
        // Only the first online-bonus entry is used.
        if (dalbelix.data.GameState.userOnlineBonusList.Count > 0)
        {
            _onlineBonus = dalbelix.data.GameState.userOnlineBonusList[0];

            if (dalbelix.data.model.UserOnlineBonusExt.getFinishTime(_onlineBonus) <= dalbelix.data.GameState.currentServerTime)
            {
                goChestOpen.SetActive(true);
                goChestCloseImage.SetActive(false);
            }
            else
            {
                goChestOpen.SetActive(false);
                goChestCloseImage.SetActive(true);

                // Example: finish 1060, server time 1000 gives a countdown of 61 seconds; the
                // extra second lets the countdown end after the finish time has passed.
                goAwardTime.GetComponent<dalbelix.components.KHAWUICountDown>().time = (int)(dalbelix.data.model.UserOnlineBonusExt.getFinishTime(_onlineBonus) - dalbelix.data.GameState.currentServerTime) + 1;      
                // The countdown receives this card and its time before start() is called.
                goAwardTime.GetComponent<dalbelix.components.KHAWUICountDown>().setUpdateControlOnFinish(this);
                goAwardTime.GetComponent<dalbelix.components.KHAWUICountDown>().start();
            }
        }
        else
        {
            // With no bonus entry both chest images are hidden; goAwardTime is not touched.
            goChestOpen.SetActive(false);
            goChestCloseImage.SetActive(false);
        }

        base.UpdateControl();
    }
}

/// <summary>
/// Bottom viewport that hosts the two cards and a free-crystals button, positioned at the bottom
/// right.
/// </summary>
public class ViewPortBottom : dalbelix.components.Control {
	[SerializeField] GameObject goDailyQuest;
	[SerializeField] GameObject goOnlineChest;
    [SerializeField] GameObject goFreeCrystals;

	[SerializeField] DailyQuestChestCard _dailyQuestChestCard;
	[SerializeField] OnlineAwardChestCard _onlineAwardChestCard;

    public override dalbelix.components.ControlType getType()
    {
        return dalbelix.components.ControlType.Viewport;
    }

    public override void ShowControl()
    {
        // Subscriptions are added whether or not the city mode is Normal. Each string names a
        // method of this class, so renaming one side means changing the other too.
        dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserOnlineBonus, 0, "updateOnlineAwardChest");

        dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserDailyQuest, 0, "updateDailyQuest");
        dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserDailyQuestLastUpdate, 0, "updateDailyQuest");
        // A VIP info change can make category 3 available or not, so it also refreshes the quest
        // card.
        dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.UserVipInfo, 0, "updateDailyQuest");
        // _userId is set just before the User subscription, which passes UserId.
        _userId = dalbelix.data.GameState.selfUserId;
        dalbelix.data.DALBELIXHelper.AddSubsciption(this, dalbelix.data.DALBELIXDataSources.User, UserId, "UpdateControl");

        // Outside Normal city mode the viewport is hidden and neither it nor the cards are
        // updated.
        if (dalbelix.controllers.GameController.CurrentCityMode != dalbelix.controllers.CityMode.Normal)
        {
			HideControl();
        }
        else
        {
            base.ShowControl();
                
            UpdateControl();

			_dailyQuestChestCard.UpdateControl();
			_onlineAwardChestCard.UpdateControl();
        }
    }

	public void updateDailyQuest()
	{
		_dailyQuestChestCard.UpdateControl();
	}

	public void updateOnlineAwardChest()
	{
		_onlineAwardChestCard.UpdateControl();
	}

    public override void UpdateControl()
    {
        // Only City and Map change visibility; any other mode leaves the three objects as they
        // were.
        switch (dalbelix.controllers.GameController.CurrentMode)
        {
			case dalbelix.controllers.GameMode.City:
                {
                    goDailyQuest.SetActive(true);
                    goOnlineChest.SetActive(true);
                    // Free crystals are offered only to a player who has no clan now and whose
                    // AlreadyHasClan is not above 0.
                    if (dalbelix.data.GameState.selfClanId > 0 || getUser().AlreadyHasClan > 0)
                    {
                        goFreeCrystals.SetActive(false);
                    }
                    else
                    {
                        goFreeCrystals.SetActive(true);
                    }
					break;
                }
			case dalbelix.controllers.GameMode.Map:
				{
					goDailyQuest.SetActive(false);
					goOnlineChest.SetActive(false);
                    goFreeCrystals.SetActive(false);
					break;
				}
        }

        UpdatePosition();

        base.UpdateControl();
    }

	bool dailyQuestClick(GameObject go)
	{
        // load Daily Quest window
		dalbelix.components.Controls.get<dalbelix.ui.daily_quests.DailyQuestsControl>().ShowControl();
        return true;
    }

	bool onlineChestClick(GameObject go)
	{
        // load Online Bonus window
		dalbelix.components.Controls.get<dalbelix.ui.online_award_opening.OnlineAwardOpening>().SetWindowForOnlineAward().ShowControl();
		return true;
    }

    bool freeCrystalsClick(GameObject go)
    {
        // SetTab(1) on the alliance-create control runs first, and its result is passed to Set as
        // the last argument.
        dalbelix.components.Controls.get<dalbelix.ui.popups.AssistantSmallControl>().Set(2, Localization.Get("FREE_CRYSTALS_CLAN_DESCR"),
                                                                                    Localization.Get("IN_CLAN"),
            dalbelix.components.Controls.get<dalbelix.ui.alliance.AllianceCreateControl>().SetTab(1)).ShowControl();
        return true;
    }

	public override void UpdatePosition()
	{
		// Position is reapplied on every UpdateControl, before the base update.
		MoveToBottom(1000, 0);
		MoveToRight(0);

		base.UpdatePosition();
	}
}
}
}
}
