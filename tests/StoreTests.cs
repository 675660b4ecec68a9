/*
 * Checks the store and purchase flow against the billing service behind the Billing alias, whose
 * static switches fail a bind, make purchases paid or seed owned items with a state. Purchases are
 * applied to the user data and checked again after a restart.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Ads = com.vallarix.admob.VallarixAdmob;
using Billing = com.vallarix.payment.VallarixPayment;

public class StoreTests {
	[Fact]
	public void StoreShowsMoneyAndPricesThenBackKeyLeavesAndUnbinds() {
		using (var play = new Play()) {
			Vallarix.Instance.UserData.Money = 1234;
			play.Run("open Store");
			// The money label is filled at once, while prices arrive only after the loading screen
			// clears.
			Assert.True(play.IsActive("LoadingScreen"));
			Assert.Equal(string.Format("${0:n0}", 1234), play.Text("StoreMoney"));
			play.Run("frames 2");
			Assert.False(play.IsActive("LoadingScreen"));
			Assert.Equal("$0.99", play.Text("money_pack_20k_price"));
			foreach (var item in Scene.StoreItems) Assert.StartsWith("$", play.Text(item + "_price"));
			play.Run("escape", "frames 1");
			Assert.True(play.IsActive("MainMenu"));
			Assert.False(play.IsActive("Store"));
			Assert.Contains("billing service unbound", play.Log);
		}
	}

	[Fact]
	public void FailedBindShowsTheFailureNotice() {
		using (var play = new Play()) {
			Billing.FailNextBind = true;
			play.Run("open Store", "frames 2");
			Assert.Equal(Loc.Store_Connection_Failed, play.Text("InformationContent"));
			Billing.FailNextBind = true;
			// Restore uses its own bind, and a failure there gives its own notice and still clears
			// the loading screen.
			play.Run("click Ok", "open Options", "click RestoreOldPurchases", "frames 1");
			Assert.Equal(Loc.Store_Old_Purchase_Failed, play.Text("InformationContent"));
			Assert.False(play.IsActive("LoadingScreen"));
		}
	}

	[Fact]
	public void UnpaidPurchaseChangesNothingAndLeavesNoHandler() {
		using (var play = new Play()) {
			play.Run("open Store", "frames 2", "click remove_ads", "frames 1");
			// An unpaid purchase leaves the flag off and the banner up, and the later paid pack
			// then gives exactly 20000.
			Assert.False(Vallarix.Instance.UserData.IsAdsRemoved);
			Assert.True(Ads.IsBannerShown);
			Billing.PayPurchases = true;
			play.Run("click money_pack_20k", "frames 1");
			Assert.Equal(20000, Vallarix.Instance.UserData.Money);
		}
	}

	[Theory]
	[InlineData("money_pack_20k", 20000)]
	[InlineData("money_pack_55k", 55000)]
	[InlineData("money_pack_120k", 120000)]
	[InlineData("money_pack_275k", 275000)]
	public void PaidMoneyPackAddsIsSavedAndConsumed(string pack, int money) {
		using (var play = new Play()) {
			Billing.PayPurchases = true;
			// The pack is consumed after being credited, and the restart proves that the amount
			// was saved.
			play.Run("open Store", "frames 2", "click " + pack, "frames 1");
			Assert.Equal(string.Format("${0:n0}", money), play.Text("StoreMoney"));
			Assert.Contains("consumed " + pack, play.Log);
			play.Start();
			Assert.Equal(money, Vallarix.Instance.UserData.Money);
		}
	}

	[Fact]
	public void PaidOneTimeItemsTakeEffectAreSavedAndDisabledInTheStore() {
		using (var play = new Play()) {
			play.Run("frames 400", "open GameOverMenu");
			var coins = Vallarix.Instance.UserData.Money;
			Assert.True(coins > 0);
			Billing.PayPurchases = true;
			play.Run("open Store", "frames 2", "click double_money", "frames 1", "click remove_ads", "frames 1", "open GameOverMenu");
			// Reopening the results pays again, now doubled, so the total is three times the first
			// payout.
			Assert.Equal(3 * coins, Vallarix.Instance.UserData.Money);
			Assert.False(Ads.IsBannerShown);
			VallarixAdmob.ShowBanner();
			// With ads removed, a direct ShowBanner call also leaves the banner hidden.
			Assert.False(Ads.IsBannerShown);
			Assert.DoesNotContain("consumed", play.Log);
			play.Start();
			play.Run("open Store", "frames 2");
			// After the restart, both one-time items are no longer clickable, while the money
			// packs still are.
			Assert.Null(play.Scene.Clickable("double_money"));
			Assert.Null(play.Scene.Clickable("remove_ads"));
			Assert.NotNull(play.Scene.Clickable("money_pack_20k"));
			Assert.False(Ads.IsBannerShown);
		}
	}

	[Fact]
	public void ParsesTheStandInsItemListPurchaseAndPurchasedItems() {
		using (var play = new Play()) {
			List<VallarixPaymentItem> items = null;
			VallarixPaymentPurchaseResult bought = null;
			List<VallarixPaymentPurchaseResult> owned = null;
			VallarixPayment.OnItemListRetrieved += list => items = list;
			VallarixPayment.OnPurchaseCompleted += result => bought = result;
			VallarixPayment.OnGetPurchasedItemsCompleted += list => owned = list;
			// State 2 for remove_ads comes back below as Refunded.
			Billing.AddOwned("remove_ads", 2);
			Billing.PayPurchases = true;
			play.Run("open Store", "frames 2", "click double_money", "frames 1");
			VallarixPayment.GetPurchasedItems();
			play.Run("frames 1");
			Assert.Equal(Scene.StoreItems, items.Select(i => i.ProductId));
			// Index 4 of the list is double_money, matching the store's item order.
			var item = items[4];
			Assert.Equal(new[] {"Double Money", "Doubles the money earned in every race.", "$2.99", "USD"}, new[] {item.Title, item.Description, item.Price, item.CurrencyCode});
			// Owned items come in the order they were added: the seeded one first, then the one
			// just bought.
			Assert.Equal(new[] {"remove_ads", "double_money"}, owned.Select(p => p.ProductId));
			Assert.Equal(new[] {VallarixPaymentPurchaseStates.Refunded, VallarixPaymentPurchaseStates.Purchased}, owned.Select(p => p.PurchaseState));
			// The bought purchase's order id and token match its owned entry, whose developer
			// payload is empty; the seeded entry has a token of its own.
			Assert.Equal(new[] {bought.OrderId, bought.PurchaseToken, ""}, new[] {owned[1].OrderId, owned[1].PurchaseToken, owned[1].DeveloperPayload});
			Assert.NotEqual(owned[0].PurchaseToken, bought.PurchaseToken);
		}
	}

	[Fact]
	public void RestoreAppliesEachOwnedPurchaseAndSaves() {
		using (var play = new Play()) {
			Billing.AddOwned("money_pack_20k", 0);
			Billing.AddOwned("double_money", 0);
			Billing.AddOwned("remove_ads", 0);
			play.Run("frames 1", "open Options", "click RestoreOldPurchases");
			// Restore shows a loading screen, then after two frames the success notice, and takes
			// effect at once by hiding the banner.
			Assert.True(play.IsActive("LoadingScreen"));
			play.Run("frames 2");
			Assert.False(play.IsActive("LoadingScreen"));
			Assert.Equal(Loc.Store_Old_Purchase_Success, play.Text("InformationContent"));
			Assert.False(Ads.IsBannerShown);
			play.Start();
			var user = Vallarix.Instance.UserData;
			// The restart shows that all three were saved: the money pack was credited once and
			// both flags are set.
			Assert.Equal(new object[] {20000, true, true}, new object[] {user.Money, user.IsDoubleMoney, user.IsAdsRemoved});
		}
	}

	[Theory]
	[InlineData(null, 0)]
	[InlineData("money_pack_20k", 1)]
	[InlineData("remove_ads", 2)]
	[InlineData("gold_car", 0)]
	public void RestoreSkipsWhatIsNotOwnedPurchasedOrKnown(string product, int state) {
		using (var play = new Play()) {
			// No item, a money pack in state 1, remove_ads in state 2 and an unknown product id
			// are all skipped, yet the notice still reports success.
			if (product != null) Billing.AddOwned(product, state);
			play.Run("open Options", "click RestoreOldPurchases", "frames 2");
			Assert.Equal(Loc.Store_Old_Purchase_Success, play.Text("InformationContent"));
			Assert.Equal(0, Vallarix.Instance.UserData.Money);
			Assert.False(Vallarix.Instance.UserData.IsAdsRemoved);
		}
	}
}
