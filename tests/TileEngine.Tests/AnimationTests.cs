/*
 * Checks how AnimatedSprite plays its frame sequences. A sequence steps one frame for every
 * 1/FramesPerSecond seconds of update time and wraps after its last frame. CurrentRect follows the
 * frame along the sheet, and switching sequences restarts the one chosen. The drawing test renders
 * into a 32x32 render target and reads the pixels back to see which frame was drawn and where.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TileEngine;
using Xunit;

namespace TileEngine.Tests
{
    public class AnimationTests
    {
        [Fact]
        public void FrameSequenceAdvancesAtItsRateAndWraps()
        {
            // A null texture is enough here, since this test reads only frame numbers and
            // rectangles.
            AnimatedSprite sprite = new AnimatedSprite(null, 32, 32, 4);
            // At 10 frames per second, each World.Frame(0.1) update is exactly one frame's time,
            // so the frame number goes up by one per Update.
            sprite.FrameSequences["default"].FramesPerSecond = 10;

            int[] seen = new int[5];
            for (int i = 0; i < 5; i++)
            {
                seen[i] = sprite.CurrentFrameSequence.CurrentFrame;
                // Default frames lie along the top row of the sheet, so frame n starts at x = 32 *
                // n; frame 3, for example, is (96, 0, 32, 32).
                Assert.Equal(new Rectangle(32 * seen[i], 0, 32, 32), sprite.CurrentFrameSequence.CurrentRect);
                sprite.Update(World.Frame(0.1));
            }

            // Five reads cover four frames: 0 to 3, then back to 0 after the fourth update.
            Assert.Equal(new[] { 0, 1, 2, 3, 0 }, seen);
        }

        [Fact]
        public void SpriteHoldsItsFrameWhenNotAnimatingAndRestartsAnotherSequence()
        {
            AnimatedSprite sprite = new AnimatedSprite(null, 64, 64, 4);
            // The rectangle expected at the end shows that this sequence's first frame sits at (0,
            // 192).
            sprite.AddFrameSequence("WALKLEFT", new FrameAnimationSequence(4, 64, 64, 0, 192));
            sprite.FrameSequences["default"].FramesPerSecond = 10;
            sprite.FrameSequences["WALKLEFT"].FramesPerSecond = 10;
            sprite.Update(World.Frame(0.25));
            // At 10 fps, 0.25 s is 2.5 frames' time, and the expected frame is 2, so the leftover
            // half frame does not advance it.
            Assert.Equal(2, sprite.CurrentFrameSequence.CurrentFrame);

            sprite.IsAnimating = false;
            sprite.Update(World.Frame(0.5));
            Assert.Equal(2, sprite.CurrentFrameSequence.CurrentFrame);

            // a sprite without a "dead" sequence keeps the one it plays (TargetHit asks every sprite for "dead")
            sprite.CurrentFrameSequenceName = "dead";
            Assert.Equal("default", sprite.CurrentFrameSequenceName);

            sprite.CurrentFrameSequenceName = "WALKLEFT";
            sprite.FrameSequences["WALKLEFT"].CurrentFrame = 3;
            // Switching away and back restarts WALKLEFT, so it shows its first rectangle even
            // though it was left on frame 3.
            sprite.CurrentFrameSequenceName = "default";
            sprite.CurrentFrameSequenceName = "WALKLEFT";
            Assert.Equal(new Rectangle(0, 192, 64, 64), sprite.CurrentFrameSequence.CurrentRect);
        }
    

        // a sheet of two 16 pixel frames, red then green: the sprite draws the frame it is on where it stands
        [Fact]
        public void SpriteDrawsItsCurrentFrameWhereItStands()
        {
            GraphicsDevice device = World.Device;
            Texture2D sheet = new Texture2D(device, 32, 16);
            Color[] pixels = new Color[32 * 16];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = i % 32 < 16 ? Color.Red : Color.Lime;
            sheet.SetData(pixels);
            AnimatedSprite sprite = new AnimatedSprite(sheet, 16, 16, 2);
            sprite.FrameSequences["default"].FramesPerSecond = 10;
            sprite.Position = new Vector2(8, 4);
            // One 0.1 s update at 10 fps moves to frame 1, the lime half of the sheet.
            sprite.Update(World.Frame(0.1));

            RenderTarget2D target = new RenderTarget2D(device, 32, 32);
            device.SetRenderTarget(target);
            device.Clear(Color.Black);
            SpriteBatch batch = new SpriteBatch(device);
            batch.Begin();
            sprite.Draw(batch);
            batch.End();
            device.SetRenderTarget(null);

            Color[] drawn = new Color[32 * 32];
            target.GetData(drawn);
            // Pixel (16, 12) is the middle of the 16x16 quad drawn at (8, 4), since the index is y
            // * 32 + x.
            Assert.Equal(Color.Lime, drawn[(4 + 8) * 32 + 8 + 8]);
            Assert.Equal(Color.Black, drawn[2 * 32 + 2]);
            // Pixel (28, 12) lies right of the quad's edge at x = 24, so only one 16-pixel frame
            // was drawn, not the whole 32-pixel sheet.
            Assert.Equal(Color.Black, drawn[(4 + 8) * 32 + 28]);
        }
    }
}
