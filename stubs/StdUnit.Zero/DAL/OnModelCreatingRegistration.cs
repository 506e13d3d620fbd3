// Stand-in for the StdUnit.Zero framework, which no registry serves.
using Microsoft.EntityFrameworkCore;

namespace StdUnit.Zero.DAL;

/// <summary>
/// A registered model configuration; a DbContext applies them in Number order.
/// </summary>
public record OnModelCreatingRegistration(int Number, Action<ModelBuilder> Apply);
