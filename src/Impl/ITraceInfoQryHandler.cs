/*
 * Declares three TraceInfo lookups, overloaded on request type: full details by id, full details
 * by PIN, and a paged list of short summaries.
 */
using MeldeRo.Traces.Core;
using MeldeRo.Traces.Shared.Queries;
using StdUnit.Zero.Shared;

namespace MeldeRo.Traces.DAL.Impl
{
    public interface ITraceInfoQryHandler
    {
        Task<TraceInfo> QueryAsync(QryTraceInfoDetailsById request);
        Task<TraceInfo> QueryAsync(QryTraceInfoDetailsWithPIN request);
        Task<PagedList<TraceInfoShortInfo>> QueryAsync(MeldeRo.Traces.Core.QryTraceInfoList request);
    }
}
