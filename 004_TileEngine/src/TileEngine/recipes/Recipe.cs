/*
 * Describes a crafting recipe as one output ingredient, a required tool type and a list of input
 * ingredients. isContains reports whether a given item type appears among the inputs.
 */
using System.Collections.Generic;
using System;

namespace TileEngine.recipes
{
    class Recipe
    {
        public Ingredient output;
        public Type tool;
        public List<Ingredient> ingredients = new List<Ingredient>();

        /// <summary>
        /// The params array lets callers list the inputs inline. They are copied into the list in
        /// the given order, and passing none leaves the list empty.
        /// </summary>
        public Recipe(Ingredient output, Type tool, params Ingredient[] ingredients)
        {
            this.output = output;
            this.tool = tool;
            for (int i = 0; i < ingredients.Length; i++)
            {
                this.ingredients.Add(ingredients[i]);
            }
        }

        public bool isContains(Type item)
        {
            for (int i = 0; i < ingredients.Count; i++)
                if (ingredients[i].item == item)
                {
                    return true;
                }
            return false;
        }
    }
}
