/*
 * Keeps one lazily created composite statistics object in a static field shared by all callers,
 * into which other statistics implementations are registered with Add. It also offers an extension
 * that copies event parameters and replaces null values with empty strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Analytics
{
    public static class Statistics
    {
        /// <summary>
        /// Created on first use by either Instance or Add, so neither call depends on the other.
        /// </summary>
        private static CompositeStatistics _sender;

        public static IStatistics Instance
        {
            get
            {
                if (_sender == null) _sender = new CompositeStatistics();
                return _sender;
            }
        }

        public static void Add(IStatistics statistics)
        {
            // This repeats the lazy creation so registering before Instance is ever read still
            // works.
            if (_sender == null) _sender = new CompositeStatistics();
            _sender.Add(statistics);
            Debug.Log(string.Format("{0} added", statistics));
        }

        /// <summary>
        /// The source dictionary is left untouched; e.g. {a: null, b: "x"} for event "buy" logs one
        /// warning for a and returns {a: "", b: "x"}.
        /// </summary>
        public static Dictionary<string, string> FixDictionary(this IDictionary<string, string> source, string eventName)
        {
            var dictionary = new Dictionary<string, string>(source.Count);
            foreach (var parameter in source)
            {
                if (parameter.Value == null)
                {
                    Debug.LogWarning(string.Format("Empty parameter {0} for event {1}!", parameter.Key, eventName));
                    dictionary.Add(parameter.Key, string.Empty);
                }
                else
                {
                    dictionary.Add(parameter.Key, parameter.Value);
                }
            }
            return dictionary;
        }
    }
}
