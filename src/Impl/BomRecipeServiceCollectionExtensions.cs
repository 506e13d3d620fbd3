/*
 * Registers the recipe repository and query handler with scoped lifetimes.
 */
using MeldeRo.Traces.Core;
using Microsoft.Extensions.DependencyInjection;

namespace MeldeRo.Traces.DAL.Impl;

public static class BomRecipeServiceCollectionExtensions
{
  internal static IServiceCollection AddBomRecipeServices(this IServiceCollection services)
  {
    services.AddScoped<IBomRecipeRepository, BomRecipeRepository>();
    services.AddScoped<IBomRecipeQryHandler, BomRecipeQryHandler>();

    return services;
  }
}
