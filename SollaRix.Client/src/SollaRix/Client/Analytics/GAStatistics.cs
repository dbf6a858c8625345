/*
 * Sends statistics through the GA API as design and business events, and sets the custom user ID;
 * StartSession does nothing here.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class GAStatistics : IStatistics
	{
		public GAStatistics()
		{
			
		}

		void IStatistics.StartSession()
		{
		}

		void IStatistics.SetUserId(string id)
		{
			GA.SettingsGA.SetCustomUserID(id); 
		}

		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
			// Only the dictionary's values are used, joined after the name with colons: name Shop
			// with values A and B gives "Shop:A:B". Keys are dropped, and the order follows
			// dictionary enumeration.
			GA.API.Design.NewEvent(GetComplexEvent(name, dic.Values)); 
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
			// The price is parsed as a float in the current culture and converted to whole cents
			// by truncation, so "1.5" gives 150. A failed parse logs an error and sends 0 cents.
			var cents = 0;
			var fprice = 0f;
			if (float.TryParse(price, out fprice))
				cents = (int) (fprice*100f);
			else
				Debug.LogError(string.Format("Parsing price {0} failed!", price)); 
			GA.API.Business.NewEvent(product, currency, cents);

			// The crystal amount is sent separately, as the value of a Crystals_purchased design
			// event.
			GA.API.Design.NewEvent(StatisticsEvents.Crystals_purchased.ToString(), amount); 
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
			GA.API.Design.NewEvent(StatisticsEvents.MainHall_Level.ToString(), level); 
		}

		void IStatistics.SendEvent(string name)
		{
			GA.API.Design.NewEvent(name);
		}

		private static string GetComplexEvent(string name, IEnumerable<string> additional)
		{
			var sb = new StringBuilder(name);
			foreach (var str in additional)
				sb.AppendFormat(":{0}", str);
			return sb.ToString();
		}
	}
}
