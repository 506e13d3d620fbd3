namespace MeldeRo.Traces.Core;

/// <summary>
/// A process step done on the part at a station.
/// </summary>
public class TraceProcItem
{
  public int Id { get; set; }

  public string Station { get; set; } = "";

  public DateTimeOffset CreatedAt { get; set; }

  public TraceInfo? TraceInfo { get; set; }
}
