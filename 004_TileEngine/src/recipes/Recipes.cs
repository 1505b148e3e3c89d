/*
 * Holds a global recipe list and looks recipes up by the item type they produce. addRecipes clears
 * the list before filling it, so calling it again does not stack entries from earlier calls.
 * getRecipe returns the first recipe whose output.item equals the given type, or null.
 */
using System.Collections.Generic;
using TileEngine.items;
using TileEngine.items.pickaxes;
using TileEngine.items.tiles.material;

namespace TileEngine.recipes
{
    class Recipes
    {
        public static List<Recipe> recipes = new List<Recipe>();


        public static void addRecipes()
        {

            recipes.Clear();

            // The loop adds the same six recipes five times, so the list ends with thirty entries,
            // and getRecipe only ever returns the first copy.
            for (int i = 0; i < 5;i++ )
            {


                recipes.Add(new Recipe(new Ingredient(typeof(BoronItem), 1), null, new Ingredient(typeof(DirtItem), 2), new Ingredient(typeof(GoldItem), 1)));
                
                recipes.Add(new Recipe(new Ingredient(typeof(AdamentineItem), 1), null, new Ingredient(typeof(DirtItem), 3), new Ingredient(typeof(StoneItem), 1)));

                recipes.Add(new Recipe(new Ingredient(typeof(StoneItem), 1), null, new Ingredient(typeof(DirtItem), 4), new Ingredient(typeof(GoldItem), 1)));

                recipes.Add(new Recipe(new Ingredient(typeof(MithrilItem), 1), null, new Ingredient(typeof(DirtItem), 4), new Ingredient(typeof(GoldItem), 1)));
                
                recipes.Add(new Recipe(new Ingredient(typeof(PlatinumItem), 1), null, new Ingredient(typeof(DirtItem), 3), new Ingredient(typeof(GoldItem), 1)));
                
                recipes.Add(new Recipe(new Ingredient(typeof(CobaltItem), 1), null, new Ingredient(typeof(DirtItem), 2), new Ingredient(typeof(GoldItem), 1)));
            }
        }

        public static Recipe getRecipe(System.Type item)
        {
            for (int i = 0; i < recipes.Count; i++)
            {
                // Exact Type equality, so a subclass does not match.
                if (recipes[i].output.item == item)
                {
                    return recipes[i];
                }
            }
            return null;
        }

    }
}
