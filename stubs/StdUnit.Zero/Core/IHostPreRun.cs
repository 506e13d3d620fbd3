// Stand-in for the StdUnit.Zero framework, which no registry serves.
namespace StdUnit.Zero.Core;

/// <summary>
/// Work the host runs before it starts, lowest Priority first.
/// </summary>
public interface IHostPreRun
{
  int Priority { get; }

  Task DoAsync(IServiceProvider sp);
}
