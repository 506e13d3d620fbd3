namespace MeldeRo.Traces.Core;

/// <summary>
/// A trace list entry, without its items.
/// </summary>
public record TraceInfoShortInfo(Guid Id, string PIN, DateTimeOffset CreatedAt)
{
  public static TraceInfoShortInfo FromDomain(TraceInfo t) => new(t.Id, t.PIN, t.CreatedAt);
}
