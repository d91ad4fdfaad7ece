using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>J22: the HUD's avatar opens the hero's profile with the server's hero: level, experience toward the next level, skill points.</summary>
    [Collection("Game")]
    public class HeroProfileTests
    {
        readonly GameFixture game;

        public HeroProfileTests(GameFixture game) { this.game = game; }

        [Fact]
        public void AvatarOpensTheProfileWithTheHerosLevelAndExperience()
        {
            game.Click("ViewPortTopLeftMobile_instance1/AvatarIcon");
            string[] shown = {
                "UserProfileControl_instance1/NameValue: label \"Player\"",
                "UserProfileControl_instance1/LevelValue: label \"2\"",
                // experience 150 of the 300 of level 3 in the static hero table
                "UserProfileControl_instance1/ExpValue: label \"150/300\"",
                "UserProfileControl_instance1/TotalSkillPointsValue: label \"3\"",
            };
            Assert.True(GameFixture.RunUntil(() => System.Array.TrueForAll(shown, game.Screen().Contains)), game.Screen());
            Assert.DoesNotContain("ColliderInputNameLabel", game.Screen());
            game.Click("UserProfileControl_instance1/ControlCloseButton");
        }
    }
}
