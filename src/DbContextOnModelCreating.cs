/*
 * Registers everything the trace data layer needs with dependency injection: the repositories and
 * query handlers, an entity mapping for each domain type, and a hook that runs before the host
 * starts. AddTraceDAL is the public entry point, and it passes the provider name on to the mapping
 * step.
 */
using MeldeRo.Traces.DAL;
using MeldeRo.Traces.DAL.EntityTypeConfigurations;
using MeldeRo.Traces.DAL.Impl;
using Microsoft.Extensions.DependencyInjection;
using StdUnit.Zero.Core;
using StdUnit.Zero.DAL;

namespace MeldeRo.Traces.DAL;

public static class DbContextOnModelCreating
{
  internal static void AddTraceInfoOnModelCreating(this IServiceCollection services, string provider)
  {
    services.AddDbContextOnModelCreating<Core.BomRecipe, BomRecipeEntityTypeConfiguration>(3001);
    services.AddDbContextOnModelCreating<Core.BomRecipeItem, BomRecipeItemEntityTypeConfiguration>(3002);
    // TraceInfo is the only mapping built through a factory, so that the provider name captured
    // here reaches its configuration.
    services.AddDbContextOnModelCreating<Core.TraceInfo, TraceInfoEntityTypeConfiguration>(() => new TraceInfoEntityTypeConfiguration(provider), 3003);
    services.AddDbContextOnModelCreating<Core.TraceBomItem, TraceBomItemEntityTypeConfiguration>(3004);
    services.AddDbContextOnModelCreating<Core.TraceProcItem, TraceProcItemEntityTypeConfiguration>(3005);
  }

  public static IServiceCollection AddTraceDAL(this IServiceCollection services, string provider)
  {
    services.AddTraceInfoServices();
    services.AddBomRecipeServices();

    services.AddTraceInfoOnModelCreating(provider);

    // The hook creates the database before the host runs, so a fresh instance has its schema
    // before any repository queries it.
    services.AddHostPreRun<NpgsqlDbCreationHook>();

    return services;
  }
}
