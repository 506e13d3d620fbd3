/*
 * Reads BomRecipe data through Entity Framework on top of the shared repository base, adding code
 * lookups and paging.
 */
using StdUnit.Zero.DAL;
using StdUnit.Zero.Shared;
using Microsoft.EntityFrameworkCore;
using MeldeRo.Traces.Core;

namespace MeldeRo.Traces.DAL.Impl;

class BomRecipeRepository : EFCoreRepoBase<MeldeRoDbContext, int, BomRecipe>, IBomRecipeRepository
{
  public BomRecipeRepository(MeldeRoDbContext dbContext) : base(dbContext)
  {
  }

  public override async Task<BomRecipe?> FindAsync(int key)
  {
    // Ordering by Id before FirstOrDefault gives the query a fixed order, so it does not pick an
    // arbitrary row.
    var r = await _dbContext.Set<BomRecipe>()
        .OrderBy(i => i.Id)
        .FirstOrDefaultAsync(i => i.Id == key);

    if (r != null)
    {
      // Items are not included in the query, so they are loaded only when a recipe was found. A
      // missing key returns null without a second round trip.
      await _dbContext.Entry(r)
      .Collection(e => e.Items).LoadAsync();
    }

    return r;
  }

  public async Task<BomRecipe?> FindByCodeAsync(string code)
  {
    var r = await _dbContext.Set<BomRecipe>()
        .OrderBy(i => i.Id)
        .FirstOrDefaultAsync(i => i.BomCode == code);

    if (r != null)
    {
      await _dbContext.Entry(r)
      .Collection(e => e.Items).LoadAsync();
    }

    return r;
  }

  public Task<BomRecipeItem?> FindBomItemByCodeWithNoTrackAsync(string bomItemCode)
  {
    // The item is not tracked, so changes to it are never saved by this context.
    return _dbContext.Set<BomRecipeItem>()
    .AsNoTracking()
    .OrderBy(i => i.Id)
    .FirstOrDefaultAsync(i => i.BomItemCode == bomItemCode);
  }

  public Task<PagedList<BomRecipe>> PaginateAsync(int page, int size)
  {
    // Recipes with Deleted status are left out, and sorting by Id keeps the page boundaries stable
    // between calls.
    return _dbContext.Set<BomRecipe>()
          .Where(i => i.Status != BomRecipeStatus.Deleted)
          .OrderBy(i => i.Id)
          .RetrievePagedListAsync(page, size);
  }

}
