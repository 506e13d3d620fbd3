using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MeldeRo.Traces.DAL.EntityTypeConfigurations;

public partial class TraceProcItemEntityTypeConfiguration
{
  public void Configure(EntityTypeBuilder<TraceProcItem> builder)
  {
    builder.ToTable("mes_traceinfo_proc_item");

    // NoAction: deleting a trace record does not cascade to its process items.
    builder.HasOne(m => m.TraceInfo).WithMany(t => t.ProcItems)
    .OnDelete(DeleteBehavior.NoAction);
  }
}
