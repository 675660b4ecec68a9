// Stand-in for the Java side of the payment plug-in (com.vallarix.payment.VallarixPayment, the app
// store's billing): takes no money; purchases answer canceled unless a test sets PayPurchases.
// Answers the scene object "VallarixPayment".
using System.Collections.Generic;
using Boomlagoon.JSON;
using com.unity3d.player;
using UnityEngine;

namespace com.vallarix.payment {
	public class VallarixPayment {
		/// <summary>
		/// Set by a test: the next BindService answers PaymentSystemFailed, once.
		/// </summary>
		public static bool FailNextBind = false;

		/// <summary>
		/// Set by a test: purchases are paid, recorded as owned and answer PurchaseCompleted.
		/// </summary>
		public static bool PayPurchases = false;

		// The store's products: id, title, description, price.
		private static string[][] _products = {
			new string[] { "money_pack_20k", "20,000 Money", "Adds 20,000 money to spend in the garage.", "$0.99" },
			new string[] { "money_pack_55k", "55,000 Money", "Adds 55,000 money to spend in the garage.", "$1.99" },
			new string[] { "money_pack_120k", "120,000 Money", "Adds 120,000 money to spend in the garage.", "$3.99" },
			new string[] { "money_pack_275k", "275,000 Money", "Adds 275,000 money to spend in the garage.", "$7.99" },
			new string[] { "double_money", "Double Money", "Doubles the money earned in every race.", "$2.99" },
			new string[] { "remove_ads", "Remove Ads", "Removes all ads from the game.", "$1.99" }
		};

		// What the store account owns, kept across instances; each is a purchase's JSON.
		private static List<JSONObject> _owned = new List<JSONObject>();
		private static int _nextPurchaseNumber = 1;

		public void BindService() {
			if (FailNextBind) {
				FailNextBind = false;
				Log("billing service failed to bind");
				Send("PaymentSystemFailed", "");
				return;
			}
			Log("billing service bound");
			Send("PaymentSystemEstablished", "");
		}

		public void UnbindService() {
			Log("billing service unbound");
		}

		public void GetItemList(string[] ids) {
			JSONArray list = new JSONArray();
			if (ids != null) {
				foreach (string id in ids) {
					string[] product = FindProduct(id);
					if (product == null)
						continue;

					JSONObject item = new JSONObject();
					item.Add("productId", new JSONValue(product[0]));
					item.Add("title", new JSONValue(product[1]));
					item.Add("description", new JSONValue(product[2]));
					item.Add("price", new JSONValue(product[3]));
					item.Add("price_currency_code", new JSONValue("USD"));
					list.Add(new JSONValue(item));
				}
			}
			Log(string.Format("item list asked for {0} ids, {1} known", ids == null ? 0 : ids.Length, list.Length));
			Send("ItemListRetrieved", Products(list));
		}

		public void PurchaseItem(string productId, string developerPayload) {
			if (FindProduct(productId) == null) {
				Log(string.Format("purchase of unknown item {0} failed", productId));
				Send("PurchaseFailed", "");
				return;
			}
			if (!PayPurchases) {
				Log(string.Format("purchase of {0} canceled (not paid)", productId));
				Send("PurchaseCanceled", "");
				return;
			}
			JSONObject purchase = AddPurchase(productId, developerPayload, 0);
			Log(string.Format("purchase of {0} completed, token {1}", productId, purchase.GetString("purchaseToken")));
			Send("PurchaseCompleted", purchase.ToString());
		}

		public void ConsumeItem(string token) {
			for (int i = 0; i < _owned.Count; i++) {
				if (_owned[i].GetString("purchaseToken") != token)
					continue;
				Log(string.Format("consumed {0}, token {1}", _owned[i].GetString("productId"), token));
				_owned.RemoveAt(i);
				return;
			}
			Log(string.Format("nothing owned to consume with token {0}", token));
		}

		public void GetPurchasedItems() {
			JSONArray list = new JSONArray();
			foreach (JSONObject purchase in _owned)
				list.Add(new JSONValue(purchase));
			Log(string.Format("purchased items asked: {0} owned", list.Length));
			Send("PurchasedItemsRetrieved", Products(list));
		}

		/// <summary>
		/// For tests: the store account owns this item, in this purchase state (0 purchased,
		/// 1 canceled, 2 refunded).
		/// </summary>
		public static void AddOwned(string productId, int purchaseState) {
			AddPurchase(productId, "", purchaseState);
		}

		private static JSONObject AddPurchase(string productId, string developerPayload, int purchaseState) {
			int number = _nextPurchaseNumber++;
			JSONObject purchase = new JSONObject();
			purchase.Add("orderId", new JSONValue(string.Format("GPA.0000-0000-0000-{0:D5}", number)));
			purchase.Add("productId", new JSONValue(productId));
			purchase.Add("purchaseToken", new JSONValue(string.Format("token.{0}.{1}", productId, number)));
			purchase.Add("developerPayload", new JSONValue(developerPayload ?? ""));
			purchase.Add("purchaseState", new JSONValue(purchaseState));
			_owned.Add(purchase);
			return purchase;
		}

		private static string[] FindProduct(string id) {
			foreach (string[] product in _products) {
				if (product[0] == id)
					return product;
			}
			return null;
		}

		private static string Products(JSONArray list) {
			JSONObject products = new JSONObject();
			products.Add("Products", new JSONValue(list));
			return products.ToString();
		}

		private static void Send(string method, string message) {
			UnityPlayer.UnitySendMessage("VallarixPayment", method, message);
		}

		private static void Log(string text) {
			Debug.Log("VallarixPayment (stand-in): " + text);
		}
	}
}
