namespace MeldeRo.Traces.Core;

/// <summary>
/// A material built into the part at a station.
/// </summary>
public class TraceBomItem
{
  public int Id { get; set; }

  public string SKU { get; set; } = "";

  public string Station { get; set; } = "";

  public DateTimeOffset CreatedAt { get; set; }

  public TraceInfo? TraceInfo { get; set; }
}
