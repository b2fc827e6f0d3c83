/*
 * Defines a stackable consumable that adds a refresh buff to the hero when used.
 */
using System.Collections.Generic;

namespace MeltaTix
{
    class ItemRefreshStone : Item
    {
        public ItemRefreshStone()
        {
            Stack = 1;
            Damage = 0;
            AttackSpeed = 0;
            GoldValue = 20;
            Name = "Refresh Stone";
            Description = "This item can be consumed to recover 20 Energy points and 20 Health points over 10 seconds.";
        }
        public override void LoadGraphics()
        {
            // MaxStack is set here rather than in the constructor, so it is 10 only after
            // LoadGraphics has run.
            MaxStack = 10;
            IconGfx = Storage.TexIconRefreshStone;
        }
        public override void UseItem(Hero Target)
        {
            BuffTail t = new BuffItemRefreshStone();
            t.LoadGraphics();
            // The buff's tail thread starts only if it has never run, because calling Start on an
            // already started thread throws.
            if (t.Tail.UpdateThread.ThreadState == System.Threading.ThreadState.Unstarted)
            {
                t.Tail.UpdateThread.Start();
            }
            lock (this)
            {
                Target.AllBuffs.Add(t);
            }
            base.UseItem(Target);
        }
    }
}
