using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using StdUnit.Zero.Core;
using Xunit;

namespace MeldeRo.Traces.DAL.Tests;

/// <summary>
/// Joins the DAL as a host does, on a database of its own for each test, dropped afterwards.
/// </summary>
public abstract class DalTestBase : IAsyncLifetime
{
  protected readonly ServiceProvider _services = BuildServices("Npgsql");

  protected static ServiceProvider BuildServices(string provider)
  {
    var connection = new NpgsqlConnectionStringBuilder(
      Environment.GetEnvironmentVariable("MELDERO_DB") ?? "Host=127.0.0.1;Username=meldero;Password=meldero;Database=meldero");
    connection.Database = $"meldero_test_{Guid.NewGuid():N}";

    var services = new ServiceCollection();
    // EF caches the model per internal service provider; one each lets the provider name differ.
    services.AddDbContext<MeldeRoDbContext>(o => o.UseNpgsql(connection.ConnectionString).EnableServiceProviderCaching(false));
    services.AddTraceDAL(provider);
    return services.BuildServiceProvider();
  }

  protected async Task RunPreRunsAsync()
  {
    using var scope = _services.CreateScope();
    foreach (var preRun in scope.ServiceProvider.GetServices<IHostPreRun>().OrderBy(p => p.Priority))
    {
      await preRun.DoAsync(scope.ServiceProvider);
    }
  }

  /// <summary>
  /// Resolves T from a new scope, so nothing stored earlier is still tracked.
  /// </summary>
  protected T Resolve<T>() where T : notnull => _services.CreateScope().ServiceProvider.GetRequiredService<T>();

  protected async Task<T> SaveAsync<T>(T entity) where T : class
  {
    var db = Resolve<MeldeRoDbContext>();
    db.Add(entity);
    await db.SaveChangesAsync();
    return entity;
  }

  protected static BomRecipe Recipe(string code, BomRecipeStatus status = BomRecipeStatus.Normal) => new()
  {
    BomCode = code,
    Status = status,
    Items = { new BomRecipeItem { BomItemCode = code + "-1" }, new BomRecipeItem { BomItemCode = code + "-2" } },
  };

  protected static TraceInfo Trace(string pin, int minutesAgo) => new() { PIN = pin, CreatedAt = DateTimeOffset.UtcNow.AddMinutes(-minutesAgo) };

  public Task InitializeAsync() => RunPreRunsAsync();

  public async Task DisposeAsync()
  {
    await Resolve<MeldeRoDbContext>().Database.EnsureDeletedAsync();
    await _services.DisposeAsync();
  }
}
