using System.ComponentModel.DataAnnotations.Schema;

namespace MeldeRo.Traces.Core;

/// <summary>
/// A bill of materials; BomCode is unique.
/// </summary>
public class BomRecipe
{
  public int Id { get; set; }

  public string BomCode { get; set; } = "";

  public BomRecipeStatus Status { get; set; }

  [ForeignKey(nameof(BomRecipeItem.BomId))]
  public List<BomRecipeItem> Items { get; set; } = new();
}
