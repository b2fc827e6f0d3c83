/*
 * Event data naming two colliding Characters; both fields stay null until CheckCollitionEventArgs
 * sets them.
 */
using System;

namespace MeltaTix
{
    class CollitionEventArgs : EventArgs
    {
        public Character Character1;
        public Character Character2;

        public void CheckCollitionEventArgs(Character character1, Character character2)
        {
            Character1 = character1;
            Character2 = character2;
        }
    }
}
