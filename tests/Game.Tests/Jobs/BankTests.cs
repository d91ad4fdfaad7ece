using dalbelix.data;
using dalbelix.data.payment;
using dalbelix.payment;
using Xunit;

namespace Game.Tests.Jobs
{
    /// <summary>The bank lists the server's promo offers (3002); Buy registers the payment (36) and the store leaves it unpaid.</summary>
    [Collection("Game")]
    public class BankTests
    {
        readonly GameFixture game;

        public BankTests(GameFixture game) { this.game = game; }

        [Fact]
        public void BankListsTheOffersAndABuyEndsUnpaid()
        {
            // The promos come once after the login (3002); the bank lists those it has when it opens.
            Assert.True(GameFixture.RunUntil(() => PriceListNew.PLS[GameState.GOOGLE].CurrentPromos.Count > 0), game.Printed());
            game.Click("ViewPortTopLeftMobile_instance1/MainPanel/OpenBankButton");
            Assert.True(GameFixture.RunUntil(() => game.Screen().Contains("BankControlCard_instance1/Title: label \"VIP points\"")
                && game.Screen().Contains("BankControlCard_instance2/Title: label \"Wood pack\"")), game.Printed() + game.Screen());
            game.Click("BankControlCard_instance2/BuyButton");
            PaymentCallback payment = PaymentListener.instance.GetCurrentPayment();
            Assert.True(GameFixture.RunUntil(() => payment.getState() == PaymentState.Failed), payment.getState().ToString());
            Assert.Contains("{\"skuName\":\"pocket4141spr19_a\",", game.Printed());
            Assert.DoesNotContain("wrapper 39 ", game.Printed());
            game.Click("BankControl_instance1/ControlCloseButton");
        }
    }
}
