/*
 * A single inventory slot: a stack of items of one runtime type, plus an optional hotkey and its
 * screen bounds. The stack is the items list itself, so the quantity shown on screen is
 * items.Count and the first item supplies the slot's texture. addItem is the gate that keeps the
 * stack homogeneous and within the item's own stack limit. The draw methods render either at a
 * caller-supplied rectangle or at the slot's own bounds. drawRecipe instead shows the separate
 * count field.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using TileEngine.items;


namespace TileEngine.inventory
{
   class Holder
    {
        /// <summary>
        /// Every entry has the same runtime type as items[0]; addItem enforces this.
        /// </summary>
        public List<Iitem> items;
        public Keys hotKey;
        /// <summary>
        /// Quantity shown by drawRecipe. It is set only by the type constructor and is independent
        /// of items.Count.
        /// </summary>
        public int count;
        public Rectangle bounds;
        public bool islocked=false;
        public bool canAdd = true;
        public bool isRecipe = false;
        
        /// <summary>
        /// Builds a display slot holding one fresh instance of type, created through its public
        /// parameterless constructor. If type does not implement Iitem, the as-cast stores null.
        /// </summary>
        public Holder(Rectangle bounds,int count,Type type)
        {
            items = new List<Iitem>();
            items.Add(Activator.CreateInstance(type) as Iitem);
           
            this.count = count;
            this.bounds = bounds;
        }

        public Holder(Rectangle bound, Type type)
        {

        }

        /// <summary>
        /// hotKey keeps its default value, so no key label is drawn until setHotkey is called.
        /// </summary>
        public Holder(Rectangle bounds)
        {
            items = new List<Iitem>();
            this.bounds = bounds;

        }



       public Holder()
        {
            items = new List<Iitem>();
           
        }

       /// <summary>
       /// An empty slot accepts any item. Otherwise the exact runtime types must match, so
       /// subclasses do not stack, and the incoming item's getStackMax must exceed the current
       /// count. With a max of 50, a stack of 49 accepts one more and a stack of 50 returns false.
       /// </summary>
       public bool addItem(Iitem item)
        {
            if (items.Count == 0)
            {
                items.Add(item);
                return true;
            }
            if (item.GetType() == items[0].GetType())
            {
                if (item.getStackMax()>items.Count)
                {
                    items.Add(item);
                    return true;
                }
                else return false;

            }
            else return false;
        }

        public void setHotkey(Keys hotKey)
        {
            this.hotKey = hotKey;
        }


        /// <summary>
        /// The count label appears only for stacks of two or more, placed above the hotkey label.
        /// </summary>
        public void draw(SpriteBatch spriteBatch, Rectangle destinationRectangle)
        {
            spriteBatch.Draw(Textures.itemHolder,destinationRectangle,new Color(120, 120, 120, 120));
            if (items.Count >0)
            {
                spriteBatch.Draw(items[0].getTexture(), destinationRectangle, Color.White);

               if (items.Count > 1)  spriteBatch.DrawString(Textures.font8, items.Count.ToString(), new Vector2(destinationRectangle.X+4, destinationRectangle.Y+2), Color.Black);
            }
            if (hotKey != Keys.None) spriteBatch.DrawString(Textures.font8, hotKey.ToString(), new Vector2(destinationRectangle.X+4, destinationRectangle.Y+9), Color.Black);

        }

        /// <summary>
        /// isColored picks a darker blue backdrop. Each label is drawn twice, black shifted one
        /// pixel, then white, to give a shadow.
        /// </summary>
        public void draw(SpriteBatch spriteBatch,bool isColored)
        {


            if (isColored) spriteBatch.Draw(Textures.itemHolder,bounds, new Color(20, 20, 50, 150));
            else spriteBatch.Draw(Textures.itemHolder, bounds, new Color(120, 120, 120, 120));


            if (items.Count > 0)
            {

                spriteBatch.Draw(items[0].getTexture(), bounds, Color.White);

                if (items.Count > 1)
                {
                    spriteBatch.DrawString(Textures.font8, items.Count.ToString(), new Vector2(bounds.X + 5, bounds.Y + 3), Color.Black);
                    spriteBatch.DrawString(Textures.font8, items.Count.ToString(), new Vector2(bounds.X + 4, bounds.Y + 2), Color.White);
                }
            }


            if (hotKey != Keys.None)
            {
                spriteBatch.DrawString(Textures.font8, hotKey.ToString(), new Vector2(bounds.X + 5, bounds.Y+11), Color.Black);
                spriteBatch.DrawString(Textures.font8, hotKey.ToString(), new Vector2(bounds.X + 4, bounds.Y+10), Color.White);
            }


        }


        /// <summary>
        /// Reads items[0] without checking, so the slot needs at least one item, as the type
        /// constructor provides. The count is shown even when it is 1.
        /// </summary>
        public void drawRecipe(SpriteBatch spriteBatch, bool isColored)
        {
            if (isColored)
                spriteBatch.Draw(Textures.itemHolder, bounds, new Color(20, 20, 50,150));
            else
                spriteBatch.Draw(Textures.itemHolder, bounds, new Color(120,120,120,120));

                spriteBatch.Draw(items[0].getTexture(), bounds, Color.White);
                spriteBatch.DrawString(Textures.font8, count.ToString(), new Vector2(bounds.X + 5, bounds.Y + 3), Color.Black);
                spriteBatch.DrawString(Textures.font8, count.ToString(), new Vector2(bounds.X + 4, bounds.Y + 2), Color.White);


        }





    }
}
