/*
 * Checks recipe lookups on a database: the query handler by id and by page, and the repository by
 * recipe code and by item code. The assertions show that Recipe names its two items <code>-1 and
 * <code>-2.
 */
using MeldeRo.Traces.Core;
using MeldeRo.Traces.DAL.Impl;
using MeldeRo.Traces.Shared.Queries;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace MeldeRo.Traces.DAL.Tests;

public class BomRecipeTests : DalTestBase
{
  [Fact]
  public async Task ById_LoadsItems_OrNull()
  {
    var saved = await SaveAsync(Recipe("R1"));
    var handler = Resolve<IBomRecipeQryHandler>();

    Assert.Equal(2, (await handler.QueryAsync(saved.Id)).Items.Count);
    // Only one recipe is saved, so the next id has no row and the handler returns null.
    Assert.Null(await handler.QueryAsync(saved.Id + 1));
  }

  [Fact]
  public async Task List_PagesInIdOrder_LeavingOutDeleted()
  {
    await SaveAsync(Recipe("R1"));
    await SaveAsync(Recipe("R2", BomRecipeStatus.Deleted));
    await SaveAsync(Recipe("R3"));
    await SaveAsync(Recipe("R4"));

    // R2 is Deleted, which leaves R1, R3 and R4; pages start at 1, so page 2 of size 2 holds only
    // R4 while TotalCount is 3.
    var page = await Resolve<IBomRecipeQryHandler>().QueryAsync(new QryBomRecipeShortInfoList(2, 2));

    Assert.Equal(3, page.TotalCount);
    Assert.Equal("R4", Assert.Single(page.Items).BomCode);
  }

  [Fact]
  public async Task ByCode_LoadsItems_OrNull()
  {
    await SaveAsync(Recipe("R1"));
    var repo = Resolve<IBomRecipeRepository>();

    Assert.Equal(["R1-1", "R1-2"], (await repo.FindByCodeAsync("R1"))!.Items.Select(i => i.BomItemCode).Order());
    Assert.Null(await repo.FindByCodeAsync("none"));
  }

  [Fact]
  public async Task ItemByCode_IsNotTracked_OrNull()
  {
    var saved = await SaveAsync(Recipe("R1"));
    // A fresh scope gives a context that has tracked nothing yet, so a Detached state shows that
    // the lookup attached nothing.
    var scope = _services.CreateScope().ServiceProvider;
    var repo = scope.GetRequiredService<IBomRecipeRepository>();

    var item = await repo.FindBomItemByCodeWithNoTrackAsync("R1-2");
    Assert.Equal(saved.Id, item!.BomId);
    Assert.Equal(EntityState.Detached, scope.GetRequiredService<MeldeRoDbContext>().Entry(item).State);
    Assert.Null(await repo.FindBomItemByCodeWithNoTrackAsync("none"));
  }
}
