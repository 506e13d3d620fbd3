/*
 * Loads recipes by key, by code or by page, and a single item by code without tracking; the code
 * lookups return null on a miss.
 */
using StdUnit.Zero.Shared;

namespace MeldeRo.Traces.Core;

public interface IBomRecipeRepository
{
  Task<BomRecipe?> FindAsync(int key);

  Task<BomRecipe?> FindByCodeAsync(string code);

  Task<BomRecipeItem?> FindBomItemByCodeWithNoTrackAsync(string bomItemCode);

  Task<PagedList<BomRecipe>> PaginateAsync(int page, int size);
}
