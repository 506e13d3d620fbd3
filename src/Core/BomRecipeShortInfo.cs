namespace MeldeRo.Traces.Core;

/// <summary>
/// A recipe list entry, without its items.
/// </summary>
public record BomRecipeShortInfo(int Id, string BomCode, BomRecipeStatus Status)
{
  public static BomRecipeShortInfo MapFromDomain(BomRecipe r) => new(r.Id, r.BomCode, r.Status);
}
