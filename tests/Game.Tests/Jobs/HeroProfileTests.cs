using dalbelix.components;
using dalbelix.data;
using dalbelix.data.model;
using Google.FlatBuffers;
using UnityEngine;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The HUD's avatar opens the hero's profile with the server's hero: level, experience toward the next level, skill points, talents; the war factory crafts an item; a set's piece tells whether it is improvable.</summary>
    [Collection("Game")]
    public class HeroProfileTests
    {
        readonly GameFixture game;

        public HeroProfileTests(GameFixture game) { this.game = game; }

        [Fact]
        public void AvatarOpensTheProfileWithTheHerosLevelAndExperience()
        {
            game.Click("ViewPortTopLeftMobile_instance1/MainPanel/AvatarIcon");
            string[] shown = {
                "UserProfileControl_instance1/NameValue: label \"Player\"",
                "UserProfileControl_instance1/LevelValue: label \"2\"",
                // experience 150 of the 300 of level 3 in the static hero table
                "UserProfileControl_instance1/ExpValue: label \"150/300\"",
                "UserProfileControl_instance1/TotalSkillPointsValue: label \"3\"",
            };
            Assert.True(GameFixture.RunUntil(() => System.Array.TrueForAll(shown, game.Screen().Contains)), game.Screen());
            Assert.DoesNotContain("ColliderInputNameLabel", game.Screen());
            // a talent of the second column of its level opens in the talent window
            game.Click("UserProfileControl_instance1/Tab_4");
            game.Click("TalentLevelCard_instance2/TalentCard (1)");
            Assert.Contains("TalentInfoWindow/BuyTalentNameLabel: label \"", game.Screen());
            game.Click("UserProfileControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void WarFactoryCraftsAnItemWhoseMaterialsAreHeld()
        {
            // the war factory 3010 stands on location 8; armour 3 (poor, tab 1) takes 2 of the 5 leathers held
            game.Do("tap 0 8");
            game.Click("TabCraftEquipment");
            game.Click("BodyButton");
            game.Click("CraftEquipmentControl_instance1/Tab_1");
            game.Click("PlayerEquipmentCard_instance1/CreateButton");
            Assert.True(game.ServerSaid("wrapper 700 "), game.Printed());
            Assert.Matches(@"wrapper 700 \(.*\): 1001 \| 3\r?\n", game.Printed());
            game.Click("CraftEquipmentControl_instance1/ControlCloseButton");
        }

        [Fact]
        public void LabelUnderTheSetsGlovesTellsTheGlovesAreImprovable()
        {
            // a quest improves the iron set's gloves (item 6), not its amulet (4) or sword (2)
            var b = new FlatBufferBuilder(64);
            HeroItemQuest.StartHeroItemQuest(b);
            HeroItemQuest.AddId(b, 1);
            HeroItemQuest.AddItemId(b, 6);
            b.Finish(HeroItemQuest.EndHeroItemQuest(b).Value);
            var quest = new HeroItemQuest();
            quest.__init(b.DataBuffer.GetInt(b.DataBuffer.Position) + b.DataBuffer.Position, b.DataBuffer);
            GameStateStatic.heroItemQuestsDict[1] = quest;
            try
            {
                game.Click("ViewPortTopLeftMobile_instance1/MainPanel/AvatarIcon");
                game.Click("UserProfileControl_instance1/Tab_2");
                game.Click("WeaponFullSet");
                // the window's label stands under the gloves' piece, as in the window's file
                Transform label = GameObject.Find("UI Root/ItemsComplectControl_instance1/UpgraidableLabel").transform;
                var gloves = new GameObject("ItemGloves");
                gloves.transform.SetParent(label.parent, false);
                label.SetParent(gloves.transform, false);
                label.GetComponent<ManagedLabel>().SetLabelChanged();
                Assert.Contains("ItemsComplectControl_instance1/ItemGloves/UpgraidableLabel: label \"(improvable)\"", game.Screen());
            }
            finally
            {
                GameStateStatic.heroItemQuestsDict.Remove(1);
            }
            game.Click("ItemsComplectControl_instance1/ControlCloseButton");
        }
    }
}
