// Stand-in for the StdUnit.Zero framework, which no registry serves.
using Microsoft.Extensions.DependencyInjection;

namespace StdUnit.Zero.Core;

public static class HostPreRunServiceCollectionExtensions
{
  /// <summary>
  /// Registers T so the host can resolve every IHostPreRun and run them in Priority order.
  /// </summary>
  public static IServiceCollection AddHostPreRun<T>(this IServiceCollection services) where T : class, IHostPreRun
  {
    services.AddTransient<IHostPreRun, T>();
    return services;
  }
}
