/*
 * Registers the trace repository and query handler as scoped services.
 */
using Microsoft.Extensions.DependencyInjection;

namespace MeldeRo.Traces.DAL.Impl;

public static class TraceInfoServiceCollectionExtensions
{
  internal static IServiceCollection AddTraceInfoServices(this IServiceCollection services)
  {
    services.AddScoped<Core.ITraceInfoRepository, TraceInfoRepository>();
    services.AddScoped<ITraceInfoQryHandler, TraceInfoQryHandler>();

    return services;
  }
}
