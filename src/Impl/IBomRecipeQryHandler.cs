/*
 * Declares two BomRecipe lookups: one full recipe by integer id, and a paged list of short
 * summaries.
 */
using MeldeRo.Traces.Shared.Queries;
using MeldeRo.Traces.Core;
using StdUnit.Zero.Shared;

namespace MeldeRo.Traces.DAL.Impl
{
    public interface IBomRecipeQryHandler
    {
        Task<BomRecipe> QueryAsync(int id);

        Task<PagedList<BomRecipeShortInfo>> QueryAsync(QryBomRecipeShortInfoList request);
    }
}
