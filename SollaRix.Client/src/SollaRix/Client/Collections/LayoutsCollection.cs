/*
 * Dictionary of grid layouts keyed by Name. LoadFromAssets builds it and initializes each kept
 * layout.
 */
using System.Collections.Generic;
using SollaRix.Client.CityBuilder.Layouts;

namespace SollaRix.Client.Collections
{
	public class LayoutsCollection
	{
		/// <summary>
		/// Set only through LoadFromAssets. An instance created any other way has a null
		/// dictionary.
		/// </summary>
		private Dictionary<string, GridLayout> _layouts;

		public bool Contains(string key) 
		{ 
			return _layouts.ContainsKey(key); 
		}

		/// <summary>
	    ///   Возвращает предопределённую разметку.
	    /// </summary>
	    public GridLayout GetItem(string key) 
		{ 
			// Throws KeyNotFoundException for unknown keys, so check Contains first.
			return _layouts[key]; 
		}

		public static LayoutsCollection LoadFromAssets(GridLayout[] layouts)
        {
            var collection = new Dictionary<string, GridLayout>(layouts.Length);
            foreach (var layout in layouts)
            {
                // On duplicate names the first layout wins, and later ones are neither stored nor
                // given Awake.
                if (collection.ContainsKey(layout.Name))
                    continue;

                collection[layout.Name] = layout;
                // Awake is called here explicitly.
                layout.Awake();
            }

            return new LayoutsCollection
            {
                _layouts = collection
            };
        }		
	}
}
