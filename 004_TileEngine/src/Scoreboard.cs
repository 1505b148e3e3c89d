/*
 * Shows a centred score panel as a game component. AddScore queues label/value rows. Draw types
 * out the labels, then the values, inside a translucent box. Update lets Enter first skip the
 * reveal and then dismiss the panel. Update and Draw share totalSeconds as the reveal clock.
 * Finished marks a skipped reveal. AddScore and Clear use the Talks list, so they rely on Update
 * not yet having set it to null.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TileEngine
{
    public class Scoreboard : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;
        private ContentManager content;
        private Texture2D background;
        public List<Talk> Talks;
        public bool NextDialogue = false;
        /// <summary>
        /// Seconds since the reveal began. Setting it to 1000 marks the reveal as skipped, which
        /// also brings up the continue prompt in Draw.
        /// </summary>
        private float totalSeconds = 0;
        /// <summary>
        /// Only Width and Height are used; Draw centres the box in the viewport.
        /// </summary>
        public Rectangle Area = new Rectangle(0,0,450,200);
        private Color continueColor = Color.White;
        /// <summary>
        /// Counts Draw calls since the prompt last changed colour.
        /// </summary>
        private int colorCount = 0;
        /// <summary>
        /// Set when Enter skips the reveal, so that the next Enter or NextDialogue dismisses the
        /// panel.
        /// </summary>
        public bool Finished = false;
        public Scoreboard(Game game, ContentManager content)
            : base(game)
        {
            this.content = content;
            Talks = new List<Talk>();
        }


        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            this.spriteFont = content.Load<SpriteFont>("Fonts/Perticles");
            background = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            background.SetData(new Color[] { Color.White });

        }

        public override void Update(GameTime gameTime)
        {
           
            if (Talks != null)
            {
                // An emptied list becomes null, so Draw then shows only the bare background box.
                if (Talks.Count == 0)
                    Talks = null;
                else
                    if ((InputHelper.IsNewKeyPress(Keys.Enter) || NextDialogue) && (totalSeconds > 100 || Finished == true))
                    {
                        // Although one row is removed, the list is then set to null, so every row
                        // is dropped. Disabling stops Update and hiding stops Draw.
                        Talks.RemoveAt(0);
                        totalSeconds = 0;
                        Finished = false;
                        this.Talks = null;
                        this.Visible = false;
                        this.Enabled = false;
                    }
                    else if (InputHelper.IsNewKeyPress(Keys.Enter) || Finished == true)
                    {
                        
                        // Pushes the clock far ahead so the rest of the text shows at once and the
                        // prompt appears.
                        totalSeconds = 1000;
                        Finished = true;
                    }
                    else
                        totalSeconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
           
        }

        public override void Draw(GameTime gameTime)
        {
            // Centres the box; for example, an 800x480 viewport gives a box at (175,140) of size
            // 450x200.
            Rectangle viewport
            = new Rectangle(
            GraphicsDevice.Viewport.Width / 2 - Area.Width / 2,
            GraphicsDevice.Viewport.Height / 2 - Area.Height / 2,
            Area.Width,
            Area.Height);

            spriteBatch.Begin();
            // Stretches the 1x1 white texture into a half-transparent DarkCyan panel.
            spriteBatch.Draw(background, viewport, new Color(Color.DarkCyan.R / 255f, Color.DarkCyan.G / 255f, Color.DarkCyan.B / 255f, .5f));
            spriteBatch.End();

    
            // The background is drawn even when there are no rows.
            if (this.Talks == null)
                return;

            spriteBatch.Begin();

            string dialogToWrite = "";
            foreach(Talk t in Talks)
            {
                dialogToWrite+=t.Name + "\n";
            }

            // Labels are revealed at ten characters per second.
            double timeSinceStart = totalSeconds * 10;
            int CharactersToShow = 0;


            string output = "";

            foreach (char c in dialogToWrite)
            {
                output += c;
                // Each character is appended before the check. At totalSeconds 0.25
                // (timeSinceStart 2.5) four characters show, and at least one always shows.
                if (CharactersToShow > timeSinceStart)
                {
                    break;
                }
                CharactersToShow++;
            }

            spriteBatch.DrawString(this.spriteFont, output, new Vector2(viewport.X, viewport.Y), Color.White);


          
            // Values start only once every label is fully shown. Their clock also runs from zero,
            // so they can appear already partly revealed.
            if (output == dialogToWrite)
            {
                dialogToWrite = "";
                foreach (Talk t in Talks)
                {
                    dialogToWrite += t.Text + "\n";
                }

                // Values are revealed at one character per second.
                timeSinceStart = totalSeconds * 1;
                CharactersToShow = 0;


                output = "";

                foreach (char c in dialogToWrite)
                {
                    output += c;
                    if (CharactersToShow > timeSinceStart)
                    {
                        break;
                    }
                    CharactersToShow++;
                }

                // Values form a second column 375 pixels right of the labels.
                spriteBatch.DrawString(this.spriteFont, output, new Vector2(viewport.X + 375, viewport.Y), Color.White);
            }

            if (totalSeconds >= 1000)
            {
                output = "Press A To Continue";
                // The prompt switches between White and Plum after about 21 Draw calls, so the
                // blink rate follows the frame rate.
                if (continueColor == Color.White && colorCount > 20)
                {
                    continueColor = Color.Plum;
                    colorCount = 0;
                }
                else if (continueColor == Color.Plum && colorCount > 20)
                {
                    continueColor = Color.White;
                    colorCount = 0;
                }
                else
                    colorCount += 1;

                spriteBatch.DrawString(this.spriteFont, output, new Vector2(viewport.X, viewport.Y + 150), continueColor);
            }
            int textInc = (int)this.spriteFont.MeasureString(" ").Y;
            int textHeight = (int)this.spriteFont.MeasureString(dialogToWrite).Y+ textInc;

             spriteBatch.End();
        }
        /// <summary>
        /// Appends four rows, the third being a blank spacer.
        /// </summary>
        public void AddScore(int quickPlayLevel, int levelSizeMultiplier, int totalScore)
        {
            Talks.Add(new Talk("Level Reached", quickPlayLevel.ToString()));
            Talks.Add(new Talk("Level Size Multiplier", levelSizeMultiplier.ToString()));
            Talks.Add(new Talk("", ""));
            Talks.Add(new Talk("Total Score",totalScore.ToString()));
        }
        /// <summary>
        /// Resets the clock and the skip flag so the next rows reveal from the start.
        /// </summary>
        public void Clear()
        {
            Talks.Clear();
            totalSeconds = 0;
            Finished = false;
        }
    }
}
