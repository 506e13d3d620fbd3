/*
 * EF Core context with no entity configuration of its own: the injected registrations supply the
 * whole model, so with none registered the model is empty.
 */
using Microsoft.EntityFrameworkCore;
using StdUnit.Zero.DAL;

namespace MeldeRo.Traces.DAL;

/// <summary>
/// Applies every configuration registered with AddDbContextOnModelCreating, in number order.
/// </summary>
public class MeldeRoDbContext : DbContext
{
  private readonly IEnumerable<OnModelCreatingRegistration> _registrations;

  public MeldeRoDbContext(DbContextOptions<MeldeRoDbContext> options, IEnumerable<OnModelCreatingRegistration> registrations) : base(options)
  {
    _registrations = registrations;
  }

  protected override void OnModelCreating(ModelBuilder modelBuilder)
  {
    // Sorting by Number makes the model independent of the order in which the registrations were
    // added; AddTraceDAL adds 3001 to 3005.
    foreach (var registration in _registrations.OrderBy(r => r.Number))
    {
      registration.Apply(modelBuilder);
    }
  }
}
