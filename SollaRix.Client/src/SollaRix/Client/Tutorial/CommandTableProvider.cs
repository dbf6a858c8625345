/*
 * Builds the tutorial command table from the TutorialCommandTable resource, sets the group it
 * starts from and initialises it with the marker library; if that fails, it logs an error and
 * returns null.
 */
namespace SollaRix.Client.Tutorial
{
    using UnityEngine;

    public sealed class CommandTableProvider : ICommandTableProvider
    {
        private const string TablePath = "TutorialCommandTable";

        private readonly IMarkerStaticLibrary _library;

        public CommandTableProvider(IMarkerStaticLibrary library)
        {
            _library = library;
        }

        ITutorialTable ICommandTableProvider.GetTable(int pointer)
        {
            // Each call instantiates a fresh copy of the resource, and the cast gives null when
            // that copy does not implement ITutorialTable.
            var table = Object.Instantiate(Resources.Load(TablePath)) as ITutorialTable;
            if (table != null)
            {
                // Pointers 0 and 1 both start from group 0; any other value is used as given, so
                // pointer 5 starts at group 5.
                table.StartGroup = pointer != 0 && pointer != 1 ? pointer : 0;
                
                table.InitByFactory(_library);
                return table;
            }

            Debug.LogError("cant load tutorial table");
            return null;
        }
    }
}
