namespace SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation
{
    /// <summary>
    /// Outcome of a placement check. Issue can be fixed by the correctors (rotation or position);
    /// Conflict means an overlap or a cell off the map.
    /// </summary>
    public enum PlacementRulesValidationResult
    {
        Success,
        Issue,
        Conflict
    }
}
