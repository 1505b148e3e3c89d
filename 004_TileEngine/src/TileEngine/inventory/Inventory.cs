/*
 * Keeps the player's items in Holder slots and drives the inventory screen. update turns mouse
 * clicks and wheel movement into item moves, crafting and scrolling, and draw renders the slots,
 * labels, hover tooltip and stats. The grid is 8 columns by 12 rows. Its rightmost column, the
 * first 12 holders, doubles as the hotbar, which stays drawn and clickable while the inventory is
 * hidden. mouseHolder carries items under the cursor between clicks. Crafting runs from
 * findAvailableRecipes, which filters Recipes.recipes by what the grid holds and by the item in
 * craftHolder, into craftHoldersChanged, which rebuilds the locked display rows; a right click on
 * an output slot in those rows crafts that item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


using TileEngine.items;
using TileEngine.tiles;
using TileEngine.items.tiles.ores;
using TileEngine.tiles.material;
using TileEngine.recipes;

namespace TileEngine.inventory
{
    class Inventory
    {
        /// <summary>
        /// Index i*inventoryHeight + j holds column i, row j; columns grow leftwards from the
        /// screen's right edge, so indices 0 to 11 are the rightmost column, which is used as the
        /// hotbar.
        /// </summary>
        public List<Holder> holders;
        private int inventoryWidth = 8;
        /// <summary>
        /// Row count; it also sets the hotbar length, the number of crafting rows and the
        /// wrap-around range of selected.
        /// </summary>
        private int inventoryHeight = 12;
        public Holder[] accessoryHolders;
        /// <summary>
        /// Built without bounds, so getClickedHolder never returns it; draw renders it at the
        /// cursor while it holds items.
        /// </summary>
        public Holder mouseHolder;
        public Holder armorHolder;
        public Holder vanityHolder;
        public Holder trashHolder;
        public Player player;
        public int holderSize = 30;

        /// <summary>
        /// Wheel value from the previous update, compared each frame to find the scroll direction.
        /// </summary>
        private int mouseScroll = 0;
        /// <summary>
        /// Stay true after a press is handled, so a held button counts as one click until it is
        /// released.
        /// </summary>
        private bool mouseLeft = false, mouseRight = false;

        /// <summary>
        /// One list per visible crafting row: the output holder first, then the tool holder if the
        /// recipe has one, then one holder per ingredient.
        /// </summary>
        public List<List<Holder>> craftingHolders;
        public List<Recipe> availableRecipes;
        public Holder craftHolder;
        /// <summary>
        /// Index into availableRecipes of the recipe shown in row inventoryHeight/2 - 1, kept
        /// between 0 and availableRecipes.Count by the scroll handling.
        /// </summary>
        public int craftScrollIndex=0;

        public bool isShown = true;
        /// <summary>
        /// Hotbar slot, an index into the first inventoryHeight holders.
        /// </summary>
        public int selected = 0;

        public Inventory(Player player)
        {
            this.player = player;
            holders = new List<Holder>();
            for (int i = 0; i < inventoryWidth; i++)
            {
                for (int j = 0; j < inventoryHeight; j++)
                {
                    // For column i=0, row j=0 this gives x = screen width - 70 and y = 110; each
                    // further column moves 30 pixels left and each row 30 pixels down.
                    holders.Add(new Holder(new Rectangle((int)Camera.screenDimension.X-40-holderSize-i*holderSize, 80+holderSize + j * holderSize, holderSize, holderSize)));
                    // Only the rightmost column gets the K hotkey, matching the holders that
                    // drawHotbar draws.
                    if (i == 0) holders.Last().setHotkey(Keys.K);
                }
            }

            accessoryHolders = new Holder[inventoryWidth];
            for (int i = 0; i < inventoryWidth; i++)
            {
                // Accessory slot i sits above grid column i at y = 40, since 40+(i+1)*holderSize
                // equals the grid's 40+holderSize+i*holderSize.
                accessoryHolders[i]=new Holder(new Rectangle((int)Camera.screenDimension.X-40-(i+1)*holderSize, 40 , holderSize, holderSize));
            }
            mouseHolder = new Holder();
            // With the default sizes armor lands at x = screen width - 230, y = 510, and vanity
            // sits one row below at y = 540.
            armorHolder = new Holder(new Rectangle((int)Camera.screenDimension.X-40-inventoryWidth*holderSize+50, 80+(inventoryHeight + 1) * holderSize+40 , holderSize, holderSize));
            vanityHolder = new Holder(new Rectangle((int)Camera.screenDimension.X-40-inventoryWidth*holderSize+50,80+(inventoryHeight + 2) * holderSize + 40, holderSize, holderSize));
            // Craft filter and trash share one column just left of the grid's leftmost column, at
            // y = 410 and 440, beside the grid's last two rows.
            craftHolder = new Holder(new Rectangle((int)Camera.screenDimension.X-40-holderSize-inventoryWidth*holderSize, 80+(inventoryHeight-1) * holderSize , holderSize, holderSize));
            trashHolder = new Holder(new Rectangle((int)Camera.screenDimension.X-40-holderSize-inventoryWidth*holderSize, 80+inventoryHeight* holderSize , holderSize, holderSize));
            // Starting from the current wheel value keeps the first update from reading the
            // wheel's accumulated value as a scroll.
            mouseScroll = Mouse.GetState().ScrollWheelValue;

            availableRecipes = new List<Recipe>();

            // Exactly inventoryHeight rows are created because craftHoldersChanged and
            // getClickedHolder index them from 0 to inventoryHeight - 1.
            craftingHolders = new List<List<Holder>>();
            for (int i = 0; i < inventoryHeight; i++)
            {
                craftingHolders.Add(new List<Holder>());
            }
        }
        public void update(GameTime gameTime,KeyboardState keys)
        {
            if (isShown)
            {
                // Release is only watched while shown, so flags set while hidden stay true until
                // the first shown frame with the button up.
                if (Mouse.GetState().LeftButton == ButtonState.Released) mouseLeft = false;
                if (Mouse.GetState().RightButton == ButtonState.Released) mouseRight = false;

                // Right click takes the top item of the hovered stack, one item per click; locked
                // holders fall through to the crafting check.
                if (Mouse.GetState().RightButton == ButtonState.Pressed&&!mouseRight)
                {
                    mouseRight = true;

                    Holder clickedHolder = getClickedHolder();
                    if (clickedHolder!=null&&!clickedHolder.islocked&&clickedHolder.items.Count!=0)
                    {
                        // The last item leaves its holder only if mouseHolder accepted it.
                        if (mouseHolder.addItem(clickedHolder.items.Last()))
                        {
                            clickedHolder.items.RemoveAt(clickedHolder.items.Count - 1);
                        }
                    }
                    else
                    {
                        // Crafting display holders are locked, so a right click on one reaches
                        // this branch; only the output holder at index 0 of a row triggers craft
                        // with that row's output type.
                        if (clickedHolder != null)
                        {
                            for (int i = 0; i < inventoryHeight; i++)
                            {
                                if (craftingHolders[i].Count!=0)
                                {
                                    if (clickedHolder.Equals(craftingHolders[i][0]))
                                    {
                                        craft(craftingHolders[i][0].items[0].GetType());
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Left click picks up a whole stack into an empty mouseHolder, drops into a stack
                // of the same item type or into an empty holder, and otherwise swaps the two
                // stacks.
                if (Mouse.GetState().LeftButton == ButtonState.Pressed && !mouseLeft)
                {
                    mouseLeft = true;

                    Holder clickedHolder = getClickedHolder();
                    if (clickedHolder == null)
                    {
                        // Returning here also skips the scroll handling below, leaving mouseScroll
                        // unchanged until a later update reads it.
                        return;
                    }
                    if (mouseHolder.items.Count == 0)
                    {
                        movetoMouseHolder(clickedHolder);
                    }
                    else
                    {
                        if (clickedHolder.items.Count != 0)
                        {
                            // Types are compared exactly, so a subclass of the held item counts as
                            // different and leads to a swap.
                            if (mouseHolder.items[0].GetType() == clickedHolder.items[0].GetType())
                            {
                                moveFromMouseHolder(clickedHolder);
                            }
                            else
                                switchHolders(clickedHolder, mouseHolder);
                        }
                        else
                            moveFromMouseHolder(clickedHolder);

                    }
                }
            }
            else
            {
                // While hidden, presses are only recorded, so a button already down when the
                // inventory opens is not taken as a click.
                if (Mouse.GetState().RightButton == ButtonState.Pressed && !mouseRight)
                {
                    mouseRight = true;
                }
                if (Mouse.GetState().LeftButton == ButtonState.Pressed && !mouseLeft)
                {
                    mouseLeft = true;
                }
            }

            // A lower wheel value scrolls the recipe list forward when shown; when hidden it steps
            // the hotbar selection forward with wrap-around, so 11 goes to 0.
            if (mouseScroll > Mouse.GetState().ScrollWheelValue)
            {
                if(isShown)
                {
                    // Stopping at availableRecipes.Count lets the last recipe scroll up to the row
                    // just above the middle row.
                    if (craftScrollIndex != availableRecipes.Count) craftScrollIndex++;
                    craftHoldersChanged();
                }
                else
                    selected = (selected + 1) % inventoryHeight;
            }
            // In the hidden case, inventoryHeight is added before the modulo so the result stays
            // non-negative and slot 0 wraps to 11.
            if (mouseScroll < Mouse.GetState().ScrollWheelValue)
            {
                if(isShown)
                {
                    if (craftScrollIndex != 0) craftScrollIndex--;
                    craftHoldersChanged();
                }
                else
                    selected = (selected - 1 + inventoryHeight) % inventoryHeight;

            }
            // Stored after both checks so each update compares against the previous frame's value.
            mouseScroll = Mouse.GetState().ScrollWheelValue;
        }
        public void draw(SpriteBatch spriteBatch)
        {


            if (isShown)
            {
                drawAccessories(spriteBatch);
                drawInventory(spriteBatch);
                armorHolder.draw(spriteBatch, false);
                vanityHolder.draw(spriteBatch, false);
                trashHolder.draw(spriteBatch, true);
                craftHolder.draw(spriteBatch,true);
                drawCrafting(spriteBatch);

                // Drawn at the cursor's top-left instead of at its own bounds, which it does not
                // have.
                if(mouseHolder.items.Count!=0)
                    mouseHolder.draw(spriteBatch, new Rectangle(Mouse.GetState().X, Mouse.GetState().Y, holderSize, holderSize));

                spriteBatch.DrawString(Textures.font10Bold, "Trash:", new Vector2(trashHolder.bounds.Left - 50, trashHolder.bounds.Top), Color.White);
                spriteBatch.DrawString(Textures.font10Bold, "Recipes With:", new Vector2(trashHolder.bounds.Left - 106, craftHolder.bounds.Top), Color.White);
                spriteBatch.DrawString(Textures.font10Bold, "Accessories:", new Vector2(trashHolder.bounds.Left - 100 + holderSize, 40), Color.White);
                spriteBatch.DrawString(Textures.font10Bold, "Armor:", new Vector2(armorHolder.bounds.Left - 50, armorHolder.bounds.Top), Color.White);
                spriteBatch.DrawString(Textures.font10Bold, "Vanity:", new Vector2(vanityHolder.bounds.Left - 58, vanityHolder.bounds.Top), Color.White);

                // Hover tooltip: the getInfo lines of the first item are drawn 10 pixels apart,
                // starting 10 pixels below the cursor.
                Holder clickedHolder = getClickedHolder();
                if (clickedHolder != null&&clickedHolder.items.Count!=0)
                {
                    int x;
                    // Keeps the tooltip inside the right edge: with the cursor at screen width -
                    // 150 the text starts at screen width - 200; otherwise it starts 20 pixels
                    // right of the cursor.
                    if (Mouse.GetState().X > Camera.screenDimension.X - 200)
                        x = (int)Camera.screenDimension.X - 200;
                    else
                        x = Mouse.GetState().X + 20;

                    string[] info = clickedHolder.items[0].getInfo();
                    for (int i = 0; i < info.Length; i++)
                    {
                        spriteBatch.DrawString(Textures.font10Bold, info[i], new Vector2(x, Mouse.GetState().Y + i * 10 + 10), Color.White);
                    }
                }
                drawStats(spriteBatch);
            }
            // The hotbar is drawn whether or not the inventory is shown.
            drawHotbar(spriteBatch);
        }
        public bool addItem(Iitem item)
        {
            // Holders are tried in list order, so new items go to the hotbar column first and then
            // to the columns on its left; false means no holder accepted the item.
            for (int i = 0; i < holders.Count; i++)
            {
                if (holders[i].addItem(item))return true;
            }
            return false;
        }
        #region Inv_Control
        /// <summary>
        /// Holders are tested in a fixed order and the first whose bounds contain the cursor wins;
        /// when hidden only the hotbar holders are hit-tested.
        /// </summary>
        private Holder getClickedHolder()
        {
            Point mousePosition = new Point(Mouse.GetState().X, Mouse.GetState().Y);
            if (isShown)
            {
                for (int i = 0; i < holders.Count; i++)
                    if (holders[i].bounds.Contains(mousePosition))
                    {
                        return holders[i];
                    }
                for (int i = 0; i < accessoryHolders.Length; i++)
                    if (accessoryHolders[i].bounds.Contains(mousePosition)) return accessoryHolders[i];
                if (trashHolder.bounds.Contains(mousePosition)) return trashHolder;
                if (armorHolder.bounds.Contains(mousePosition)) return armorHolder;
                if (vanityHolder.bounds.Contains(mousePosition)) return vanityHolder;
                if (craftHolder.bounds.Contains(mousePosition)) return craftHolder;

                for (int i = 0; i < inventoryHeight; i++)
                {
                    for (int j = 0; j < craftingHolders[i].Count; j++)
                    {
                        if (craftingHolders[i][j].bounds.Contains(mousePosition))
                            return craftingHolders[i][j];
                    }
                }
            }
            else
            {
                for (int i = 0; i < inventoryHeight; i++)
                    if (holders[i].bounds.Contains(mousePosition))
                    {
                        return holders[i];
                    }
            }
            return null;
        }
        /// <summary>
        /// Swaps the whole contents through a temporary copy; nothing moves if either side is
        /// locked, and canAdd is not checked here.
        /// </summary>
        private void switchHolders(Holder a, Holder b)
        {
            if (a.islocked) return;
            if (b.islocked) return;

            List<Iitem> temp = new List<Iitem>();
            for (int i = 0; i < a.items.Count; i++)
            {
                temp.Add(a.items[i]);
            }
            a.items.Clear();
            for (int i = 0; i < b.items.Count; i++)
            {
                a.items.Add(b.items[i]);
            }
            b.items.Clear();
            for (int i = 0; i < temp.Count; i++)
            {
                b.items.Add(temp[i]);
            }
        }
        private void movetoMouseHolder(Holder a)
        {
            if (a.islocked) return;

            // Walking from the end lets RemoveAt drop taken items without shifting those still to
            // be visited; items that mouseHolder refuses stay in a.
            for (int i = a.items.Count - 1; i > -1; i--)
            {
                if (mouseHolder.addItem(a.items[i]))
                {
                    a.items.RemoveAt(i);
                }
            }
        }
        private void moveFromMouseHolder(Holder a)
        {
            // canAdd false, as set on crafting display holders, blocks any drop into a; items that
            // a refuses stay on the cursor.
            if (!a.canAdd) return;

            for(int i=mouseHolder.items.Count-1;i>-1;i--)
            {
                if(a.addItem(mouseHolder.items[i]))
                {
                    mouseHolder.items.RemoveAt(i);
                }
            }
        }
        private void drawHotbar(SpriteBatch spriteBatch)
        {

            // Only the first inventoryHeight holders form the hotbar; the selected one gets false
            // and the others true for the flag of Holder.draw.
            for (int i = 0; i < inventoryHeight; i++)
            {
                if (i == selected)
                    holders[i].draw(spriteBatch, false);
                else
                    holders[i].draw(spriteBatch, true);
            }
        }
        private void drawAccessories(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < inventoryWidth; i++)
            {
                accessoryHolders[i].draw(spriteBatch, false);
            }
        }
        private void drawInventory(SpriteBatch spriteBatch)
        {
            // Starts after the hotbar column, which drawHotbar draws separately.
            for (int i = inventoryHeight; i < holders.Count; i++)
            {
                holders[i].draw(spriteBatch, false);
            }
        }
        private void drawStats(SpriteBatch spriteBatch)
        {

            int height = 40 + (inventoryHeight + 1) * holderSize + 40+40;
            int Width = (int)Camera.screenDimension.X - 40 - (inventoryWidth-4) * holderSize;

           // Each addStat icon is drawn from the top-left 10 by 10 pixels of the texture, 15
           // pixels left of its stat line.
           spriteBatch.Draw(Textures.addStat, new Vector2(Width-15, height), new Rectangle(0, 0, 10, 10), Color.White);
           spriteBatch.Draw(Textures.addStat, new Vector2(Width-15, height+16), new Rectangle(0, 0, 10, 10), Color.White);
           spriteBatch.Draw(Textures.addStat, new Vector2(Width-15, height+16+16), new Rectangle(0, 0, 10, 10), Color.White);

           spriteBatch.DrawString(Textures.font10Bold, "Strenght:" + player.strenght, new Vector2(Width,height), Color.White);
           spriteBatch.DrawString(Textures.font10Bold, "Intelligence:" + player.intelligence, new Vector2(Width, height + 16), Color.White);
            spriteBatch.DrawString(Textures.font10Bold, "Agility:" + player.agility, new Vector2(Width, height + 16 + 16), Color.White);
        }
        #endregion
        #region item_control
        /// <summary>
        /// Scans only the grid holders, not the accessory, armor, vanity, trash or craft slots, and
        /// matches the exact runtime type of each stack's first item.
        /// </summary>
        public bool doesInventoryHave(Type Item)
        {
            for (int i = 0; i < holders.Count; i++)
            {
                if (holders[i].items.Count != 0)
                {
                    if (holders[i].items[0].GetType() == Item)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Subtracts each matching stack's size and succeeds as soon as the remainder is 0 or less;
        /// needing 5 with stacks of 3 and 4 leaves 2, then -1, so the result is true.
        /// </summary>
        public bool doesInventoryHave(Type Item,int count)
        {
            for (int i = 0; i < holders.Count; i++)
            {
                if (holders[i].items.Count != 0)
                {
                    if (holders[i].items[0].GetType() == Item)
                        count -= holders[i].items.Count;
                }
                if (count <= 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Checks availability first, so it either removes the full count or removes nothing.
        /// </summary>
        public bool getItems(Type Item, int count)
        {
            if (!doesInventoryHave(Item, count)) return false;

            for (int i = 0; i < holders.Count; i++)
            {
                if (holders[i].items.Count != 0)
                {
                    if (holders[i].items[0].GetType() == Item)
                    {
                        // Removing from index 0 and stepping i back revisits the same holder until
                        // it empties or count reaches 0; with stacks of 3 and 4 and count 5, the
                        // first empties and the second keeps 2.
                        holders[i].items.RemoveAt(0);
                        count--;
                        i--;
                    }
                }

                if (count == 0)
                    return true;
            }
            return true;
        }
        #endregion
        #region crafting
        private void drawCrafting(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < craftingHolders.Count; i++)
            {
                for (int j = 0; j < craftingHolders[i].Count; j++)
                {
                    // The expression is true only for j == 0, so each row's output holder gets a
                    // different flag from its tool and ingredient holders.
                    craftingHolders[i][j].drawRecipe(spriteBatch,Convert.ToBoolean(j)?false:true);
                }
            }
        }
        /// <summary>
        /// A recipe qualifies when it matches the craft filter item if there is one, the tool is
        /// present in any amount, and every ingredient count is held; craft checks the tool but
        /// never removes it.
        /// </summary>
        public bool doesInventoryCraft(Recipe recipe)
        {
            if (craftHolder.items.Count != 0)
            {
                if(!recipe.isContains(craftHolder.items[0].GetType()))
                    return false;
            }
            if (recipe.tool != null)
            {
                if (!doesInventoryHave(recipe.tool))
                    return false;
            }
            for (int i = 0; i < recipe.ingredients.Count; i++)
            {
                if (!doesInventoryHave(recipe.ingredients[i].item, recipe.ingredients[i].count))
                    return false;
            }
            return true;
        }
        public void craft(Type item)
        {
            // Recipes.getRecipe maps the clicked output type to its recipe, and
            // Activator.CreateInstance needs the item type to have a parameterless constructor.
            Recipe recipe = Recipes.getRecipe(item);
            if (doesInventoryCraft(recipe))
            {
                // The first output copy is added before ingredients are taken, so if it finds no
                // room nothing is consumed; the remaining output.count - 1 copies are added only
                // after it succeeds.
                if (addItem(Activator.CreateInstance(item) as Iitem))
                {
                    for (int j = 1; j < recipe.output.count; j++)
                    {
                        addItem(Activator.CreateInstance(item) as Iitem);
                    }
                    for (int i = 0; i < recipe.ingredients.Count; i++)
                    {
                        getItems(recipe.ingredients[i].item,recipe.ingredients[i].count);
                    }
                    // Rebuilding the list afterwards drops recipes that the used ingredients no
                    // longer cover.
                    findAvailableRecipes();
                }
            }
        }
        public void findAvailableRecipes()
        {
            // Rebuilt from scratch in Recipes.recipes order; craftScrollIndex is kept, so the
            // displayed window stays at the same index.
            availableRecipes.Clear();

            for (int i = 0; i < Recipes.recipes.Count; i++)
            {
                if (craftHolder.items.Count != 0)
                {
                    if (!Recipes.recipes[i].isContains(craftHolder.items[0].GetType()))
                        continue;
                }
                if (doesInventoryCraft(Recipes.recipes[i]))
                {
                    availableRecipes.Add(Recipes.recipes[i]);
                }
            }
            craftHoldersChanged();
        }
        public void craftHoldersChanged()
        {
            // Row i shows recipe craftScrollIndex - inventoryHeight/2 + 1 + i; with index 0, rows
            // 0 to 4 stay empty and recipe 0 sits in row 5.
            int index = craftScrollIndex - inventoryHeight / 2;

            for (int i = 0; i < inventoryHeight; i++)
            {
                index++;

                craftingHolders[i].Clear();
                if (index >= 0 && index < availableRecipes.Count)
                {
                    // Rows start at x = 40, y = 40 + i * holderSize; every display holder is
                    // locked and refuses drops, so clicks on it can only trigger crafting.
                    craftingHolders[i].Add(new Holder(new Rectangle(40, 40 + i * holderSize, holderSize, holderSize), availableRecipes[index].output.count, availableRecipes[index].output.item));
                    craftingHolders[i].Last().canAdd = false;
                    craftingHolders[i].Last().islocked = true;

                    if (availableRecipes[index].tool != null)
                    {
                        craftingHolders[i].Add(new Holder(new Rectangle(40+holderSize, 40 + i * holderSize, holderSize, holderSize), 0, availableRecipes[index].tool));
                        craftingHolders[i].Last().canAdd = false;
                        craftingHolders[i].Last().islocked = true;
                    }

                    for (int j = 0; j < availableRecipes[index].ingredients.Count; j++)
                    {
                        // Ingredients begin at column 2 whether or not there is a tool, so column
                        // 1 stays blank for recipes without one.
                        craftingHolders[i].Add(new Holder(new Rectangle(40 + holderSize*(2+j), 40 + i * holderSize, holderSize, holderSize), availableRecipes[index].ingredients[j].count, availableRecipes[index].ingredients[j].item));
                        craftingHolders[i].Last().canAdd = false;
                        craftingHolders[i].Last().islocked = true;
                    }
                }
            }
        }
        #endregion
    }
}
