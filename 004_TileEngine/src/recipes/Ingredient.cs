/*
 * A recipe input: the item type required and how many of it.
 */
using System;

namespace TileEngine.recipes
{
    class Ingredient
    {
        public Type item;
        public int count;

        public Ingredient(Type item, int count)
        {
            this.item = item;
            this.count = count;
        }
    }
}
