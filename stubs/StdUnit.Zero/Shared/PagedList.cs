// Stand-in for the StdUnit.Zero framework, which no registry serves.
namespace StdUnit.Zero.Shared;

/// <summary>
/// One page of items with the total count of all pages; PageIndex starts at 1.
/// </summary>
public record PagedList<T>(IList<T> Items, int TotalCount, int PageIndex, int PageSize)
{
  /// <summary>
  /// Maps the items and keeps the counts.
  /// </summary>
  public PagedList<TResult> Map<TResult>(Func<T, TResult> map) => new(Items.Select(map).ToList(), TotalCount, PageIndex, PageSize);
}
