// Stand-in for the StdUnit.Zero framework, which no registry serves.
using Microsoft.EntityFrameworkCore;

namespace StdUnit.Zero.DAL;

/// <summary>
/// Base of a repository over one entity set of a DbContext.
/// </summary>
public abstract class EFCoreRepoBase<TDbContext, TKey, TEntity>
  where TDbContext : DbContext
  where TEntity : class
{
  protected readonly TDbContext _dbContext;

  protected EFCoreRepoBase(TDbContext dbContext)
  {
    _dbContext = dbContext;
  }

  public virtual async Task<TEntity?> FindAsync(TKey key)
  {
    return await _dbContext.Set<TEntity>().FindAsync(key);
  }
}
