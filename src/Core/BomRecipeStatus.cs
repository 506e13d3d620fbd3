/*
 * Recipe states; the recipe list query leaves out Deleted recipes.
 */
namespace MeldeRo.Traces.Core;

public enum BomRecipeStatus
{
  Normal = 0,
  Deleted = 999,
}
