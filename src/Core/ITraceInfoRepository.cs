using StdUnit.Zero.Shared;

namespace MeldeRo.Traces.Core;

public interface ITraceInfoRepository
{
  Task<TraceInfo?> FindAsync(Guid key);

  Task<TraceInfo?> FindWithPINAsync(string PIN);

  Task<PagedList<TraceInfo>> PaginateAsync(QryTraceInfoList qry);

  /// <summary>
  /// Ids of records created more than expiry minutes ago, newest first, at most limit.
  /// </summary>
  Task<IList<Guid>> SearchExpiredRecordsAsync(int expiry, int limit);
}
