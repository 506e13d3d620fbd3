// Stand-in for the StdUnit.Zero framework, which no registry serves.
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace StdUnit.Zero.DAL;

public static class OnModelCreatingServiceCollectionExtensions
{
  public static IServiceCollection AddDbContextOnModelCreating<TEntity, TConfig>(this IServiceCollection services, int number)
    where TEntity : class
    where TConfig : IEntityTypeConfiguration<TEntity>, new()
  {
    return services.AddDbContextOnModelCreating<TEntity, TConfig>(() => new TConfig(), number);
  }

  /// <summary>
  /// Registers an entity configuration, built by factory, for the DbContext to apply.
  /// </summary>
  public static IServiceCollection AddDbContextOnModelCreating<TEntity, TConfig>(this IServiceCollection services, Func<TConfig> factory, int number)
    where TEntity : class
    where TConfig : IEntityTypeConfiguration<TEntity>
  {
    return services.AddSingleton(new OnModelCreatingRegistration(number, b => b.ApplyConfiguration(factory())));
  }
}
