/*
 * Forwards statistics calls to the Flurry plugin singleton. Both platform keys are stored at
 * construction and passed together on each StartSession. Calls with parameters, including purchase
 * and main hall level events, go through LogEventChecked. It logs and drops an empty name, and
 * otherwise passes the parameters through Statistics.FixDictionary.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class FlurryStatistics : IStatistics
	{
		private readonly string apiKeyIOS;
		private readonly string apiKeyAndroid;

		public FlurryStatistics(string apiKeyIOS, string apiKeyAndroid)
		{
			// Flurry receives these keys only when StartSession runs, not here.
			this.apiKeyIOS = apiKeyIOS;
			this.apiKeyAndroid = apiKeyAndroid;
		}

		void IStatistics.StartSession()
		{
			Flurry.Instance.StartSession(this.apiKeyIOS, this.apiKeyAndroid);
		}

		void IStatistics.SetUserId(string id)
		{
			Flurry.Instance.LogUserID(id);
		}

		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
			LogEventChecked(name, dic);
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
			// A purchase is sent as Crystals_purchased with product, price, amount and currency
			// parameters.
			var dic = new Dictionary<string, string>
			{
				{ StatisticsParams.Product.ToString(), product },
				{ StatisticsParams.Price.ToString(), price },
				{ StatisticsParams.Amount.ToString(), amount.ToString() },
				{ StatisticsParams.Currency.ToString(), currency }
			};

			LogEventChecked(StatisticsEvents.Crystals_purchased.ToString(), dic);
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
			// The level travels as a Level parameter, so level 3 gives {Level: "3"}.
			var dic = new Dictionary<string, string>
			{
				{ StatisticsParams.Level.ToString(), level.ToString() }
			};

			LogEventChecked(StatisticsEvents.MainHall_Level.ToString(), dic);
		}

		void IStatistics.SendEvent(string name)
		{
			// Plain events go straight to Flurry, without the empty-name check.
			Flurry.Instance.LogEvent(name);
		}

		private void LogEventChecked(string name, Dictionary<string, string> dic)
		{
			if (string.IsNullOrEmpty(name))
			{
				Debug.LogError("Empty statistics event name!");
				return;
			}

			Flurry.Instance.LogEvent(name, Statistics.FixDictionary(dic, name));
		}
	}
}
