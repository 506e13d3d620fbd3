namespace MeldeRo.Traces.Shared.Queries;

/// <summary>
/// A page of the recipe list; Current starts at 1.
/// </summary>
public record QryBomRecipeShortInfoList(int Current, int PageSize);
