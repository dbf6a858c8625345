/*
 * Forwards the game's statistics calls to the AppsFlyer SDK. The constructor sets the key and app
 * ID before any tracking call can be made on the instance. Events that carry parameters go through
 * TrackRichEvent. It logs and drops an empty name, and otherwise passes the parameters through
 * Statistics.FixDictionary before sending.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class AppsFlyerStatistics : IStatistics
	{
		public AppsFlyerStatistics(string appKey, string appId)
		{
			AppsFlyer.setAppsFlyerKey(appKey);
			AppsFlyer.setAppID(appId);
		}

		void IStatistics.StartSession()
		{
			AppsFlyer.trackAppLaunch();
		}

		void IStatistics.SetUserId(string id)
		{
			AppsFlyer.setCustomerUserID(id);
		}

		void IStatistics.SendEvent(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				Debug.LogError("Empty statistics event name!");
				return;
			}

			// Plain events carry an empty value.
			AppsFlyer.trackEvent(name, string.Empty); 
		}


		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
			TrackRichEvent(name, dic);
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
			// A purchase becomes a Crystals_purchased rich event with product, amount, price and
			// currency as string parameters; for example, amount 500 becomes "500".
			var dic = new Dictionary<string, string>
			{
                { StatisticsParams.Product.ToString(), product },
				{ StatisticsParams.Amount.ToString(), amount.ToString() },
				{ StatisticsParams.Price.ToString(), price },
				{ StatisticsParams.Currency.ToString(), currency }
			};

			TrackRichEvent(StatisticsEvents.Crystals_purchased.ToString(), dic);
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
			// The level is sent as the event value without the empty-name check, since the name
			// comes from the enum.
			AppsFlyer.trackEvent(StatisticsEvents.MainHall_Level.ToString(), level.ToString());
		}

		private static void TrackRichEvent(string eventName, IDictionary<string, string> args)
		{
			if (string.IsNullOrEmpty(eventName))
			{
				Debug.LogError("Empty statistics event name!");
				return;
			}

			AppsFlyer.trackRichEvent(eventName, Statistics.FixDictionary(args, eventName)); 
		}
	}
}
