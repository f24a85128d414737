using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Lab3
{
    /// <summary>
    /// Holds the scores and hit streaks that other code writes through the properties, and draws
    /// them along with the state prompts.
    /// </summary>
    class HUD
    {
        // most hits on ball in a row (this is basically score)
        private int _longestVolley;
        // string defining what it is
        private string longestVolleyString;
        // vector of where the string should be drawn
        private Vector2 longestVolleyStringPosition;
        // colour of that string
        private Color longestVolleyStringColour;
        // our current volley status
        private int _currentVolley;
        // string to draw to our status
        private string currentVolleyString;
        // string position of the current volley
        private Vector2 currentVolleyStringPosition;
        // string colour of the current volley
        private Color currentVolleyStringColour;
        // score is tied directly to player's balls
        private int _leftScore;
        // left score string
        private string leftScoreString;
        // left score string position
        private Vector2 leftScoreStringPosition;
        // left score string colour
        private Color leftScoreStringColour;
        // right score again
        private int _rightScore;
        private string rightScoreString;
        private Vector2 rightScoreStringPosition;
        private Color rightScoreStringColour;
        // the pause message
        private string pausedMessage;
        // that message's position
        private Vector2 pausedMessagePosition;
        // that message's colour
        private Color pausedMessageColour;
        // serve message
        private string serviceMessage;
        // position and colour for that too
        private Vector2 serviceMessagePosition;
        private Color serviceMessageColour;
        // and the music attribution message
        private string musicAttribution;

        private Vector2 musicAttributionPosition;
        private Color musicAttributionColour;


        // and it all gets printed to this font!
        private SpriteFont HUDfont;


        // Naked drop-in Getter and Setters for all of these things

        public int LongestVolley
        {
            get
            {
                return _longestVolley;
            }
            set
            {
                _longestVolley = value;
            }
        }

        public int CurrentVolley
        {
            get
            {
                return _currentVolley;
            }
            set
            {
                _currentVolley = value;
            }
        }

        public int LeftScore
        {
            get
            {
                return _leftScore;
            }
            set
            {
                _leftScore = value;
            }
        }

        public int RightScore
        {
            get
            {
                return _rightScore;
            }
            set
            {
                _rightScore = value;
            }
        }

        // On their own initialize colour strings position vectors
        // don't recalulate their definition every time you want to draw something
        public HUD(float WINDOW_WIDTH, float WINDOW_HEIGHT)
        {
            // define the beginnings of the score strings inside the class
            longestVolleyString = "Most Hits: ";
            currentVolleyString = "Current Hits: ";
            leftScoreString = "Score: ";
            rightScoreString = "Score: ";
            pausedMessage = "Press spacebar to unpause the game.";
            serviceMessage = "Press spacebar to serve the balls.";
            // The credit spans several lines through embedded newlines, and all of it is drawn
            // from one anchor.
            musicAttribution = 
                "Music\n---------\n"+
                "\"Go Cart - Loop Mix\" Kevin MacLeod\n"+
                "(incompetech.com)\n"+
                "Licensed under Creative Commons:\n"+
                "By Attribution 3.0\n"+
                "http://creativecommons.org/licenses/by/3.0/";

            // initialize the scores
            _leftScore = 0;
            _rightScore = 0;

            // initialize the volley tracking variables
            _longestVolley = 0;
            _currentVolley = 0;

            // define the colours of the strings
            longestVolleyStringColour = new Color(0,255,0);
            currentVolleyStringColour = new Color(0,255,0);
            leftScoreStringColour = new Color(255,0,0);
            rightScoreStringColour = new Color(0,0,255);
            pausedMessageColour = new Color(255,0,255);
            serviceMessageColour = new Color(255,0,255);
            musicAttributionColour = new Color(255,255,0);

            // define the position of where these get drawn here
            longestVolleyStringPosition = new Vector2(40, (WINDOW_HEIGHT - 25));
            currentVolleyStringPosition = new Vector2(WINDOW_WIDTH - 200, (WINDOW_HEIGHT - 25));
            leftScoreStringPosition = new Vector2(35, 0);
            rightScoreStringPosition = new Vector2(WINDOW_WIDTH - 125, 0);
            pausedMessagePosition = new Vector2(60, 50);
            serviceMessagePosition = new Vector2(65, 50);
            musicAttributionPosition = new Vector2(10, 100);
        }

        // load up the spritefont
        internal void LoadContent(ContentManager Content)
        {
            // The font has to be loaded before the first Draw, because every DrawString call below
            // uses it.
            HUDfont = Content.Load<SpriteFont>("HUDFont");
        }

        // just a static look at the scores

        internal void Draw(SpriteBatch spriteBatch, Handball.GameState currentGameState)
        {
            // print out a score and ball status
            spriteBatch.DrawString(HUDfont, longestVolleyString + _longestVolley, longestVolleyStringPosition, longestVolleyStringColour);
            spriteBatch.DrawString(HUDfont, currentVolleyString + _currentVolley, currentVolleyStringPosition, currentVolleyStringColour);

            spriteBatch.DrawString(HUDfont, leftScoreString + LeftScore, leftScoreStringPosition, leftScoreStringColour);
            spriteBatch.DrawString(HUDfont, rightScoreString + RightScore, rightScoreStringPosition, rightScoreStringColour);
            
            // draw the serve message
            if( currentGameState == Handball.GameState.serve )
            {
                spriteBatch.DrawString(HUDfont, serviceMessage, serviceMessagePosition, serviceMessageColour);
                spriteBatch.DrawString(HUDfont, musicAttribution, musicAttributionPosition, musicAttributionColour);
            }

            // do the same for pausing
            if (currentGameState == Handball.GameState.paused)
            {
                spriteBatch.DrawString(HUDfont, pausedMessage, pausedMessagePosition, pausedMessageColour);
                spriteBatch.DrawString(HUDfont, musicAttribution, musicAttributionPosition, musicAttributionColour);
            }
        }
    }
}
