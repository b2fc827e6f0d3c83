/*
 * Allied non-player characters: a factory that turns a numeric kind into a concrete ally, plus
 * three properties that each return a random line from a fixed set of four greetings. The factory
 * builds a ShopKeeper for index 1 and a plain Ally otherwise, and ShopKeeper later uses the trader
 * greeting to build its own Text.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace MeltaTix
{
    class Ally : Character
    {
        public string Text;
        public bool IsInteractAble = false;
        public Ally()
        {   
        }

        /// <summary>
        /// Index 1 yields a ShopKeeper built from Text and Pos; any other index returns a bare Ally
        /// that ignores Text and Pos, leaving its position and text unset.
        /// </summary>
        public static Ally GetCharacter(int Index, string Text, Vector2 Pos)
        {
            var ally = new Ally();
            if (Index == 1)
            {
                ally = new ShopKeeper(Text, Pos);
                return ally;
            }
            return ally;
        }

        public string GetGreetingHappy
        {
            get
            {
                // Next(0, 4) yields 0 to 3, so each of the four lines has equal odds on every
                // read; the same holds for the two properties below.
                var random = Storage.random.Next(0, 4);
                if (random == 0)
                    return "Hello Traveler!";
                if (random == 1)
                    return "Good day my friend!";
                if (random == 2)
                    return "Greetings!";
                if (random == 3)
                    return "Hey!";

                return "";
            }
        }
        public string GetGreetingTrader
        {
            get
            {
                var random = Storage.random.Next(0, 4);
                if (random == 0)
                    return "Want to buy something?";
                if (random == 1)
                    return "Need something?";
                if (random == 2)
                    return "I've got what you need!";
                if (random == 3)
                    return "I've got the best items in town!";
                return "";
            }
        }
        public string GetGreetingUnHappy
        {
            get
            {

                var random = Storage.random.Next(0, 4);
                if (random == 0)
                    return "What are you looking at?";
                if (random == 1)
                    return "Go Away!";
                if (random == 2)
                    return "...";
                if (random == 3)
                    return "I don't know you...";
                return "";
            }
        }
    }
}
