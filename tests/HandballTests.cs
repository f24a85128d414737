/*
 * Unit tests for Ball and Paddle that drive them with hand-built GameTime values instead of the
 * game loop. The ball tests share one Handball fixture, run for a frame so its Content can load
 * the ball, and run serially because they share that game. xUnit builds a new test class instance
 * per test, so each test gets fresh paddles and a fresh HUD. Serve builds a ball on the 500 by 300
 * court, and Step advances it by a chosen elapsed time.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Lab3.Tests
{
    // One real game, run for a frame, gives the GraphicsDevice and the Content the parts load from.
    public class GameFixture : IDisposable
    {
        internal Handball Game = new Handball();

        public GameFixture()
        {
            // MonoGame's RunOneFrame initializes the game before its single frame, which is what
            // creates the GraphicsDevice and Content.
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    /// <summary>
    /// Parallel runs are disabled because every test in the collection uses the same game and
    /// graphics device.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    // Reads the velocity that Ball keeps to itself.
    class ProbeBall : Ball
    {
        public ProbeBall() : base(new Rectangle(0, 0, 500, 300)) { }
        public Vector2 Velocity => ballVelocity;
    }

    [Collection("Game")]
    public class BallTests
    {
        readonly GameFixture fixture;
        readonly HUD hud = new HUD(500, 300);
        readonly Paddle rightPaddle = PaddleTests.MakePaddle(450, 130);
        readonly Paddle leftPaddle = PaddleTests.MakePaddle(50, 130);

        public BallTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Content is loaded from the shared game before Initialize places the ball with its
        /// starting position and velocity.
        /// </summary>
        ProbeBall Serve(float x, float y, float velocityX, float velocityY)
        {
            ProbeBall ball = new ProbeBall();
            ball.LoadContent(fixture.Game.Content);
            ball.Initialize(new Vector2(x, y), new Vector2(velocityX, velocityY));
            return ball;
        }

        void Step(Ball ball, double seconds)
        {
            // Only elapsed time is set; total time stays zero.
            ball.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)), rightPaddle, leftPaddle, hud);
        }

        [Fact]
        public void GameRunsAFrameWithItsContentLoaded()
        {
            fixture.Game.RunOneFrame();
            Assert.Equal(new Rectangle(0, 0, 500, 300), fixture.Game.GraphicsDevice.Viewport.Bounds);
        }

        [Fact]
        public void WallHitReversesY()
        {
            // Moving 80 per second for 0.1 s carries each ball 8 units, past the bottom wall from
            // y 290 and past the top from y 2, so only the sign of Y should flip.
            ProbeBall bottom = Serve(250, 290, 60, 80);
            ProbeBall top = Serve(250, 2, 60, -80);
            Step(bottom, 0.1);
            Step(top, 0.1);
            Assert.Equal(new Vector2(60, -80), bottom.Velocity);
            Assert.Equal(new Vector2(60, 80), top.Velocity);
        }

        [Fact]
        public void PaddleHitSwapsVelocitiesCountsTheVolleyAndWaitsHalfASecond()
        {
            // A moving paddle is expected to trade velocities with the ball outright. The second
            // 0.01 s step must not count the same hit twice, and only after 0.6 s, past the
            // half-second wait, does a fresh hit raise the volley to 2.
            rightPaddle.PaddleVelocity = new Vector2(-60, 70);
            ProbeBall ball = Serve(445, 140, 80, -60);
            Step(ball, 0.01);
            Assert.Equal(new Vector2(-60, 70), ball.Velocity);
            Assert.Equal(new Vector2(80, -60), rightPaddle.PaddleVelocity);
            Assert.Equal(1, hud.CurrentVolley);
            Assert.Equal(1, hud.LongestVolley);

            Step(ball, 0.01);
            Assert.Equal(1, hud.CurrentVolley);

            Step(ball, 0.6);
            ball.Initialize(new Vector2(445, 140), new Vector2(80, -60));
            Step(ball, 0.01);
            Assert.Equal(2, hud.CurrentVolley);
            Assert.Equal(2, hud.LongestVolley);
        }

        [Fact]
        public void StillPaddleTurnsTheBallByTheFaceItStrikes()
        {
            // From x 446 heading right, the ball meets the side face of the paddle at 450, so only
            // X flips.
            ProbeBall side = Serve(446, 140, 80, 60);
            Step(side, 0.01);
            Assert.Equal(new Vector2(-80, 60), side.Velocity);

            // Zeroed before each case so the ball strikes a still paddle.
            rightPaddle.PaddleVelocity = Vector2.Zero;
            ProbeBall top = Serve(449, 125, 60, 80);
            Step(top, 0.01);
            Assert.Equal(new Vector2(60, -80), top.Velocity);

            rightPaddle.PaddleVelocity = Vector2.Zero;
            // Near the paddle's top corner, both components are expected to flip.
            ProbeBall rightCorner = Serve(446.5f, 126.5f, 60, 70);
            Step(rightCorner, 0.01);
            Assert.Equal(new Vector2(-60, -70), rightCorner.Velocity);

            ProbeBall corner = Serve(51.6f, 163.7f, -60, -70);
            Step(corner, 0.01);
            Assert.Equal(new Vector2(60, 70), corner.Velocity);
        }

        [Fact]
        public void SpeedsAreHeldBetween50And100()
        {
            // Each ball has one component below 50 and one above 100 in size. A zero-length step
            // should clamp each into that range and keep its sign, for example -30, 140 becomes
            // -50, 100.
            ProbeBall slowXFastY = Serve(250, 150, -30, 140);
            ProbeBall fastXSlowY = Serve(250, 150, -140, 30);
            ProbeBall slowYFastX = Serve(250, 150, 140, -30);
            ProbeBall fastYSlowX = Serve(250, 150, 30, -140);
            foreach (Ball ball in new[] { slowXFastY, fastXSlowY, slowYFastX, fastYSlowX })
            {
                Step(ball, 0);
            }
            Assert.Equal(new Vector2(-50, 100), slowXFastY.Velocity);
            Assert.Equal(new Vector2(-100, 50), fastXSlowY.Velocity);
            Assert.Equal(new Vector2(100, -50), slowYFastX.Velocity);
            Assert.Equal(new Vector2(50, -100), fastYSlowX.Velocity);
        }

        [Fact]
        public void BallPastAGoalLineScoresForTheOtherSide()
        {
            // The HUD is shared, so after the right side scores, the left side's score is checked
            // again after the second goal.
            ProbeBall left = Serve(12, 150, -60, 50);
            Step(left, 0.01);
            Assert.True(left.hasScored);
            Assert.Equal(1, hud.RightScore);
            Assert.Equal(0, hud.LeftScore);

            ProbeBall right = Serve(481, 150, 60, 50);
            Step(right, 0.01);
            Assert.True(right.hasScored);
            Assert.Equal(1, hud.LeftScore);
        }
    }

    public class PaddleTests
    {
        /// <summary>
        /// Paddle tests load no content, so they need no game fixture.
        /// </summary>
        static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.01));

        // Made as Handball makes its paddles.
        internal static Paddle MakePaddle(float x, float y)
        {
            Paddle paddle = new Paddle(new Rectangle(0, 0, 500, 300), new Vector2(x, y), Color.White, 5f);
            paddle.Initialize();
            return paddle;
        }

        [Fact]
        public void MoveSpeedsUpBy5ToTheCapAndStopSlowsItToRest()
        {
            Paddle paddle = MakePaddle(250, 130);
            // Each move adds 5 to the speed. Thirty-one moves would reach 155 uncapped, so the 125
            // asserted is the cap.
            paddle.MoveDown(Frame);
            Assert.Equal(5, paddle.PaddleVelocity.Y);
            Assert.True(paddle.PaddlePosition.Y > 130);
            for (int i = 0; i < 30; i++)
            {
                paddle.MoveDown(Frame);
            }
            Assert.Equal(125, paddle.PaddleVelocity.Y);

            // Thirty stops at 5 each would take 150 off, more than the 125 the paddle has, so the
            // speed must stop at zero and not go negative.
            for (int i = 0; i < 30; i++)
            {
                paddle.MoveDownStop(Frame);
            }
            Assert.Equal(0, paddle.PaddleVelocity.Y);
        }

        [Fact]
        public void CourtEdgesStopThePaddle()
        {
            // Each paddle starts at the edge it is pushed toward: 265 at the bottom, -1 at the
            // top, 0 on the left and 497 on the right. One move must leave its position unchanged.
            Paddle bottom = MakePaddle(250, 265);
            Paddle top = MakePaddle(250, -1);
            Paddle left = MakePaddle(0, 130);
            Paddle right = MakePaddle(497, 130);
            bottom.MoveDown(Frame);
            top.MoveUp(Frame);
            left.MoveLeft(Frame);
            right.MoveRight(Frame);
            Assert.Equal(new Vector2(250, 265), bottom.PaddlePosition);
            Assert.Equal(new Vector2(250, -1), top.PaddlePosition);
            Assert.Equal(new Vector2(0, 130), left.PaddlePosition);
            Assert.Equal(new Vector2(497, 130), right.PaddlePosition);
        }
    }
}
