/*
 * Sets the Entity Framework table names, indexes and relationships for recipe and trace material
 * types, and each class is applied when the model is built.
 */
using MeldeRo.Traces.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace MeldeRo.Traces.DAL.EntityTypeConfigurations;

public class BomRecipeEntityTypeConfiguration : IEntityTypeConfiguration<BomRecipe>
{
  public void Configure(EntityTypeBuilder<BomRecipe> builder)
  {
    // A unique index means the database rejects a second recipe with the same BomCode.
    builder.HasIndex(x => x.BomCode)
      .IsUnique();

    builder.ToTable("mes_recipes_bom");
  }
}

public class BomRecipeItemEntityTypeConfiguration : IEntityTypeConfiguration<BomRecipeItem>
{
  public void Configure(EntityTypeBuilder<BomRecipeItem> builder)
  {
    builder.ToTable("mes_recipes_bom_item");

    // A composite, non-unique lookup index, so the same item code can appear under several
    // recipes.
    builder.HasIndex(b => new { b.BomId, b.BomItemCode });
  }
}

public class TraceBomItemEntityTypeConfiguration : IEntityTypeConfiguration<TraceBomItem>
{
  public void Configure(EntityTypeBuilder<TraceBomItem> builder)
  {
    builder.HasIndex(x => x.SKU);

    builder.ToTable("mes_traceinfo_bom_item");

    // With NoAction, deleting a TraceInfo does not cascade to its material rows.
    builder.HasOne(m => m.TraceInfo).WithMany(t => t.BomItems)
    .OnDelete(DeleteBehavior.NoAction);
  }
}
