// Does the host's part: registers the DAL, runs the pre-run hooks, stores a trace record and
// prints what the handlers return.
using MeldeRo.Traces.Core;
using MeldeRo.Traces.DAL;
using MeldeRo.Traces.DAL.Impl;
using MeldeRo.Traces.Shared.Queries;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using StdUnit.Zero.Core;

// Needs both a PIN and a BOM code; with fewer arguments it prints usage and exits with 1 before
// the database is touched.
if (args.Length < 2)
{
  Console.Error.WriteLine("usage: dotnet run --project example -- <PIN> <BomCode>");
  return 1;
}
var (pin, bomCode) = (args[0], args[1]);

var services = new ServiceCollection();
// MELDERO_DB overrides the local PostgreSQL default; the provider has to match the "Npgsql" name
// passed to AddTraceDAL.
services.AddDbContext<MeldeRoDbContext>(o => o.UseNpgsql(
  Environment.GetEnvironmentVariable("MELDERO_DB") ?? "Host=127.0.0.1;Username=meldero;Password=meldero;Database=meldero"));
services.AddTraceDAL("Npgsql");
using var provider = services.BuildServiceProvider();
// AddDbContext registers the context as scoped, so every service is resolved from this one scope.
using var scope = provider.CreateScope();
var sp = scope.ServiceProvider;

// Hooks run in ascending Priority before any data access; AddTraceDAL's creation hook builds the
// schema, so it has to run first.
foreach (var preRun in sp.GetServices<IHostPreRun>().OrderBy(p => p.Priority))
{
  await preRun.DoAsync(sp);
}

var db = sp.GetRequiredService<MeldeRoDbContext>();
var recipe = await sp.GetRequiredService<IBomRecipeRepository>().FindByCodeAsync(bomCode);
// An unknown code gets a new recipe with items <code>-1 and <code>-2, which is inserted along with
// the record; a recipe that is found is reused, since BomCode is unique.
recipe ??= new BomRecipe { BomCode = bomCode, Items = { new() { BomItemCode = bomCode + "-1" }, new() { BomItemCode = bomCode + "-2" } } };
var now = DateTimeOffset.UtcNow;
db.Add(new TraceInfo
{
  PIN = pin,
  CreatedAt = now,
  BomRecipe = recipe,
  BomItems = { new() { SKU = bomCode + "-1", Station = "OP10", CreatedAt = now } },
  ProcItems = { new() { Station = "OP20", CreatedAt = now } },
});
await db.SaveChangesAsync();

var traces = sp.GetRequiredService<ITraceInfoQryHandler>();
var details = await traces.QueryAsync(new QryTraceInfoDetailsWithPIN(pin));
Console.WriteLine($"{details.PIN}: recipe {details.BomRecipe?.BomCode} ({details.BomRecipe?.Items.Count} items), "
  + $"material at {string.Join(", ", details.BomItems.Select(i => i.Station))}, process at {string.Join(", ", details.ProcItems.Select(i => i.Station))}");

// TotalCount counts every matching record, not only those on this page.
var tracePage = await traces.QueryAsync(new QryTraceInfoList());
Console.WriteLine($"trace records: {tracePage.TotalCount}");
foreach (var t in tracePage.Items)
{
  Console.WriteLine($"  {t}");
}

// Pages start at 1; deleted recipes are left out of both the items and the count.
var recipePage = await sp.GetRequiredService<IBomRecipeQryHandler>().QueryAsync(new QryBomRecipeShortInfoList(1, 20));
Console.WriteLine($"recipes: {recipePage.TotalCount}");
foreach (var r in recipePage.Items)
{
  Console.WriteLine($"  {r}");
}
return 0;
