/*
 * Reads TraceInfo records through Entity Framework. A single lookup by id or PIN loads the full
 * graph: the recipe with its items, plus the material and process items. Both lookups share
 * OrderItems, so callers get the items in station order. Paging applies optional id and PIN
 * filters, and the expiry search returns ids only.
 */
using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using StdUnit.Zero.Core;
using StdUnit.Zero.DAL;
using StdUnit.Zero.Shared;

namespace MeldeRo.Traces.DAL.Impl;

class TraceInfoRepository : EFCoreRepoBase<MeldeRoDbContext, Guid, TraceInfo>, ITraceInfoRepository
{
  public TraceInfoRepository(MeldeRoDbContext dbContext) : base(dbContext)
  {

  }

  public override async Task<TraceInfo> FindAsync(Guid key)
  {
    var traceInfo = await _dbContext.Set<TraceInfo>()
      .Include(t => t.BomRecipe)
        .ThenInclude(i => i.Items)
      .Include(t => t.BomItems)
      .Include(t => t.ProcItems)
      .OrderBy(i => i.Id)
      .FirstOrDefaultAsync(i => i.Id == key);

    // Sort the material and process items.
    OrderItems(traceInfo);

    return traceInfo;
  }

  public async Task<TraceInfo> FindWithPINAsync(string PIN)
  {
    var traceInfo = await _dbContext.Set<TraceInfo>()
      .Include(t => t.BomRecipe)
        .ThenInclude(i => i.Items)
      .Include(t => t.BomItems)
      .Include(t => t.ProcItems)
      .OrderBy(i => i.Id)
      .FirstOrDefaultAsync(i => i.PIN == PIN);

    // Sort the material and process items.
    OrderItems(traceInfo);

    return traceInfo;
  }

  static void OrderItems(TraceInfo? traceInfo)
  {
    if (traceInfo != null)
    {
      // Sorting by Station and then CreatedAt orders items from one station chronologically. For
      // example, (S2, 10:00), (S1, 10:05), (S1, 09:00) becomes S1 09:00, S1 10:05, S2 10:00.
      traceInfo.BomItems = traceInfo.BomItems.OrderBy(i => i.Station).ThenBy(i => i.CreatedAt).ToList();
      traceInfo.ProcItems = traceInfo.ProcItems.OrderBy(i => i.Station).ThenBy(i => i.CreatedAt).ToList();
    }
  }

  public Task<PagedList<TraceInfo>> PaginateAsync(QryTraceInfoList qry)
  {
    var query = _dbContext.Set<TraceInfo>().AsQueryable();

    // Each filter applies only when it is set, and an empty PIN counts as unset, so with neither
    // set every record is paged.
    if (qry.Id.HasValue)
    {
      query = query.Where(i => i.Id == qry.Id);
    }

    if (!string.IsNullOrEmpty(qry.PIN))
    {
      query = query.Where(i => i.PIN == qry.PIN);
    }

    // The page order is oldest first by creation time.
    query = query.OrderBy(i => i.CreatedAt);

    return query.RetrievePagedListAsync(qry.PageIndex, qry.PageSize);
  }

  public async Task<IList<Guid>> SearchExpiredRecordsAsync(int expiry, int limit)
  {
    // The expiry is in minutes. With an expiry of 60, the cutoff is one hour before now in UTC,
    // and only records created earlier match.
    var cutoff = DateTimeOffset.UtcNow - TimeSpan.FromMinutes(expiry);

    return await _dbContext.Set<TraceInfo>()
      .AsNoTracking()
      .Where(i => i.CreatedAt < cutoff)
      .OrderByDescending(e => e.CreatedAt)
      .Take(limit)
      .Select(i => i.Id)
      .ToListAsync();
  }

}
