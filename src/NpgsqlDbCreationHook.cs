/*
 * Prepares the database before the host runs. For a PostgreSQL provider it creates the database if
 * needed and enables pg_trgm, then for any provider it makes sure the schema exists.
 */
using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using StdUnit.Zero.Core;
using StdUnit.Zero.DAL;

namespace MeldeRo.Traces.DAL;

public class NpgsqlDbCreationHook : IHostPreRun
{
  public int Priority => 0;

  public async Task DoAsync(IServiceProvider sp)
  {
    var db = sp.GetRequiredService<MeldeRoDbContext>();

    var databaseProvider = db.Database.ProviderName;

    // The provider is detected by substring, so the PostgreSQL-specific steps are skipped for
    // other providers.
    if (!string.IsNullOrEmpty(databaseProvider) && databaseProvider.Contains("Npgsql", StringComparison.OrdinalIgnoreCase))
    {
      // The relational creator can check for and create an empty database, which must exist before
      // the extension command can run.
      var databaseCreator = (RelationalDatabaseCreator)db.Database.GetService<IDatabaseCreator>();
      if (!await databaseCreator.ExistsAsync())
      {
        await databaseCreator.CreateAsync();
      }

      await db.Database.ExecuteSqlRawAsync("create extension if not exists pg_trgm;");
    }

    // This runs for every provider. It is not a migration, so it does not alter the schema of a
    // database that already has tables.
    await db.Database.EnsureCreatedAsync();
  }
}
