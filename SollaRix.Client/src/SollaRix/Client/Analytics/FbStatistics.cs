/*
 * Initialises the Facebook SDK when constructed and calls FB.ActivateApp once initialisation
 * reports back. Its statistics members have empty bodies, so calls that reach it record nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class FbStatistics : IStatistics
	{
		public FbStatistics()
		{
			FB.Init(OnFacebookInitComplete); 
		}

		void IStatistics.StartSession()
		{
		}

		void IStatistics.SetUserId(string id)
		{
		}

		void IStatistics.SendEvent(string name)
		{
		}

		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
		}

		private void OnFacebookInitComplete()
		{
			Debug.Log("FB init complete. Activating App.");
			FB.ActivateApp();
		}
	}
}
