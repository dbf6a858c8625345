/*
 * String helpers for statistics: event values built from flags and resource types, plus extension
 * overloads that send a StatisticsEvents member by its enum name.
 */
using System.Collections.Generic;
using SollaRix.Services.Enums;

namespace SollaRix.Client.Analytics
{
	public static class StatisticsArgValue
	{
		public const string FillEnergy = "Fill_Energy";
		public const string InstantFinishBuilding = "Instant_finish_building";

		public static string ToEventValue(this bool b)
		{
			// Flags travel as "1" or "0".
			return b ? "1" : "0";
		}

		public static string ToResourceFillEventValue(this ResourceTypes resourceType)
		{
			// Gold maps to "Fill_Gold" and Mana to "Fill_Elixir". Any other type uses its enum
			// name, so a member X gives "Fill_X".
			switch (resourceType)
			{
				case ResourceTypes.Gold:
					return string.Format("Fill_{0}", "Gold");
				case ResourceTypes.Mana:
					return string.Format("Fill_{0}", "Elixir");
				default:
					return string.Format("Fill_{0}", resourceType);
			}
		}

		public static void SendEvent(this IStatistics statistics, StatisticsEvents ev)
		{
			statistics.SendEvent(ev.ToString());
		}

		public static void SendEvent(this IStatistics statistics, StatisticsEvents ev, Dictionary<string, string> dic)
		{
			statistics.SendEvent(ev.ToString(), dic);
		}
	}
}
