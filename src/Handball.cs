using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Lab3
{
    // All of the screen size variables saved as consts
    // Written as ints so I didn't have to do any more annoying type conversion
    // than I already had to do

    // The gameplay area is 500x300, normal handball courts are twice the apparent
    // 3D size

    public class Handball : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Transitions: serve goes to playing on Start, playing goes to paused on Pause, paused
        /// goes back to playing on Start, and playing returns to serve once all four balls have
        /// scored.
        /// </summary>
        public enum GameState { serve, playing, paused };
        /// <summary>
        /// Starting in serve means the balls are placed at their start positions on the very first
        /// Update.
        /// </summary>
        private GameState currentGameState = GameState.serve;

        /// <summary>
        /// These set the back buffer, the shared bounding box and the HUD text anchors, so changing
        /// them moves all three together.
        /// </summary>
        private const int WindowWidth = 500;
        private const int WindowHeight = 300;

        // arbitrary starting positions for the paddles
        // (pretty close to the edges)

        private const int rightPaddleStartX = 450;
        private const int rightPaddleStartY = 130;
        private const int leftPaddleStartX = 50;
        private const int leftPaddleStartY = 130;

        // Starting positions for the balls
        // All four spaced evenly

        private const int ballStartX = 247;
        /// <summary>
        /// The four rows are 60 apart and share one X, so the balls start in a vertical line at the
        /// same column.
        /// </summary>
        private const int ballOneStartY = 60;
        private const int ballTwoStartY = 120;
        private const int ballThreeStartY = 180;
        private const int ballFourStartY = 240;


        // The graphics are pretty small, so scale 1 is about right
        // if the game window were bigger, scale would be bigger

        private Vector2 ballOnePosition = Vector2.Zero;
        private Vector2 ballTwoPosition = Vector2.Zero;
        private Vector2 ballThreePosition = Vector2.Zero;
        private Vector2 ballFourPosition = Vector2.Zero;
        private Vector2 rightPaddlePosition = Vector2.Zero;
        private Vector2 leftPaddlePosition = Vector2.Zero;

        private const float Scale = 1.0f;

        // initial velocity values laid out here so I don't have
        // to remember them all

        Vector2 ballOneStartingVelocity = new Vector2(-100f, 50f);
        Vector2 ballTwoStartingVelocity = new Vector2(50f, -100f);
        Vector2 ballThreeStartingVelocity = new Vector2(-50f, -100f);
        Vector2 ballFourStartingVelocity = new Vector2(100f, 50f);

        /// <summary>
        /// Filled in Initialize as a rectangle from the origin to the window size, and handed to
        /// every ball and paddle as the area they stay in.
        /// </summary>
        Rectangle boundingBox2D = Rectangle.Empty;

        // Best way to keep the paddles and the ball the right sizes
        // no matter what graphic they use
        // calculate paddle and ball dimensions by filling in the corresponding
        // vector2 with the relevant texture dims
        // I define the dims here
        // since our graphics won't change, we can get away with it
        protected Vector2 paddleDimensions    = Vector2.Zero;
        protected Vector2 ballDimensions      = Vector2.Zero;


        // Defining the sizes here just as a convenience
        // must make sure they're right

        const int paddleHeight  = 63;
        const int paddleWidth   =  4;

        const int ballHeight    =  7;
        const int ballWidth     =  7;

        // The initial colour for the paddles

        Color defaultPaddleColour = new Color(255, 255, 255);

        // XNA's default framework classes and methods
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        // everything else is textures, sfx, and classes for components
        Texture2D courtBackground;

        SoundEffect backgroundMusic;
        SoundEffectInstance backgroundMusicInstance;

        Ball ballOne;
        Ball ballTwo;
        Ball ballThree;
        Ball ballFour;

        Paddle rightPaddle;
        Paddle leftPaddle;

        HUD HUD;

        public Handball()
        {
            // The graphics manager has to exist before Initialize runs, which is why it is made
            // here in the constructor.
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // The preferred size only takes effect when ApplyChanges is called.
            graphics.PreferredBackBufferWidth = WindowWidth;
            graphics.PreferredBackBufferHeight = WindowHeight;
            graphics.ApplyChanges();

            // Calculate paddle sizes
            // I defined the paddle dimensions, so these are already known

            paddleDimensions = new Vector2(paddleWidth, paddleHeight);

            // Establish starting paddle positions

            rightPaddlePosition.X = rightPaddleStartX;
            rightPaddlePosition.Y = rightPaddleStartY;

            leftPaddlePosition.X = leftPaddleStartX;
            leftPaddlePosition.Y = leftPaddleStartY;

            // Establish starting ball positions

            ballOnePosition  = new Vector2(ballStartX, ballOneStartY);
            ballTwoPosition  = new Vector2(ballStartX, ballTwoStartY);
            ballThreePosition  = new Vector2(ballStartX, ballThreeStartY);
            ballFourPosition  = new Vector2(ballStartX, ballFourStartY);

            // Initialize boundingboxes we can keep things inside of

            boundingBox2D = new Rectangle(0, 0, WindowWidth, WindowHeight);

            // Initialize the ball and paddle classes
            // with their unique starting conditions

            ballOne = new Ball(boundingBox2D);
            ballTwo = new Ball(boundingBox2D);
            ballThree = new Ball(boundingBox2D);
            ballFour = new Ball(boundingBox2D);

            // Each paddle adds 5 to its velocity per movement call. Its own Initialize zeroes the
            // velocity and sets the speed limits, so it must run before any move call.
            rightPaddle = new Paddle(boundingBox2D, rightPaddlePosition, defaultPaddleColour, 5f);
            rightPaddle.Initialize();

            leftPaddle = new Paddle(boundingBox2D, leftPaddlePosition, defaultPaddleColour, 5f);
            leftPaddle.Initialize();


            // similarly, initializing the scoring for the game
            HUD = new HUD(WindowWidth, WindowHeight);

            // base.Initialize calls LoadContent, so every ball, paddle and the HUD must already be
            // built above this line.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // creating a sppritebatch so we can draw arbitrarily
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // loading the temporary background

            courtBackground = Content.Load<Texture2D>("HandballCourt");

            // play some music
            backgroundMusic = Content.Load<SoundEffect>("GoKartLoop");
            // A SoundEffectInstance is needed so the music can loop and have its own volume. A
            // plain SoundEffect play cannot loop.
            backgroundMusicInstance = backgroundMusic.CreateInstance();

            backgroundMusicInstance.IsLooped = true;
            backgroundMusicInstance.Volume = 0.15f;

            backgroundMusicInstance.Play();

            // Now this is what I'm talking about
            // hiding the complexity of loading graphics inside the logic of the plugins
            // i.e. Ball.cs and Paddle.cs

            // Loads their textures

            ballOne.LoadContent(this.Content);
            ballTwo.LoadContent(this.Content);
            ballThree.LoadContent(this.Content);
            ballFour.LoadContent(this.Content);

            rightPaddle.LoadContent(this.Content);
            leftPaddle.LoadContent(this.Content);

            HUD.LoadContent(this.Content);
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // Input is read once per frame, so every state and movement check below sees the same
            // key snapshot.
            InputKeyManager.Triggers currentInputBuffer = InputKeyManager.Read();

            if (currentGameState == GameState.serve)
            {
                // restarting the balls in their starting positions
                // and with their initial velocities
                ballOne.Initialize(ballOnePosition, ballOneStartingVelocity);
                ballTwo.Initialize(ballTwoPosition, ballTwoStartingVelocity);
                ballThree.Initialize(ballThreePosition, ballThreeStartingVelocity);
                ballFour.Initialize(ballFourPosition, ballFourStartingVelocity);

                // resetting the current volley here

                HUD.CurrentVolley = 0;

                // if you hit start on the serve, it starts back up
                if ((currentInputBuffer & InputKeyManager.Triggers.Start) != 0)
                {
                    // These are separate ifs, not else-ifs, so the balls begin moving in the same
                    // frame that Start is pressed. The same holds for resuming from pause.
                    currentGameState = GameState.playing;
                }
            }

            // if I'm paused I can press Space and it resumes
            if (currentGameState == GameState.paused)
            {
                if ((currentInputBuffer & InputKeyManager.Triggers.Start) != 0)
                {
                    currentGameState = GameState.playing;
                }
            }


            if (currentGameState == GameState.playing)
            {
                // update the ball if it hasn't scored
                if (!ballOne.hasScored)
                {
                    ballOne.Update(gameTime, rightPaddle, leftPaddle, this.HUD);
                }

                if (!ballTwo.hasScored)
                {
                    ballTwo.Update(gameTime, rightPaddle, leftPaddle, this.HUD);
                }

                if (!ballThree.hasScored)
                {
                    ballThree.Update(gameTime, rightPaddle, leftPaddle, this.HUD);
                }

                if (!ballFour.hasScored)
                {
                    ballFour.Update(gameTime, rightPaddle, leftPaddle, this.HUD);
                }

                // if every ball has scored, reenter the service gamestate

                if (ballOne.hasScored && ballTwo.hasScored && ballThree.hasScored && ballFour.hasScored)
                {
                    // The next frame's serve block resets all four balls.
                    currentGameState = GameState.serve;
                }
                
                // if I hit pause, pause it
                if ((currentInputBuffer & InputKeyManager.Triggers.Pause) != 0)
                {
                    currentGameState = GameState.paused;
                }
            }

            // only execute if I'm loading up the ball or playing
            if (currentGameState == GameState.playing || currentGameState == GameState.serve)
            {
                // move if Down arrow key
                if ((currentInputBuffer & InputKeyManager.Triggers.DownArrow) != 0 && (currentInputBuffer & InputKeyManager.Triggers.UpArrow) == 0)
                {
                    rightPaddle.MoveDown(gameTime);
                }
                else
                {
                    // The stop call is made only while the paddle still moves that way, so
                    // releasing Down never slows a paddle that is moving up.
                    if (rightPaddle.PaddleVelocity.Y > 0)
                    {
                        rightPaddle.MoveDownStop(gameTime);
                    }
                }

                // move if Up arrow key
                if ((currentInputBuffer & InputKeyManager.Triggers.UpArrow) != 0 && (currentInputBuffer & InputKeyManager.Triggers.DownArrow) == 0)
                {
                    rightPaddle.MoveUp(gameTime);
                }
                else
                {
                    if (rightPaddle.PaddleVelocity.Y < 0)
                    {
                        rightPaddle.MoveUpStop(gameTime);
                    }
                }

                // move if Left arrow key
                if ((currentInputBuffer & InputKeyManager.Triggers.LeftArrow) != 0 && (currentInputBuffer & InputKeyManager.Triggers.RightArrow) == 0)
                {
                    rightPaddle.MoveLeft(gameTime);
                }
                else
                {
                    if (rightPaddle.PaddleVelocity.X < 0)
                    {
                        rightPaddle.MoveLeftStop(gameTime);
                    }
                }
                
                // move if Right arrow key
                if ((currentInputBuffer & InputKeyManager.Triggers.RightArrow) != 0 && (currentInputBuffer & InputKeyManager.Triggers.LeftArrow) == 0)
                {
                    rightPaddle.MoveRight(gameTime);
                }
                else
                {
                    if (rightPaddle.PaddleVelocity.X > 0)
                    {
                        rightPaddle.MoveRightStop(gameTime);
                    }
                }

                // move if S key
                if ((currentInputBuffer & InputKeyManager.Triggers.S) != 0 && (currentInputBuffer & InputKeyManager.Triggers.W) == 0)
                {
                    leftPaddle.MoveDown(gameTime);
                }
                else
                {
                    if (leftPaddle.PaddleVelocity.Y > 0)
                    {
                        leftPaddle.MoveDownStop(gameTime);
                    }
                }

                // move if W key
                if ((currentInputBuffer & InputKeyManager.Triggers.W) != 0 && (currentInputBuffer & InputKeyManager.Triggers.S) == 0)
                {
                    leftPaddle.MoveUp(gameTime);
                }
                else
                {
                    if (leftPaddle.PaddleVelocity.Y < 0)
                    {
                        leftPaddle.MoveUpStop(gameTime);
                    }
                }

                // move if A key
                if ((currentInputBuffer & InputKeyManager.Triggers.A) != 0 && (currentInputBuffer & InputKeyManager.Triggers.D) == 0)
                {
                    leftPaddle.MoveLeft(gameTime);
                }
                else
                {
                    if (leftPaddle.PaddleVelocity.X < 0)
                    {
                        leftPaddle.MoveLeftStop(gameTime);
                    }
                }

                // move if D key
                if ((currentInputBuffer & InputKeyManager.Triggers.D) != 0 && (currentInputBuffer & InputKeyManager.Triggers.A) == 0)
                {
                    leftPaddle.MoveRight(gameTime);
                }
                else
                {
                    if (leftPaddle.PaddleVelocity.X > 0)
                    {
                        leftPaddle.MoveRightStop(gameTime);
                    }
                }

                rightPaddle.Update(gameTime);
                leftPaddle.Update(gameTime);
            }
        
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {

            // Clear the game window so it works

            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();

            // set a background

            spriteBatch.Draw(courtBackground, Vector2.Zero, null, Color.White, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);

            // Now draw our balls and our paddles
            // after the court so they're in the foreground
            // balls that have scored aren't drawn

            if (!ballOne.hasScored)
            {
                ballOne.Draw(spriteBatch);
            }

            if (!ballTwo.hasScored)
            {
                ballTwo.Draw(spriteBatch);
            }

            if (!ballThree.hasScored)
            {
                ballThree.Draw(spriteBatch);
            }

            if (!ballFour.hasScored)
            {
                ballFour.Draw(spriteBatch);
            }

            rightPaddle.Draw(spriteBatch);
            leftPaddle.Draw(spriteBatch);

            // pass the current state to the HUD and let it sort out what to draw
            this.HUD.Draw(spriteBatch, currentGameState);

            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
