namespace SollaRix.Client.CityBuilder
{
    /// <summary>
    /// One highlight state of a tile. ApplyState shows it; the On methods react to the edit
    /// events and may switch the context to another state.
    /// </summary>
    public interface ITileState
    {
        void ApplyState();
        void OnSelect();
        void OnDeselect();
        void OnNewBuilding();
        void OnCancelEditing();
    }
}
