/*
 * Checks trace record queries: details by id or PIN with the recipe and sorted items, the paged
 * list and its filters, and the repository's expired-record search. The assertions treat Trace's
 * second argument as age, a larger number being older. SaveTraceWithItemsAsync adds a recipe and
 * stores items out of order, so that any sorting shows.
 */
using MeldeRo.Traces.Core;
using MeldeRo.Traces.DAL.Impl;
using MeldeRo.Traces.Shared.Queries;
using Xunit;

namespace MeldeRo.Traces.DAL.Tests;

public class TraceInfoTests : DalTestBase
{
  /// <summary>
  /// Stores a record whose items of two stations are out of order.
  /// </summary>
  async Task<TraceInfo> SaveTraceWithItemsAsync(string pin)
  {
    var now = DateTimeOffset.UtcNow;
    var trace = Trace(pin, 0);
    trace.BomRecipe = Recipe("R-" + pin);
    // The expected order a, b, c follows Station and then CreatedAt: a and b share S1 with a a
    // minute earlier, and c is at S2, while insertion order is c, b, a.
    trace.BomItems =
    [
      new() { SKU = "c", Station = "S2", CreatedAt = now },
      new() { SKU = "b", Station = "S1", CreatedAt = now.AddMinutes(1) },
      new() { SKU = "a", Station = "S1", CreatedAt = now },
    ];
    trace.ProcItems =
    [
      new() { Station = "S2", CreatedAt = now },
      new() { Station = "S1", CreatedAt = now },
    ];
    return await SaveAsync(trace);
  }

  static void AssertDetails(TraceInfo? trace)
  {
    Assert.NotNull(trace);
    Assert.Equal(2, trace.BomRecipe!.Items.Count);
    Assert.Equal(["a", "b", "c"], trace.BomItems.Select(i => i.SKU));
    Assert.Equal(["S1", "S2"], trace.ProcItems.Select(i => i.Station));
  }

  [Fact]
  public async Task DetailsById_LoadsRecipeAndOrderedItems_OrNull()
  {
    var saved = await SaveTraceWithItemsAsync("P1");
    var handler = Resolve<ITraceInfoQryHandler>();

    AssertDetails(await handler.QueryAsync(new QryTraceInfoDetailsById(saved.Id)));
    // A fresh Guid matches no record, so the handler returns null.
    Assert.Null(await handler.QueryAsync(new QryTraceInfoDetailsById(Guid.NewGuid())));
  }

  [Fact]
  public async Task DetailsWithPIN_LoadsRecipeAndOrderedItems_OrNull()
  {
    await SaveTraceWithItemsAsync("P1");
    var handler = Resolve<ITraceInfoQryHandler>();

    AssertDetails(await handler.QueryAsync(new QryTraceInfoDetailsWithPIN("P1")));
    Assert.Null(await handler.QueryAsync(new QryTraceInfoDetailsWithPIN("none")));
  }

  [Fact]
  public async Task List_PagesOldestFirst_AndFiltersByIdOrPIN()
  {
    var middle = await SaveAsync(Trace("P2", 20));
    await SaveAsync(Trace("P3", 10));
    await SaveAsync(Trace("P1", 30));
    var handler = Resolve<ITraceInfoQryHandler>();

    // Ages 20, 10 and 30 give P1, P2, P3 oldest first; page 1 of size 2 holds P1 and P2, and
    // TotalCount still counts all three.
    var page = await handler.QueryAsync(new QryTraceInfoList { PageIndex = 1, PageSize = 2 });
    Assert.Equal(3, page.TotalCount);
    Assert.Equal(["P1", "P2"], page.Items.Select(i => i.PIN));

    var byPin = await handler.QueryAsync(new QryTraceInfoList { PIN = "P3" });
    Assert.Equal("P3", Assert.Single(byPin.Items).PIN);

    var byId = await handler.QueryAsync(new QryTraceInfoList { Id = middle.Id });
    Assert.Equal("P2", Assert.Single(byId.Items).PIN);
  }

  [Fact]
  public async Task ExpiredRecords_AreOlderThanTheCutOff_NewestFirst_UpToTheLimit()
  {
    var oldest = await SaveAsync(Trace("P1", 120));
    var older = await SaveAsync(Trace("P2", 90));
    await SaveAsync(Trace("P3", 10));
    var repo = Resolve<ITraceInfoRepository>();

    // With a cut-off of 60, P1 (120) and P2 (90) qualify and P3 (10) does not; newest first puts
    // P2 before P1, and a limit of 1 keeps only P2.
    Assert.Equal([older.Id, oldest.Id], await repo.SearchExpiredRecordsAsync(60, 5));
    Assert.Equal([older.Id], await repo.SearchExpiredRecordsAsync(60, 1));
  }
}
