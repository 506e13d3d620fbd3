namespace MeldeRo.Traces.Core;

public class BomRecipeItem
{
  public int Id { get; set; }

  /// <summary>
  /// The recipe this item belongs to.
  /// </summary>
  public int BomId { get; set; }

  public string BomItemCode { get; set; } = "";
}
