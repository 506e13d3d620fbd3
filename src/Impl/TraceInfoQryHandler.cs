/*
 * Serves trace queries by id, by PIN or as a filtered page, delegating each to the trace
 * repository. Only the page is converted, to short info.
 */
using MeldeRo.Traces.Shared.Queries;
using StdUnit.Zero.Shared;
using MeldeRo.Traces.Core;

namespace MeldeRo.Traces.DAL.Impl;

class TraceInfoQryHandler : ITraceInfoQryHandler
{
  readonly ITraceInfoRepository _traceInfoRepo;

  public TraceInfoQryHandler(ITraceInfoRepository traceInfoRepo)
  {
    _traceInfoRepo = traceInfoRepo;
  }

  public async Task<TraceInfo?> QueryAsync(QryTraceInfoDetailsById request)
  {
    // Returns null when no record has the id, even though the repository's signature is
    // non-nullable.
    return await _traceInfoRepo.FindAsync(request.Id);
  }

  public async Task<TraceInfo?> QueryAsync(QryTraceInfoDetailsWithPIN request)
  {
    return await _traceInfoRepo.FindWithPINAsync(request.PIN);
  }

  public async Task<PagedList<TraceInfoShortInfo>> QueryAsync(QryTraceInfoList request)
  {
    var r = await _traceInfoRepo.PaginateAsync(request);

    // Each TraceInfo in the page is converted by TraceInfoShortInfo.FromDomain.
    return r.Map(TraceInfoShortInfo.FromDomain);
  }
}
