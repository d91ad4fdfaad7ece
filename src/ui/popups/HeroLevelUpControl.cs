/*
 * A full-screen level-up popup that plays a sound, shows a profile image based on gender, and
 * reports the new level along with the skill points gained since the level given to SetOldLevel.
 * After base.ShowControl, each child panel takes the control's own panel depth and is added to
 * ControlManager in a fixed order: background, back layer, content, front layer, level info, top
 * order. Each particle renderer copies the sortingOrder of its layer, so effects draw in step with
 * those panels. The Learn button opens the profile on a set tab.
 */
using synelix;
using dalbelix.communication;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui.player_profile;
using dalbelix.ui.popups;
using UnityEngine;

namespace dalbelix.ui.popups {
	internal class HeroLevelUpControl : Control {
		[SerializeField]
		private UISprite spriteProfileImage;
		[SerializeField]
		private UISprite spriteTopEllipse;
		[SerializeField]
		private UISprite spriteBottomEllipse;
		[SerializeField]
		private UISprite spriteBottomEllipse2;
		[SerializeField]
		private GameObject goBG;
		[SerializeField]
		private GameObject goTopOrder;
		[SerializeField]
		private GameObject goContent;
		[SerializeField]
		private GameObject goFrontLayer;
		[SerializeField]
		private GameObject goFrontSmoke;
		[SerializeField]
		private GameObject goFrontSparkles;
		[SerializeField]
		private GameObject goBackLayer;
		[SerializeField]
		private GameObject goBackSmoke;
		[SerializeField]
		private GameObject goBackSparkles;
		[SerializeField]
		private GameObject goGlow;
		[SerializeField]
		private GameObject goSparks;
		[SerializeField]
		private GameObject goSparks2;
		[SerializeField]
		private GameObject goRays;
		[SerializeField]
		private GameObject goLevelInfoPanel;

		/// <summary>
		/// Level before the level-up. Zero means it was never set, or it was reset by HideControl.
		/// </summary>
		private int oldLevel;

		public override ControlType getType() {
			return ControlType.Interface;
		}
		
		public HeroLevelUpControl SetOldLevel(int level) {
			oldLevel = level;
			return this;
		}
				
		public override void ShowControl() {
			SoundPlayerFunctions.PlaySound(1);
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.HeroUser);
			
			// A Gender value of exactly 1 selects the male image. Any other value selects the
			// female image.
			KHAWUIHelper.setControlImage(spriteProfileImage, GameState.selfUser.Gender == 1 ? "profile_man" : "profile_woman");
			
			base.ShowControl();
			
			// These depth copies come after base.ShowControl, so they take whatever depth this
			// control's panel holds once it is shown.
			goBG.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goBackLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goContent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goFrontLayer.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goTopOrder.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;
			goLevelInfoPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth;

			ControlManager.AddPanel(goBG.GetComponent<UIPanel>(), false);

			ControlManager.AddPanel(goBackLayer.GetComponent<UIPanel>(), false);
			// The sortingOrder is copied after this layer's AddPanel call. Moving the copy before
			// that call would read the panel's earlier value.
			goBackSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;
			goBackSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goBackLayer.GetComponent<UIPanel>().sortingOrder;

			ControlManager.AddPanel(goContent.GetComponent<UIPanel>(), false);

			ControlManager.AddPanel(goFrontLayer.GetComponent<UIPanel>(), false);
			goFrontSmoke.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
			goFrontSparkles.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
			goGlow.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
			goSparks.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
			goSparks2.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;
			goRays.GetComponent<ParticleSystemRenderer>().sortingOrder = goFrontLayer.GetComponent<UIPanel>().sortingOrder;

			ControlManager.AddPanel(goLevelInfoPanel.GetComponent<UIPanel>(), false);
			ControlManager.AddPanel(goTopOrder.GetComponent<UIPanel>(), false);
		}
		
		public override void UpdateControl() {
			base.UpdateControl();
		}

		/// <summary>
		/// With oldLevel 0, only the current level's points are returned. Otherwise the points of
		/// every level after oldLevel up to the current level are added. For example, oldLevel 3
		/// and level 5 give Points[4] + Points[5], and a current level at or below oldLevel gives
		/// 0. A level missing from heroStaticsDict makes the indexer throw.
		/// </summary>
		private int getGainedSkillsCount() {
			if (oldLevel == 0) {
				return GameStateStatic.heroStaticsDict[GameState.selfHero.Level].Points;
			} else {
				int gainedSkillsCount = 0;
				for (int ii = oldLevel + 1; ii <= GameState.selfHero.Level; ii++) {
					// Logs each level's points and the running total as the sum builds.
					Log.e(string.Format("LEVEL: {0}, POINTS FOR LEVEL: {1}, TOTAL POINTS: {2}", ii, GameStateStatic.heroStaticsDict[ii].Points, gainedSkillsCount + GameStateStatic.heroStaticsDict[ii].Points));
					gainedSkillsCount += GameStateStatic.heroStaticsDict[ii].Points;
				}
				return gainedSkillsCount;
			}
		}

		public override void HideControl() {
			// Resetting oldLevel means a later showing without SetOldLevel uses the single-level
			// branch.
			oldLevel = 0;
			base.HideControl();
		}

		// Localization methods
		protected string getGainedPointsCountText(ManagedLabel mLabel) {
			// Subscribing the label to HeroUser refreshes the count when hero data changes.
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser);
			return getGainedSkillsCount().ToString();
		}

		protected string getLevelGainedText(ManagedLabel mLabel) {
			DALBELIXHelper.AddSubsciption(mLabel, DALBELIXDataSources.HeroUser);
			return GameState.selfHero.Level.ToString();
		}

		// Button clicks
		protected bool learnButtonClick(GameObject go) {
			HideControl();
			// An already open profile is hidden first, so ShowControl below runs afresh with no
			// parent and tab 4.
			if (Controls.get<UserProfileControl>().isActiveAndEnabled) {
				Controls.get<UserProfileControl>().HideControl();
			}
			Controls.get<UserProfileControl>()
				.SetParentControl(null)
				.SetTab(4)
				.ShowControl();

			return true;
		}

		protected bool learnLaterButtonClick(GameObject go) {
			HideControl();
			return true;
		}
	}
}
