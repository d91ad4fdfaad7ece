/*
 * Lets an alliance change its avatar, which is stored as one packed integer holding a background
 * number, a colour index and an icon number. ShowControl unpacks the clan's current avatar into
 * the three selection fields and draws the three pickers. Each arrow handler steps one field with
 * wrap-around, redraws that picker's sprite, then calls DrawFinalLogo so the combined preview
 * stays in step. changeAvatarButtonClick packs the three fields back the same way, sends them with
 * the clan id, and hides the control.
 */
using System;
using UnityEngine;
using dalbelix.components;
using dalbelix.data;
using dalbelix.ui;
using dalbelix.ui.popups;
using dalbelix.communication;

namespace dalbelix.ui.alliance
{
	class AllianceChangeAvatar : Control
	{
		[SerializeField] UISprite spriteLogoSprite;
		[SerializeField] UISprite spriteEmblemSprite;
		[SerializeField] UISprite spriteFinalSpriteEmblem;
		[SerializeField] UISprite spriteFinalSpriteColor;
		[SerializeField] UISprite spriteColorSprite;
		/// <summary>
		/// Background and icon numbers run from 1 up to their MAX constants, while the colour is a
		/// zero-based index into ClanHelper.avatarColorsList.
		/// </summary>
		private int selectedBg = 1;
		private int selectedIcon = 1;
		private int selectedColor = 0;
		private const int MAX_ICON_NUM = 24;
		private const int MAX_BG_NUM = 8;
		
		public override ControlType getType()
		{
			return ControlType.Interface;
		}
		public override void ShowControl()
		{
			base.ShowControl();
			// Unpacks the layout bg*10000 + colour*100 + icon, so an avatar of 30512 gives
			// background 3, colour index 5 and icon 12.
			selectedBg = GameState.selfClan.Avatar / 10000;
			selectedColor = ((GameState.selfClan.Avatar / 100) % 100);
			selectedIcon = GameState.selfClan.Avatar % 100;

			_userId = GameState.selfUserId;
			DALBELIXHelper.AddSubsciption(this, DALBELIXDataSources.Clan);
			KHAWUIHelper.setControlImage(spriteColorSprite, String.Format("alliance_icon_colour_{0}", dalbelix.data.model.ClanHelper.avatarColorsList[selectedColor]));
			KHAWUIHelper.setControlImage(spriteEmblemSprite, String.Format("alliance_icon_bg_{0}a", selectedBg));
			KHAWUIHelper.setControlImage(spriteLogoSprite, String.Format("alliance_icon_{0}a", selectedIcon));
			DrawFinalLogo();
		}
		private string NextColor()
		{
			selectedColor++;
			// Stepping past the last colour wraps back to index 0, and PrevColor wraps below 0 to
			// the last index.
			if (selectedColor == dalbelix.data.model.ClanHelper.avatarColorsList.Count)
			{
				selectedColor = 0;
			}
			return String.Format("alliance_icon_colour_{0}", dalbelix.data.model.ClanHelper.avatarColorsList[selectedColor]);
		}
		private string PrevColor()
		{
			selectedColor--;
			if (selectedColor < 0)
			{
				selectedColor = dalbelix.data.model.ClanHelper.avatarColorsList.Count - 1;
			}
			return String.Format("alliance_icon_colour_{0}", dalbelix.data.model.ClanHelper.avatarColorsList[selectedColor]);
		}
		private int NextBg()
		{
			selectedBg++;
			if (selectedBg > MAX_BG_NUM)
			{
				selectedBg = 1;
			}
			return selectedBg;
		}
		private int PrevBg()
		{
			selectedBg--;
			if (selectedBg < 1)
			{
				selectedBg = MAX_BG_NUM;
			}
			return selectedBg;
		}
		private int NextIcon()
		{
			selectedIcon++;
			if (selectedIcon > MAX_ICON_NUM)
			{
				selectedIcon = 1;
			}
			return selectedIcon;
		}
		private int PrevIcon()
		{
			selectedIcon--;
			if (selectedIcon < 1)
			{
				selectedIcon = MAX_ICON_NUM;
			}
			return selectedIcon;
		}
		private void DrawFinalLogo()
		{
			var tmpColor = dalbelix.data.model.ClanHelper.avatarColorsList[selectedColor];
			// Gray maps to the "a" suffix, so background 3 in gray names alliance_icon_bg_3a, the
			// same sprite the background picker shows. Any other colour appends its name to the
			// background number.
			if (tmpColor == "gray")
			{
				tmpColor = "a";
			}
			tmpColor = selectedBg + tmpColor;
			KHAWUIHelper.setControlImage(spriteFinalSpriteColor, String.Format("alliance_icon_bg_{0}", tmpColor));
			KHAWUIHelper.setControlImage(spriteFinalSpriteEmblem, String.Format("alliance_icon_{0}a", selectedIcon));
		}
		#region Click
		private bool emblemArrowUpClick(GameObject go)
		{
			
			string tmpname = String.Format("alliance_icon_bg_{0}a", NextBg());
			// Uses the _sm variant of the background sprite when the sprite table holds one, and
			// the plain name otherwise.
			if (KHAWUIHelper.Sprites.ContainsKey(tmpname + "_sm")) {
				tmpname += "_sm";
			}
			KHAWUIHelper.setControlImage(spriteEmblemSprite, tmpname);
			DrawFinalLogo(); return true;
		}
		private bool emblemArrowDownClick(GameObject go)
		{
			string tmpname = String.Format("alliance_icon_bg_{0}a", PrevBg());
			if (KHAWUIHelper.Sprites.ContainsKey(tmpname + "_sm"))
			{
				tmpname += "_sm";
			}
			KHAWUIHelper.setControlImage(spriteEmblemSprite, tmpname);
			DrawFinalLogo(); return true;
		}
		private bool logoArrowUpClick(GameObject go)
		{
			KHAWUIHelper.setControlImage(spriteLogoSprite, String.Format("alliance_icon_{0}a", NextIcon())); DrawFinalLogo(); return true;
		}
		private bool logoArrowDownClick(GameObject go)
		{
			KHAWUIHelper.setControlImage(spriteLogoSprite, String.Format("alliance_icon_{0}a", PrevIcon())); DrawFinalLogo(); return true;
		}
		private bool colorArrowUpClick(GameObject go)
		{
			KHAWUIHelper.setControlImage(spriteColorSprite, NextColor()); DrawFinalLogo(); return true;
		}
		private bool colorArrowDownClick(GameObject go)
		{
			KHAWUIHelper.setControlImage(spriteColorSprite, PrevColor()); DrawFinalLogo(); return true;
		}
		private bool changeAvatarButtonClick(GameObject go) {
			// Packs with the same layout ShowControl reads, so background 3, colour 5 and icon 12
			// give 30512. This round-trips only while colour and icon stay below 100.
			int avatarInt = selectedBg * 10000 + selectedColor * 100 + selectedIcon;
			WrapperHelper.wrapperRequest(160, GameState.selfClanId.ToString(), avatarInt.ToString());
			HideControl();
			return true;
		}
		#endregion
	}
}
