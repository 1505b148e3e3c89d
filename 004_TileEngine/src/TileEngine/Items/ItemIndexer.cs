/*
 * Keeps a static list of item types in which each type's position is its numeric id. addItems has
 * to run before getItem or getId are used, and those two convert between an id and a type in
 * either direction. Calling addItems a second time appends every type again. IndexOf returns the
 * first match, so the ids stay the same.
 */
using System;
using System.Collections.Generic;
using TileEngine.items.pickaxes;
using TileEngine.items.tiles.material;

namespace TileEngine.items
{
    class ItemIndexer
    {
        public static List<Type> items = new List<Type>();

        public static void addItems()
        {
            // The order of these calls sets the ids: Pickaxe is 0, DirtItem is 1 and WoodItem is
            // 18.
            items.Add(typeof(Pickaxe));
            items.Add(typeof(DirtItem));
            items.Add(typeof(StoneItem));
            items.Add(typeof(AdamentineItem));
            items.Add(typeof(BoronItem));
            items.Add(typeof(CoalItem));
            items.Add(typeof(CobaltItem));
            items.Add(typeof(CopperItem));
            items.Add(typeof(CromeItem));
            items.Add(typeof(GoldItem));
            items.Add(typeof(IronItem));
            items.Add(typeof(MithrilItem));
            items.Add(typeof(NikelItem));
            items.Add(typeof(PhosphorItem));
            items.Add(typeof(PlatinumItem));
            items.Add(typeof(SilverItem));
            items.Add(typeof(TitaniumItem));
            items.Add(typeof(TorchItem));
            items.Add(typeof(WoodItem));
        }

        public static Type getItem(int id)
        {
            // An id outside 0..Count-1 throws ArgumentOutOfRangeException.
            return items[id];
        }

        public static int getId(Type item)
        {
            // A type that was never registered gives -1.
            return items.IndexOf(item);
        }
    }
}
