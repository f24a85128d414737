using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Lab3
{
    /// <summary>
    /// A paddle's position changes only inside the Move and Stop methods. Velocity is clamped to
    /// plus or minus 125 on each axis.
    /// </summary>
    class Paddle
    {
        // Textures dependent on position X, Y
        protected Texture2D paddleTexture;

        // the paddle must be passed the bounding box
        // so it knows where it can move
        protected Rectangle boundingBox;

        // to circumvent the lack of texture object initialization

        protected Vector2 paddleDimensions;

        // velocity depends on acceleration, initial velocity

        private Vector2 _paddlePosition;
        private Vector2 _paddleVelocity;
        private float _paddleAcceleration;

        // let's bound our velocity too
        // these must never overlap
        // trade off on readabilty here -- I could define
        // minimum and maximum speeds per r-l-u-d
        // but everything's the same lol

        private Vector2 maxPaddleVelocity;
        private Vector2 minPaddleVelocity;

        // paddle catching or not true/false
        private bool _catching;


        // the colour the paddle is drawn in

        private Color _paddleColour;
        public Color PaddleColour
        {
            set
            {
                this._paddleColour = value;
            }
        }

        public bool Catching
        {
            get
            {
                return _catching;
            }
            set
            {
                _catching = value;
            }
        }

        // for other objects to read where are you, paddle
        public Vector2 PaddlePosition
        {
            get
            {
                return _paddlePosition;
            }
        }

        public Vector2 PaddleVelocity
        {
            get
            {
                return _paddleVelocity;
            }
            set
            {
                this._paddleVelocity = value;
            }
        }



        // for balls to read where our paddles are!

        internal Rectangle BoundingBox
        {
            get
            {
                // The float position is truncated to whole pixels, and the size comes from
                // paddleDimensions rather than from the texture.
                return new Rectangle(
                    (int)this._paddlePosition.X,
                    (int)this._paddlePosition.Y,
                    (int)this.paddleDimensions.X,
                    (int)this.paddleDimensions.Y
                    );
            }
        }

        // for balls to get their upwards Y kicks
        public float PaddleAcceleration
        {
            get
            {
                return _paddleAcceleration;
            }
        }

        // We'll need this extra info when we initialize and begin making these badboys
        public Paddle(Rectangle boundingBox, Vector2 position, Color defaultColour, float acceleration)
        {
            this.boundingBox = boundingBox;
            _paddlePosition = position;
            this.Catching = false;

            _paddleColour = defaultColour;

            _paddleAcceleration = acceleration;
        }

        // Limits speed, sets paddle dims
        internal void Initialize()
        {
            // With an acceleration of 5, a paddle at rest hits the 125 cap after 25 move calls.
            _paddleVelocity = new Vector2(0, 0);

            maxPaddleVelocity = new Vector2(125f, 125f);
            minPaddleVelocity = new Vector2(-125f, -125f);

            // This collision size is fixed here and does not depend on the loaded texture.
            paddleDimensions = new Vector2(4f, 36f);
        }


        // loading up the paddle texture
        internal void LoadContent(ContentManager Content)
        {
            paddleTexture = Content.Load<Texture2D>("Paddle");
        }


        internal void Update(GameTime gameTime)
        {
        }

        // velocity functions for each keypress, and for each key release

        internal void MoveDown(GameTime gameTime)
        {
            // Acceleration is added once per call and is not scaled by elapsed time. Only the
            // position step uses the frame time.
            this._paddleVelocity.Y += this._paddleAcceleration;

            // always check velocity first
            if (this._paddleVelocity.Y >= maxPaddleVelocity.Y)
            {
                this._paddleVelocity.Y = maxPaddleVelocity.Y;
            }

            // The edge test uses the position before this step. The paddle moves only while its
            // top-left corner still allows room for its height and, while it still moves up, while
            // the top edge allows it too, as in MoveUp.
            if (this._paddlePosition.Y <= (boundingBox.Bottom - paddleDimensions.Y) &&
                (this._paddleVelocity.Y > 0 || this._paddlePosition.Y >= boundingBox.Top))
            {
                this._paddlePosition.Y += this._paddleVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        internal void MoveUp(GameTime gameTime)
        {
            this._paddleVelocity.Y -= this._paddleAcceleration;

            if (this._paddleVelocity.Y <= minPaddleVelocity.Y)
            {
                this._paddleVelocity.Y = minPaddleVelocity.Y;
            }

            if (this._paddlePosition.Y >= boundingBox.Top &&
                (this._paddleVelocity.Y < 0 || this._paddlePosition.Y <= (boundingBox.Bottom - paddleDimensions.Y)))
            {
                this._paddlePosition.Y += this._paddleVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        internal void MoveLeft(GameTime gameTime)
        {
            this._paddleVelocity.X -= this._paddleAcceleration;

            if (this._paddleVelocity.X <= minPaddleVelocity.X)
            {
                this._paddleVelocity.X = minPaddleVelocity.X;
            }

            if (this._paddlePosition.X > boundingBox.Left &&
                (this._paddleVelocity.X < 0 || this._paddlePosition.X < (boundingBox.Right - paddleDimensions.X)))
            {
                this._paddlePosition.X += this._paddleVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        internal void MoveRight(GameTime gameTime)
        {
            this._paddleVelocity.X += this._paddleAcceleration;

            if (this._paddleVelocity.X >= maxPaddleVelocity.X)
            {
                this._paddleVelocity.X = maxPaddleVelocity.X;
            }

            if (this._paddlePosition.X < (boundingBox.Right - paddleDimensions.X) &&
                (this._paddleVelocity.X > 0 || this._paddlePosition.X > boundingBox.Left))
            {
                this._paddlePosition.X += this._paddleVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        // the intent of these methods is to decelerate our paddles
        // as soon as we stop pressing the key
        // we only want to decelerate while the paddle still moves that way
        // and stop deceleration after we "stop"

        internal void MoveLeftStop(GameTime gameTime)
        {
            // Velocity changes in steps of 5 from zero, so it always lands exactly on 0 when
            // slowing. For example, 125 reaches 0 after 25 release calls.
            if (this._paddleVelocity.X < 0)
            {
                this._paddleVelocity.X += this._paddleAcceleration;
            }

            // The paddle keeps coasting while it slows, so it drifts a little further after the
            // key is let go.
            if (this._paddlePosition.X >= boundingBox.Left)
            {
                this._paddlePosition.X += this._paddleVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        internal void MoveRightStop(GameTime gameTime)
        {
            if (this._paddleVelocity.X > 0)
            {
                this._paddleVelocity.X -= this._paddleAcceleration;
            }

            if (this._paddlePosition.X <= (boundingBox.Right - paddleDimensions.X))
            {
                this._paddlePosition.X += this._paddleVelocity.X * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }

        }

        internal void MoveUpStop(GameTime gameTime)
        {
            if (this._paddleVelocity.Y < 0)
            {
                this._paddleVelocity.Y += this._paddleAcceleration;
            }

            if (this._paddlePosition.Y >= boundingBox.Top)
            {
                this._paddlePosition.Y += this._paddleVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        internal void MoveDownStop(GameTime gameTime)
        {
            if (this._paddleVelocity.Y > 0)
            {
                this._paddleVelocity.Y -= this._paddleAcceleration;
            }

            if (this._paddlePosition.Y <= (boundingBox.Bottom - paddleDimensions.Y))
            {
                this._paddlePosition.Y += this._paddleVelocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
        }

        // Handing a reference to the spritebatch we're drawing to
        // so we can draw a sprite.
        //
        // for that sprite, y'know, draw the paddletexture statically
        // I won't have to deal with different textures
        // I do have to update positions though
        internal void Draw(SpriteBatch spriteBatch)
        {

            // The sprite is drawn at its texture's own size, at the paddle's top-left position.
            spriteBatch.Draw(paddleTexture, _paddlePosition, _paddleColour);

        }
    }
}
