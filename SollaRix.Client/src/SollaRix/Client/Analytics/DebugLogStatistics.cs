/*
 * Writes each statistics call to the Unity console with a "### STATISTICS ###" prefix, so the
 * event stream can be read while debugging without reaching any service.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
	public sealed class DebugLogStatistics : IStatistics
	{
		void IStatistics.StartSession()
		{
			Debug.Log("### STATISTICS ### Start Session");
		}

		void IStatistics.SetUserId(string id)
		{
			Debug.Log(string.Format("### STATISTICS ### User ID={0}", id));
		}

		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
			Debug.Log(string.Format("### STATISTICS ### + {0} + {1}", name, DicToString(dic)));
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
			Debug.Log(string.Format("### STATISTICS ### Business event: product={0}, amount={1}, price= {2}{3}", product, amount, price, currency));
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
			Debug.Log(string.Format("### STATISTICS ### Main hall level {0}", level));
		}

		void IStatistics.SendEvent(string name)
		{
			Debug.Log(string.Format("### STATISTICS send event with Name = {0}", name));
		}

		/// <summary>
		/// Joins the pairs as [key,value] in the dictionary's enumeration order, so {A:1, B:2}
		/// gives "[A,1][B,2]". An empty dictionary gives an empty string.
		/// </summary>
		private string DicToString(IDictionary<string, string> dic)
		{
			var result = string.Empty;
			foreach (var kvp in dic)
			{
				result += string.Format("[{0},{1}]", kvp.Key, kvp.Value);
			}

			return result;
		}
	}
}
