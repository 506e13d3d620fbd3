namespace MeldeRo.Traces.Core;

/// <summary>
/// The trace record of one part, found by its serial number PIN.
/// </summary>
public class TraceInfo
{
  public Guid Id { get; set; }

  public string PIN { get; set; } = "";

  public DateTimeOffset CreatedAt { get; set; }

  public BomRecipe? BomRecipe { get; set; }

  public List<TraceBomItem> BomItems { get; set; } = new();

  public List<TraceProcItem> ProcItems { get; set; } = new();
}
