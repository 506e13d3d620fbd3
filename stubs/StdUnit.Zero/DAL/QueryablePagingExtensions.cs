// Stand-in for the StdUnit.Zero framework, which no registry serves.
using Microsoft.EntityFrameworkCore;
using StdUnit.Zero.Shared;

namespace StdUnit.Zero.DAL;

public static class QueryablePagingExtensions
{
  /// <summary>
  /// Counts the query and fetches page number page (from 1) of size items in the database.
  /// </summary>
  public static async Task<PagedList<T>> RetrievePagedListAsync<T>(this IQueryable<T> query, int page, int size)
  {
    var total = await query.CountAsync();
    var items = await query.Skip((page - 1) * size).Take(size).ToListAsync();

    return new PagedList<T>(items, total, page, size);
  }
}
