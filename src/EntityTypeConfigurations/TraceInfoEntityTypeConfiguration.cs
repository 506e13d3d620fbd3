/*
 * Maps TraceInfo to the mes_traceinfo table with indexes on CreatedAt and PIN. The kind of PIN
 * index depends on the provider string passed in at construction.
 */
using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MeldeRo.Traces.DAL.EntityTypeConfigurations
{
    public class TraceInfoEntityTypeConfiguration : IEntityTypeConfiguration<TraceInfo>
    {
        /// <summary>
        /// Provider name fixed at construction; Configure only checks whether it contains "npgsql".
        /// </summary>
        private readonly string _provider;

        public TraceInfoEntityTypeConfiguration(string provider)
        {
            _provider = provider;
        }

        public void Configure(EntityTypeBuilder<TraceInfo> builder)
        {
            builder.ToTable("mes_traceinfo");
            builder.HasIndex(e => e.CreatedAt);

            // A provider string containing "npgsql" in any letter case gets a PostgreSQL GIN index
            // with pg_trgm trigram operators on PIN, which can serve substring and similarity
            // searches; any other provider gets a plain index.
            if (_provider.Contains("npgsql", StringComparison.OrdinalIgnoreCase))
            {
                builder
                .HasIndex(p => p.PIN)
                .HasMethod("gin")
                .HasOperators("gin_trgm_ops");
            }
            else
            {
                builder
                .HasIndex(e => e.PIN);
            }
        }
    }

    public partial class TraceProcItemEntityTypeConfiguration : IEntityTypeConfiguration<TraceProcItem>
    {
        public TraceProcItemEntityTypeConfiguration()
        {
        }
    }
}
