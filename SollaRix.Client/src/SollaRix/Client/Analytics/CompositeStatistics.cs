/*
 * Fans every statistics call out to each added sender, in the order they were added. Add accepts
 * any value, including null and duplicates. Null entries are skipped at call time, and a duplicate
 * receives each call twice.
 */
using System.Collections.Generic;

namespace SollaRix.Client.Analytics
{
	public sealed class CompositeStatistics : IStatistics
	{
		private readonly List<IStatistics> _senders = new List<IStatistics>();
		
		void IStatistics.StartSession()
		{
			// An exception from one sender ends the loop, so the senders after it miss that call;
			// the other methods behave the same way.
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.StartSession();
		}

		void IStatistics.SetUserId(string id)
		{
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.SetUserId(id);
		}

		void IStatistics.SendEvent(string name, Dictionary<string, string> dic)
		{
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.SendEvent(name, dic);
		}

		void IStatistics.SendBusinessEvent(string product, string price, string currency, int amount)
		{
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.SendBusinessEvent(product, price, currency, amount);
		}

		void IStatistics.SendMainHallLevelEvent(int level)
		{
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.SendMainHallLevelEvent(level);
		}

		void IStatistics.SendEvent(string name)
		{
			foreach (var statistic in _senders)
				if (statistic != null)
					statistic.SendEvent(name);
		}

		public void Add(IStatistics statistics)
		{
			_senders.Add(statistics);
		}
	}
}
