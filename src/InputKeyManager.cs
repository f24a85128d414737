/*
 * Polls the keyboard once per call and packs each of ten held keys into its own bit of one flags
 * value, so a caller can test several keys from a single snapshot. Nothing is kept between calls,
 * so a key held across frames sets its bit on every call; telling a fresh press from a held key is
 * up to the caller.
 */
using System;
using Microsoft.Xna.Framework.Input;

namespace Lab3
{
    /// <summary>
    /// Turns the keys held this frame into the triggers Handball reads. Right paddle: arrow keys,
    /// left paddle: W A S D, Space serves and unpauses, P pauses.
    /// </summary>
    static class InputKeyManager
    {
        [Flags]
        public enum Triggers
        {
            /// <summary>
            /// Each member is a distinct power of two, so any mix of held keys ORs into a unique
            /// value; a new trigger needs the next unused bit, 1024.
            /// </summary>
            Start = 1,
            Pause = 2,
            UpArrow = 4,
            DownArrow = 8,
            LeftArrow = 16,
            RightArrow = 32,
            W = 64,
            A = 128,
            S = 256,
            D = 512
        }

        internal static Triggers Read()
        {
            // One snapshot serves all ten tests, so the result reflects a single instant.
            KeyboardState keyboardState = Keyboard.GetState();
            Triggers currentTriggers = 0;

            if (keyboardState.IsKeyDown(Keys.Space)) currentTriggers |= Triggers.Start;
            if (keyboardState.IsKeyDown(Keys.P)) currentTriggers |= Triggers.Pause;
            if (keyboardState.IsKeyDown(Keys.Up)) currentTriggers |= Triggers.UpArrow;
            if (keyboardState.IsKeyDown(Keys.Down)) currentTriggers |= Triggers.DownArrow;
            if (keyboardState.IsKeyDown(Keys.Left)) currentTriggers |= Triggers.LeftArrow;
            if (keyboardState.IsKeyDown(Keys.Right)) currentTriggers |= Triggers.RightArrow;
            if (keyboardState.IsKeyDown(Keys.W)) currentTriggers |= Triggers.W;
            if (keyboardState.IsKeyDown(Keys.A)) currentTriggers |= Triggers.A;
            if (keyboardState.IsKeyDown(Keys.S)) currentTriggers |= Triggers.S;
            if (keyboardState.IsKeyDown(Keys.D)) currentTriggers |= Triggers.D;

            return currentTriggers;
        }
    }
}
