/*
 * Answers recipe queries by passing them to the recipe repository and projecting paged results to
 * short info.
 */
using StdUnit.Zero.Shared;
using MeldeRo.Traces.Core;
using MeldeRo.Traces.Shared.Queries;

namespace MeldeRo.Traces.DAL.Impl;

class BomRecipeQryHandler : IBomRecipeQryHandler
{
  readonly IBomRecipeRepository _bomRepo;

  public BomRecipeQryHandler(IBomRecipeRepository bomRepo)
  {
    _bomRepo = bomRepo;
  }

  public async Task<BomRecipe?> QueryAsync(int id)
  {
    return await _bomRepo.FindAsync(id);
  }

  public async Task<PagedList<BomRecipeShortInfo>> QueryAsync(QryBomRecipeShortInfoList request)
  {
    var r = await _bomRepo.PaginateAsync(request.Current, request.PageSize);

    // Each recipe in the page is turned into short info by MapFromDomain.
    return r.Map(BomRecipeShortInfo.MapFromDomain);
  }
}
