/*
 * Plays a queue of talks as a game component. Update advances a per-talk timer and handles
 * NextDialogue. Draw shows the first talk's text up to the number of characters the timer allows,
 * word-wrapped in a half-transparent box. Callers fill Talks and set NextDialogue, and finished
 * talks are removed from the front. LoadContent creates the sprite batch, font and box texture
 * that Draw needs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;

namespace TileGame
{
    /// <summary>
    /// The talks of a level, one at a time: the speaker's name and the text appear letter by
    /// letter in the dialogue box, beside the speaker's picture that the game draws there.
    /// NextDialogue shows the rest of the text at once, or goes on to the next talk when all of
    /// it shows. When no talk is left, Talks is null and Finished is set.
    /// </summary>
    public class Dialogue : DrawableGameComponent
    {
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;
        private ContentManager content;
        private Texture2D background;
        public List<Talk> Talks;
        public bool NextDialogue = false;
        public bool Finished = false;
        /// <summary>
        /// Seconds the current talk has been revealing; at 30 characters per second, 0.5 seconds
        /// shows 15 characters.
        /// </summary>
        private float totalSeconds = 0;
        private float charactersPerSecond = 30;
        private Color continueColor = Color.White;
        private int colorCount = 0;

        public Dialogue(Game game, ContentManager content)
            : base(game)
        {
            this.content = content;
            Talks = new List<Talk>();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            this.spriteFont = content.Load<SpriteFont>("Fonts/Perticles");
            // A 1x1 white texture that Draw stretches and tints to paint the box.
            background = new Texture2D(GraphicsDevice, 1, 1, false, SurfaceFormat.Color);
            background.SetData(new Color[] { Color.White });
        }

        public override void Update(GameTime gameTime)
        {
            if (Talks == null)
                return;

            // Once Enabled and Visible are false, the game stops calling Update and Draw on this
            // component.
            if (Talks.Count == 0)
            {
                Talks = null;
                Finished = true;
                this.Visible = false;
                this.Enabled = false;
            }
            else if (NextDialogue)
            {
                NextDialogue = false;
                // The text is still revealing, so the timer jumps past its end. For 60 characters,
                // totalSeconds becomes 61 / 30, and CharactersToShow gives at least 60 despite
                // float rounding.
                if (CharactersToShow() < Talks[0].Text.Length)
                    totalSeconds = (Talks[0].Text.Length + 1) / charactersPerSecond;
                else
                {
                    Talks.RemoveAt(0);
                    totalSeconds = 0;
                }
            }
            else
                totalSeconds += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        private int CharactersToShow()
        {
            return (int)(totalSeconds * charactersPerSecond);
        }

        public override void Draw(GameTime gameTime)
        {
            if (Talks == null || Talks.Count == 0)
                return;

            // the dialogue box the game draws, with the speaker's picture at its left
            Vector2 box = new Vector2(GraphicsDevice.Viewport.Width / 2 - GraphicsDevice.Viewport.Width / 3 + 30,
                GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 4 + 29);
            // With a 1280x720 viewport the box starts at (244, 209) and the name at (356, 217),
            // and text wraps at 709 pixels (853 - 144); the 96 + 16 offset leaves room for the
            // picture.
            Vector2 position = box + new Vector2(96 + 16, 8);
            int width = GraphicsDevice.Viewport.Width * 2 / 3 - 96 - 48;

            Talk talk = Talks[0];
            string text = talk.Text;
            // While the text reveals, only its first CharactersToShow characters are wrapped and
            // drawn, so lines can reflow as words grow.
            if (CharactersToShow() < text.Length)
                text = text.Substring(0, CharactersToShow());

            spriteBatch.Begin();
            // The box starts 8 pixels left of the text and spans the name line plus 112 pixels, in
            // black at half opacity.
            spriteBatch.Draw(background, new Rectangle((int)position.X - 8, (int)box.Y, width + 16, 96 + 16 + spriteFont.LineSpacing), Color.Black * 0.5f);
            spriteBatch.DrawString(this.spriteFont, talk.Name, position, Color.Gold);
            position.Y += spriteFont.LineSpacing;
            spriteBatch.DrawString(this.spriteFont, WrapText(text, width), position, Color.White);

            // Once the text is complete, the prompt blinks. colorCount rises on each Draw, and
            // after it passes 20 the color flips and the count restarts, so each color lasts 22
            // frames. The count carries over between talks.
            if (CharactersToShow() >= talk.Text.Length)
            {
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

                spriteBatch.DrawString(this.spriteFont, "Press A To Continue", new Vector2(position.X, box.Y + 96 + 16), continueColor);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Greedy wrap on single spaces. A word starts a new line only when the line already holds
        /// something and the word would pass width, so a word wider than width gets a line of its
        /// own, unbroken. Each word keeps a trailing space, and lineWidth counts word plus space.
        /// </summary>
        private string WrapText(string text, int width)
        {
            string wrapped = "";
            float lineWidth = 0;
            float spaceWidth = spriteFont.MeasureString(" ").X;

            foreach (string word in text.Split(' '))
            {
                float wordWidth = spriteFont.MeasureString(word).X;
                if (lineWidth > 0 && lineWidth + wordWidth > width)
                {
                    wrapped += "\n";
                    lineWidth = 0;
                }
                wrapped += word + " ";
                lineWidth += wordWidth + spaceWidth;
            }
            return wrapped;
        }
    }
}
