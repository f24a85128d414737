/*
 * Simulates one ball in a Pong-style game. Each Update moves it, awards goals near the left and
 * right edges, and reflects it off the top and bottom. A paddle hit swaps the ball's and paddle's
 * velocities, patches any zeroed component from the ball's old velocity, then clamps the ball's
 * speed per axis into 50 to 100 units per second. Goals and volleys are written into the shared
 * HUD, and paddle colours are set here too. The game must construct the ball, then call Initialize
 * and LoadContent before Update or Draw, since those use the texture, sounds and colour they set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Lab3
{
    class Ball
    {
        protected Texture2D ballTexture;
        /// <summary>
        /// Width and height in pixels of the collision box; the left goal line is also offset by
        /// its X.
        /// </summary>
        protected Vector2 ballDimensions = new Vector2(7, 7);
        protected Vector2 ballPosition = Vector2.Zero;
        protected Vector2 ballVelocity = Vector2.Zero;
        SoundEffect wallBounce;
        SoundEffect leftPaddleBounce;
        SoundEffect rightPaddleBounce;
        SoundEffect leftGoal;
        SoundEffect rightGoal;
        /// <summary>
        /// Set by the first paddle hit and shared by both paddles, so neither can register another
        /// hit until the half-second cooldown at the end of Update clears it.
        /// </summary>
        bool hasBounced;
        Color ballColour;

        /// <summary>
        /// Per-axis speed limits: the negative pair bounds a leftward or upward component to
        /// between -100 and -50, the positive pair a rightward or downward one to between 50 and
        /// 100.
        /// </summary>
        Vector2 MIN_BALL_VELOCITY_NEGATIVE = new Vector2(-50f, -50f);
        Vector2 MAX_BALL_VELOCITY_NEGATIVE = new Vector2(-100f, -100f);
        Vector2 MAX_BALL_VELOCITY_POSITIVE = new Vector2(100f, 100f);
        Vector2 MIN_BALL_VELOCITY_POSITIVE = new Vector2(50f, 50f);

        /// <summary>
        /// Seconds since the last paddle hit; only advances while hasBounced is set.
        /// </summary>
        float timeSinceBounce = 0;

        protected Rectangle boundingBox;//applicable rectangle on screen. Generally, the width and height
                                        //of the game window
        internal Rectangle BoundingBox
        {
            get
            {
                // Built fresh on each read from the current position, truncated to whole pixels,
                // so it always matches the latest move.
                return new Rectangle((int)ballPosition.X, (int)ballPosition.Y,
                    (int)ballDimensions.X, (int)ballDimensions.Y);
            }
        }
        /// <summary>
        /// Set when the ball crosses either goal line; only Initialize clears it.
        /// </summary>
        public bool hasScored = false;

        /// <summary>
        /// Creates a ball that moves within the given area
        /// </summary>
        /// <param name="boundingBox">
        /// The region in which bounce rules apply for the ball
        /// </param>
        public Ball(Rectangle boundingBox) 
        {
            this.boundingBox = boundingBox;
        }

        /// <summary>
        /// Resets the ball for a new serve, clearing the scored flag and restoring the start colour
        /// that paddle hits overwrite.
        /// </summary>
        internal void Initialize(Vector2 position, Vector2 velocity)
        {
            ballPosition = position;
            ballVelocity = velocity;
            hasScored = false;
            ballColour = new Color(255, 0, 255);
        }

        /// <summary>
        /// Must run before Update and Draw, which play these sounds and draw this texture.
        /// </summary>
        internal void LoadContent(ContentManager Content)
        {
            ballTexture = Content.Load<Texture2D>("Ball");
            wallBounce = Content.Load<SoundEffect>("BSFW");
            leftPaddleBounce = Content.Load<SoundEffect>("BSF2");
            rightPaddleBounce = Content.Load<SoundEffect>("BSF");
            leftGoal = Content.Load<SoundEffect>("score2");
            rightGoal = Content.Load<SoundEffect>("score");
        }

        internal void Update(GameTime gameTime, Paddle rightPaddle, Paddle leftPaddle, HUD HUD)
        {
            // Frame-rate independent: at 100 units per second and a 1/60 s frame the ball moves
            // about 1.67 pixels.
            ballPosition += ballVelocity * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // With the 7-pixel ball this triggers once X reaches Left + 13, i.e. the ball's right
            // edge is within 20 pixels of the area's left side.
            if (ballPosition.X <= boundingBox.Left + 20 - ballDimensions.X)
            {
                HUD.RightScore += 1;
                hasScored = true;
                leftGoal.Play(0.5f, 0, 0);
            }

            // The right goal uses the ball's left edge, 20 pixels inside the right side.
            if (ballPosition.X >= boundingBox.Right - 20)
            {
                HUD.LeftScore += 1;
                hasScored = true;
                rightGoal.Play(0.5f, 0f, 0f);
            }

            // Triggers at the top edge or when the ball's bottom reaches the bottom edge; only the
            // vertical component flips.
            if (ballPosition.Y >= boundingBox.Bottom - ballDimensions.Y ||
                     ballPosition.Y <= boundingBox.Top)
            {
                ballVelocity.Y *= -1;
                wallBounce.Play(0.5f, 0f, 0f);
            }

            // The right paddle is checked first; because its hit sets hasBounced, the left paddle
            // cannot also register in the same frame.
            if (BoundingBox.Intersects(rightPaddle.BoundingBox) && !hasBounced)
            {
                hasBounced = true;
                HUD.CurrentVolley += 1;
                rightPaddleBounce.Play(0.5f, 0, 0);
                if (HUD.CurrentVolley > HUD.LongestVolley)
                {
                    HUD.LongestVolley = HUD.CurrentVolley;
                }
                rightPaddle.PaddleColour = new Color(0, 0, 255);
                ballColour = new Color(0, 0, 255);
                // The overlap shape tells which face was hit: narrower than tall means a side hit,
                // wider than tall a top or bottom hit.
                Rectangle paddleIntersect = Rectangle.Intersect(BoundingBox, rightPaddle.BoundingBox);
                Vector2 tempBallVelocity = ballVelocity;
                Vector2 tempPaddleVelocity = rightPaddle.PaddleVelocity;
                Vector2 totalVelocity = tempBallVelocity + tempPaddleVelocity;
                // This reduces algebraically to the paddle's velocity, and the paddle later
                // receives the ball's old velocity, so the two exchange velocities.
                ballVelocity = (totalVelocity -
                                 (tempBallVelocity - tempPaddleVelocity)) / 2;
                // A paddle with no horizontal speed would leave the ball stopped in X, so the old
                // X is reversed on a side hit or kept otherwise. Example: ball (80, 30) meets a
                // paddle moving (0, 60) with a 3 by 7 overlap; the swap gives (0, 60), X becomes
                // -80, and the ball leaves at (-80, 60).
                if (ballVelocity.X == 0 && paddleIntersect.Width < paddleIntersect.Height)
                {
                    ballVelocity.X = tempBallVelocity.X * -1;
                }
                else if (ballVelocity.X == 0)
                {
                    ballVelocity.X = tempBallVelocity.X;
                }

                // Same patch for Y: reversed on a top or bottom hit, kept from the old velocity on
                // a side hit.
                if (ballVelocity.Y == 0 && paddleIntersect.Width > paddleIntersect.Height)
                {
                    ballVelocity.Y = tempBallVelocity.Y * -1;
                }
                else if (ballVelocity.Y == 0)
                {
                    ballVelocity.Y = tempBallVelocity.Y;
                }
                // A square overlap is treated as a corner hit and sends the ball straight back
                // along its incoming path, overriding the patches above.
                if (paddleIntersect.Width == paddleIntersect.Height)
                {
                    ballVelocity = tempBallVelocity * -1;
                }
                // Equals the ball's velocity before the hit, completing the exchange.
                rightPaddle.PaddleVelocity = (totalVelocity +
                                             (tempBallVelocity - tempPaddleVelocity)) / 2;
                
            }
            // Mirrors the right-paddle branch with a red tint instead of blue; its sound plays
            // with default settings rather than at half volume.
            if (BoundingBox.Intersects(leftPaddle.BoundingBox) && !hasBounced)
            {
                hasBounced = true;
                HUD.CurrentVolley += 1;
                leftPaddleBounce.Play();
                if (HUD.CurrentVolley > HUD.LongestVolley)
                {
                    HUD.LongestVolley = HUD.CurrentVolley;
                }
                leftPaddle.PaddleColour = new Color(255, 0, 0);
                ballColour = new Color(255, 0, 0);
                Rectangle paddleIntersect = Rectangle.Intersect(BoundingBox, leftPaddle.BoundingBox);
                Vector2 tempBallVelocity = ballVelocity;
                Vector2 tempPaddleVelocity = leftPaddle.PaddleVelocity;
                Vector2 totalVelocity = tempBallVelocity + tempPaddleVelocity;
                ballVelocity = (totalVelocity -
                 (tempBallVelocity - tempPaddleVelocity)) / 2;
                if (ballVelocity.X == 0 && paddleIntersect.Width < paddleIntersect.Height)
                {
                    ballVelocity.X = tempBallVelocity.X * -1;
                }
                else if (ballVelocity.X == 0)
                {
                    ballVelocity.X = tempBallVelocity.X;
                }

                if (ballVelocity.Y == 0 && paddleIntersect.Width > paddleIntersect.Height)
                {
                    ballVelocity.Y = tempBallVelocity.Y * -1;
                }
                else if (ballVelocity.Y == 0)
                {
                    ballVelocity.Y = tempBallVelocity.Y;
                }
                if (paddleIntersect.Width == paddleIntersect.Height)
                {
                    ballVelocity = tempBallVelocity * -1;
                }
                leftPaddle.PaddleVelocity = (totalVelocity +
                                             (tempBallVelocity - tempPaddleVelocity)) / 2;

            }
            // Clamps the X magnitude into 50..100 keeping its sign, e.g. -30 becomes -50 and 140
            // becomes 100; a component of exactly zero passes all four checks unchanged.
            if (ballVelocity.X < 0 && ballVelocity.X < MAX_BALL_VELOCITY_NEGATIVE.X)
            {
                ballVelocity.X = MAX_BALL_VELOCITY_NEGATIVE.X;
            }
            if (ballVelocity.X < 0 && ballVelocity.X > MIN_BALL_VELOCITY_NEGATIVE.X)
            {
                ballVelocity.X = MIN_BALL_VELOCITY_NEGATIVE.X;
            }
            if (ballVelocity.X > 0 && ballVelocity.X > MAX_BALL_VELOCITY_POSITIVE.X)
            {
                ballVelocity.X = MAX_BALL_VELOCITY_POSITIVE.X;
            }
            if (ballVelocity.X > 0 && ballVelocity.X < MIN_BALL_VELOCITY_POSITIVE.X)
            {
                ballVelocity.X = MIN_BALL_VELOCITY_POSITIVE.X;
            }

            // Same clamp for Y, applied every frame, not just after hits.
            if (ballVelocity.Y < 0 && ballVelocity.Y < MAX_BALL_VELOCITY_NEGATIVE.Y)
            {
                ballVelocity.Y = MAX_BALL_VELOCITY_NEGATIVE.Y;
            }
            if (ballVelocity.Y < 0 && ballVelocity.Y > MIN_BALL_VELOCITY_NEGATIVE.Y)
            {
                ballVelocity.Y = MIN_BALL_VELOCITY_NEGATIVE.Y;
            }
            if (ballVelocity.Y > 0 && ballVelocity.Y > MAX_BALL_VELOCITY_POSITIVE.Y)
            {
                ballVelocity.Y = MAX_BALL_VELOCITY_POSITIVE.Y;
            }
            if (ballVelocity.Y > 0 && ballVelocity.Y < MIN_BALL_VELOCITY_POSITIVE.Y)
            {
                ballVelocity.Y = MIN_BALL_VELOCITY_POSITIVE.Y;
            }

            //No further paddle bounce is allowed until half a second after the last one
            if (hasBounced)
            {
                // Once past 0.5 s the flag and timer reset, ready for the next hit.
                timeSinceBounce += (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (timeSinceBounce > 0.5f)
                {
                    hasBounced = false;
                    timeSinceBounce = 0;
                    // Both paddles return to white, but the ball keeps the colour of the last
                    // paddle it hit until Initialize.
                    leftPaddle.PaddleColour = new Color(255, 255, 255);
                    rightPaddle.PaddleColour = new Color(255, 255, 255);
                }
            }
            
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at the texture's own size at the unrounded position, tinted by the current
            // ball colour.
            spriteBatch.Draw(ballTexture, ballPosition, ballColour);
        }
    }
}
