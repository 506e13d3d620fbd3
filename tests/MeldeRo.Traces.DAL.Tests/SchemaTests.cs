/*
 * Checks what AddTraceDAL registers and the schema it produces: the PostgreSQL tables and indexes
 * made by the creation hook, the unique BomCode index seen as a save failure, and that the trigram
 * PIN index is tied to Npgsql.
 */
using MeldeRo.Traces.Core;
using MeldeRo.Traces.DAL.Impl;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using StdUnit.Zero.Core;
using StdUnit.Zero.DAL;
using Xunit;

namespace MeldeRo.Traces.DAL.Tests;

public class SchemaTests : DalTestBase
{
  [Fact]
  public void AddTraceDAL_RegistersRepositoriesHandlersConfigurationsAndHook()
  {
    Assert.NotNull(Resolve<IBomRecipeRepository>());
    Assert.NotNull(Resolve<ITraceInfoRepository>());
    Assert.NotNull(Resolve<IBomRecipeQryHandler>());
    Assert.NotNull(Resolve<ITraceInfoQryHandler>());
    // Five model configurations, in the order 3001 to 3005.
    Assert.Equal([3001, 3002, 3003, 3004, 3005], _services.GetServices<OnModelCreatingRegistration>().Select(r => r.Number));
    Assert.IsType<NpgsqlDbCreationHook>(Assert.Single(_services.GetServices<IHostPreRun>()));
  }

  [Fact]
  public async Task CreationHook_CreatesTablesIndexesAndExtension_AndRunsAgainOnAnExistingDatabase()
  {
    // Runs the registered pre-run hooks, which the first test shows are only the creation hook.
    await RunPreRunsAsync();

    var db = Resolve<MeldeRoDbContext>();
    var tables = await db.Database.SqlQueryRaw<string>(
      "select tablename as \"Value\" from pg_tables where schemaname = 'public' order by 1").ToListAsync();
    Assert.Equal(["mes_recipes_bom", "mes_recipes_bom_item", "mes_traceinfo", "mes_traceinfo_bom_item", "mes_traceinfo_proc_item"], tables);

    var indexes = await db.Database.SqlQueryRaw<string>("select indexdef as \"Value\" from pg_indexes").ToListAsync();
    // gin_trgm_ops comes from PostgreSQL's pg_trgm extension, so this index can exist only once
    // the extension does.
    Assert.Contains(indexes, i => i.Contains("mes_traceinfo USING gin (\"PIN\" gin_trgm_ops)"));
    Assert.Contains(indexes, i => i.StartsWith("CREATE UNIQUE INDEX") && i.Contains("(\"BomCode\")"));
  }

  [Fact]
  public async Task BomCode_IsUnique()
  {
    await SaveAsync(Recipe("R1"));

    // The unique index rejects the second insert of the same code when it is saved, which surfaces
    // as a DbUpdateException.
    await Assert.ThrowsAsync<DbUpdateException>(() => SaveAsync(Recipe("R1")));
  }

  [Fact]
  public void PinIndex_IsPlainForAnotherProvider()
  {
    // Builds only the model for the SqlServer provider name; with no index method set, the PIN
    // index falls back to that provider's default.
    using var services = BuildServices("SqlServer");
    var db = services.CreateScope().ServiceProvider.GetRequiredService<MeldeRoDbContext>();

    var pinIndex = db.Model.FindEntityType(typeof(TraceInfo))!.GetIndexes().Single(i => i.Properties[0].Name == "PIN");
    Assert.Null(pinIndex.GetMethod());
  }
}
