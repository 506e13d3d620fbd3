namespace MeldeRo.Traces.Core;

/// <summary>
/// A page of trace records, filtered by Id and PIN where given; PageIndex starts at 1.
/// </summary>
public class QryTraceInfoList
{
  public Guid? Id { get; set; }

  public string? PIN { get; set; }

  public int PageIndex { get; set; } = 1;

  public int PageSize { get; set; } = 20;
}
