/*
 * Stores hero save slots and game options as plain text files, one value per line, under
 * Content/Saves. Each slot is a CharacterN folder holding Hero.sav (class name, stats, position)
 * plus one small file per filled weapon, item, armor and spell slot. The public save methods hand
 * the hero and slot to a private worker through static fields, and the worker writes in a fixed
 * line order. LoadHero reads that same order back and rebuilds slot contents through
 * Item.GetItemData and Spell.GetSpell. Options.ini holds resolution, three toggles and sound
 * volume, read either in full or only for the resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using System.Threading;

namespace MeltaTix
{
    class DataHandler
    {
        /// <summary>
        /// Hero and slot to save. Both public save methods set these just before the private worker
        /// reads them, so they are the state shared between the caller and the save thread.
        /// </summary>
        public static Hero hero;
        public static int Slot;
        //MAKE SURE THAT DIRECTORY EXIST
        public static bool CheckIfSaveExist(int slot)
        {
            // Creates the slot folder when missing, so later writes for this slot have somewhere
            // to go. Returns true only when Hero.sav is present: slot 2 with Character2/Hero.sav
            // gives true, and an empty folder gives false.
            bool b = Directory.Exists("Content/Saves/Character" + slot);
            if (!b)
            {
                Directory.CreateDirectory("Content/Saves/Character" + slot);
            }
            // b is inverted here, so the branch below is taken when the file exists.
            b = !File.Exists("Content/Saves/Character" + slot + "/Hero.sav");
            if (!b)
            {
                return true;
            }
            return false;
        }

        //GET NAME OF SAVE
        public static void CheckSavedGames(Button[] Data)
        {
            // One button per slot index starting at 0, so Data.Length decides how many CharacterN
            // folders are checked and created.
            int i = 0;

            while (i < Data.Length)
            {
                bool b = Directory.Exists("Content/Saves/Character" + i);
                if (!b)
                {
                    Directory.CreateDirectory("Content/Saves/Character" + i);
                }
                b = File.Exists("Content/Saves/Character" + i + "/Hero.sav");
                if (!b)
                {
                    Data[i].text = "New Game  ";
                }
                else
                {
                    // Line one of Hero.sav is the class name and line two the hero name, so the
                    // second read leaves the button showing the name.
                    StreamReader s = new StreamReader("Content/Saves/Character" + i + "/Hero.sav");
                    Data[i].text = s.ReadLine();
                    Data[i].text = s.ReadLine();
                    s.Close();
                }
                i++;
            }
        }

        //SAVE HERO
        public static void SaveHero(Hero SavingHero,int SavingSlot)
        {
            // The fields carry the arguments into the worker. The caller returns at once and the
            // files are written in the background.
            Slot = SavingSlot;
            hero = SavingHero;

            //CREATE A NEW THREAD
            Thread t = new Thread(SaveHero);
            // The thread runs the parameterless SaveHero, which reads hero and Slot when it
            // executes, not at this call.
            t.Start();
        }
        public static void SaveHeroSameThread(Hero SavingHero, int SavingSlot)
        {
            // Same field hand-off, but the write completes before this returns, for callers that
            // need the files on disk immediately.
            Slot = SavingSlot;
            hero = SavingHero;
            SaveHero();
        }
        private static void SaveHero()
        {
            // Any exception stops the save where it occurred and is discarded, so the caller gets
            // no signal, and files already deleted or written stay that way.
            try
            {
                //DELETE ALL FILES IN FOLDER
                string[] filePaths = Directory.GetFiles("Content/Saves/Character" + Slot);
                // Clears the slot first so that files for slots now empty cannot survive and be
                // loaded back. GetFiles needs the folder to exist, which the two check methods
                // create.
                foreach (string filePath in filePaths)
                {
                    File.Delete(filePath);
                }

                //SAVE HERO
                StreamWriter s = new StreamWriter("Content/Saves/Character" + Slot + "/Hero.sav");
                // The runtime type name goes first, and LoadHero compares it with class names to
                // choose which Hero subclass to build. Every line after it must keep the exact
                // order LoadHero parses.
                s.WriteLine(hero.ToString());
                s.WriteLine(hero.Name);
                s.WriteLine(hero.Experiance);
                s.WriteLine(hero.Gold);
                s.WriteLine(hero.MeleeDamage);
                s.WriteLine(hero.Armor);
                s.WriteLine(hero.HPMax);
                s.WriteLine(hero.HP);
                s.WriteLine(hero.RangedDamage);
                s.WriteLine(hero.MovementSpeed);
                s.WriteLine(hero.Stamina);
                s.WriteLine(hero.MagicDamage);
                s.WriteLine(hero.MagicControl);
                s.WriteLine(hero.MagicArmor);
                s.WriteLine(hero.EPMax);
                s.WriteLine(hero.EP);
                s.WriteLine(hero.EPReg);
                s.WriteLine(hero.Str);
                s.WriteLine(hero.Tou);
                s.WriteLine(hero.Agi);
                s.WriteLine(hero.Con);
                s.WriteLine(hero.Int);
                s.WriteLine(hero.Will);
                s.WriteLine(hero.Arrows);
                s.WriteLine(hero.MaxArrows);

                //SAVE POSITION

                if (GameOn.map.AllMaps.Count != 0)
                {
                    // Position is stored relative to the first map whose rectangle intersects the
                    // hero, followed by that map's name. For example, hero X 1250 on a map at X
                    // 1000 writes 250. If no map intersects, none of the three lines is written.
                    for (int i = 0; i < GameOn.map.AllMaps.Count; i++)
                    {
                        if (GameOn.map.AllMaps[i].MapRect.Intersects(hero.Rect))
                        {
                            s.WriteLine(hero.Position.X - GameOn.map.AllMaps[i].MapRect.X);
                            s.WriteLine(hero.Position.Y - GameOn.map.AllMaps[i].MapRect.Y);
                            s.WriteLine(GameOn.map.AllMaps[i].MapName);
                            break;
                        }
                    }
                }
                else
                {
                    // With no maps loaded, the absolute position and the hero's own MapName are
                    // written instead.
                    s.WriteLine(hero.Position.X);
                    s.WriteLine(hero.Position.Y);
                    s.WriteLine(hero.MapName);
                }
                // Closing here flushes Hero.sav. Each later file reuses s and is closed right
                // after its lines.
                s.Close();


                //SAVE WEAPONS
                if (hero.Info.EquiptedWeapon[0].weapon != null)
                {
                    // Weapon files hold the type name and a stack count. Non-stacking items
                    // (MaxStack 0 or less) get 1, so LoadHero always finds a number to parse.
                    s = new StreamWriter("Content/Saves/Character" + Slot + "/Weapon1.sav");
                    s.WriteLine(hero.Info.EquiptedWeapon[0].weapon.ToString());
                    if (hero.Info.EquiptedWeapon[0].weapon.MaxStack > 0)
                    {
                        s.WriteLine(hero.Info.EquiptedWeapon[0].weapon.Stack);
                    }
                    else
                    {
                        s.WriteLine(1);
                    }
                    s.Close();
                }

                //SAVE WEAPONS 2
                if (hero.Info.EquiptedWeapon[1].weapon != null)
                {
                    s = new StreamWriter("Content/Saves/Character" + Slot + "/Weapon2.sav");
                    s.WriteLine(hero.Info.EquiptedWeapon[1].weapon.ToString());
                    if (hero.Info.EquiptedWeapon[1].weapon.MaxStack > 0)
                    {
                        s.WriteLine(hero.Info.EquiptedWeapon[1].weapon.Stack);
                    }
                    else
                    {
                        s.WriteLine(1);
                    }
                    s.Close();
                }

                //SAVE ALLITEMS
                for (int a = 0; a < hero.Info.AllItems.Length; a++)
                {
                    if (hero.Info.AllItems[a].item != null)
                    {
                        // Inventory files are named by slot index, e.g. Item7.sav for AllItems[7].
                        // They put the slot's X and Y between type name and stack, and LoadHero
                        // skips those two lines.
                        s = new StreamWriter("Content/Saves/Character" + Slot + "/Item" + a + ".sav");
                        s.WriteLine(hero.Info.AllItems[a].item.ToString());
                        s.WriteLine(hero.Info.AllItems[a].Position.X);
                        s.WriteLine(hero.Info.AllItems[a].Position.Y);
                        if (hero.Info.AllItems[a].item.MaxStack > 0)
                        {
                            s.WriteLine(hero.Info.AllItems[a].item.Stack);
                        }
                        else
                        {
                            s.WriteLine(1);
                        }
                        s.Close();
                    }
                }

                //SAVE ALL EQUIPTEDITEMS
                for (int e = 0; e < hero.Info.EquiptedItems.Length; e++)
                {
                    if (hero.Info.EquiptedItems[e].item != null)
                    {
                        // Same four-line layout as inventory files: type name, slot X, slot Y,
                        // stack.
                        s = new StreamWriter("Content/Saves/Character" + Slot + "/EquiptedItem" + e + ".sav");
                        s.WriteLine(hero.Info.EquiptedItems[e].item.ToString());
                        s.WriteLine(hero.Info.EquiptedItems[e].Position.X);
                        s.WriteLine(hero.Info.EquiptedItems[e].Position.Y);
                        if (hero.Info.EquiptedItems[e].item.MaxStack > 0)
                        {
                            s.WriteLine(hero.Info.EquiptedItems[e].item.Stack);
                        }
                        else
                        {
                            s.WriteLine(1);
                        }
                        s.Close();
                    }
                }

                //SAVE ALL EQUIPTEDARMOR
                for (int e = 0; e < hero.Info.EquiptedArmor.Length; e++)
                {
                    if (hero.Info.EquiptedArmor[e].armor != null)
                    {
                        // Armor uses the same four-line layout, indexed by equipped armor slot.
                        s = new StreamWriter("Content/Saves/Character" + Slot + "/EquiptedArmor" + e + ".sav");
                        s.WriteLine(hero.Info.EquiptedArmor[e].armor.ToString());
                        s.WriteLine(hero.Info.EquiptedArmor[e].Position.X);
                        s.WriteLine(hero.Info.EquiptedArmor[e].Position.Y);
                        if (hero.Info.EquiptedArmor[e].armor.MaxStack > 0)
                        {
                            s.WriteLine(hero.Info.EquiptedArmor[e].armor.Stack);
                        }
                        else
                        {
                            s.WriteLine(1);
                        }
                        s.Close();
                    }
                }
                //SAVE ALL SPELLS
                for (int i = 0; i < hero.Info.EquiptedSpells.Length; i++)
                {
                    if (hero.Info.EquiptedSpells[i].spell != null)
                    {
                        // Spell files hold only the spell's type name, with no stack or position.
                        s = new StreamWriter("Content/Saves/Character" + Slot + "/EquipedSpell" + i + ".sav");
                        s.WriteLine(hero.Info.EquiptedSpells[i].spell.ToString());
                        s.Close();
                    }
                }

                // Archived spells go to SpellN.sav, separate from the equipped spell files.
                for (int i = 0; i < hero.Info.SpellArchive.Length; i++)
                {
                    if (hero.Info.SpellArchive[i].spell != null)
                    {
                        s = new StreamWriter("Content/Saves/Character" + Slot + "/Spell" + i + ".sav");
                        s.WriteLine(hero.Info.SpellArchive[i].spell.ToString());
                        s.Close();
                    }
                }
            }
            catch (Exception) 
            {
            }
        }

        /// <summary>
        /// Rebuilds a hero by reading the slot's files in the order SaveHero wrote them. Hero.sav
        /// must exist, and since nothing here catches, a missing or malformed line makes a read or
        /// parse throw to the caller.
        /// </summary>
        public static Hero LoadHero(int SavingSlot)
        {
            //HERO
            Hero hero = new Hero();
            StreamReader s = new StreamReader("Content/Saves/Character" + SavingSlot + "/Hero.sav");
            string TYPE = s.ReadLine();
            // The type line picks the subclass. A name that matches none keeps the plain Hero
            // created above.
            if (TYPE == "MeltaTix.Thief")
                hero = new Thief();
            else if (TYPE == "MeltaTix.Adventurer")
                hero = new Adventurer();
            else if (TYPE == "MeltaTix.Ranger")
                hero = new Adventurer();
           
            hero.Name = s.ReadLine();
            // Numbers were written with WriteLine's current-culture formatting and are parsed the
            // same way, so the line order must match SaveHero exactly.
            hero.Experiance = int.Parse(s.ReadLine());
            hero.Gold = int.Parse(s.ReadLine());
            hero.MeleeDamage = float.Parse(s.ReadLine());
            hero.Armor = float.Parse(s.ReadLine());
            hero.HPMax = float.Parse(s.ReadLine());
            hero.HP = float.Parse(s.ReadLine());
            hero.RangedDamage = float.Parse(s.ReadLine());
            hero.MovementSpeed = float.Parse(s.ReadLine());
            hero.Stamina = float.Parse(s.ReadLine());
            hero.MagicDamage = float.Parse(s.ReadLine());
            hero.MagicControl = float.Parse(s.ReadLine());
            hero.MagicArmor = float.Parse(s.ReadLine());
            hero.EPMax = float.Parse(s.ReadLine());
            hero.EP = float.Parse(s.ReadLine());
            hero.EPReg = float.Parse(s.ReadLine());
            hero.Str = int.Parse(s.ReadLine());
            hero.Tou = int.Parse(s.ReadLine());
            hero.Agi = int.Parse(s.ReadLine());
            hero.Con = int.Parse(s.ReadLine());
            hero.Int = int.Parse(s.ReadLine());
            hero.Will = int.Parse(s.ReadLine());
            hero.Arrows = int.Parse(s.ReadLine());
            hero.MaxArrows = int.Parse(s.ReadLine());
            // Position is taken as stored, so when maps were present it is the offset inside the
            // map named on the next line, not a world position.
            hero.Position = new Vector2(float.Parse(s.ReadLine()), float.Parse(s.ReadLine()));
            hero.MapName = s.ReadLine();
            s.Close();


            //WEAPON
            if (File.Exists("Content/Saves/Character" + SavingSlot + "/Weapon1.sav"))
            {
                s = new StreamReader("Content/Saves/Character" + SavingSlot + "/Weapon1.sav");
                // The cast expects GetItemData to return a Weapon for the stored type name, and
                // the stack line is then set on the new object.
                hero.Info.EquiptedWeapon[0].weapon = (Weapon)Item.GetItemData(s.ReadLine());
                hero.Info.EquiptedWeapon[0].weapon.Stack = int.Parse(s.ReadLine());
                s.Close();
            }

            if (File.Exists("Content/Saves/Character" + SavingSlot + "/Weapon2.sav"))
            {
                s = new StreamReader("Content/Saves/Character" + SavingSlot + "/Weapon2.sav");
                hero.Info.EquiptedWeapon[1].weapon = (Weapon)Item.GetItemData(s.ReadLine());
                hero.Info.EquiptedWeapon[1].weapon.Stack = int.Parse(s.ReadLine());
                s.Close();
            }

            //ALLITEMS

            for (int i = 0; i < hero.Info.AllItems.Length; i++)
            {
                if (File.Exists("Content/Saves/Character" + SavingSlot + "/Item" + i + ".sav"))
                {
                    s = new StreamReader("Content/Saves/Character" + SavingSlot + "/Item" + i + ".sav");
                    hero.Info.AllItems[i].item = Item.GetItemData(s.ReadLine());
                    // Skips the slot X and Y written by SaveHero, because index i already places
                    // the item back in its slot.
                    s.ReadLine();
                    s.ReadLine();
                    // Fourth line is the stack, with non-stacking items saved as 1.
                    hero.Info.AllItems[i].item.Stack = int.Parse(s.ReadLine());
                    s.Close();
                }
            }

            //EQUIPTED ITEMS
            for (int i = 0; i < hero.Info.EquiptedItems.Length; i++)
            {
                if (File.Exists("Content/Saves/Character" + SavingSlot + "/EquiptedItem" + i + ".sav"))
                {
                    s = new StreamReader("Content/Saves/Character" + SavingSlot + "/EquiptedItem" + i + ".sav");
                    hero.Info.EquiptedItems[i].item = Item.GetItemData(s.ReadLine());
                    s.ReadLine();
                    s.ReadLine();
                    hero.Info.EquiptedItems[i].item.Stack = int.Parse(s.ReadLine());
                    s.Close();
                }
            }
            //EQUIPTEDARMOR
            for (int i = 0; i < hero.Info.EquiptedArmor.Length; i++)
            {
                if (File.Exists("Content/Saves/Character" + SavingSlot + "/EquiptedArmor" + i + ".sav"))
                {
                    s = new StreamReader("Content/Saves/Character" + SavingSlot + "/EquiptedArmor" + i + ".sav");
                    // Same layout as items, with the result cast to Armor.
                    hero.Info.EquiptedArmor[i].armor = (Armor)Item.GetItemData(s.ReadLine());
                    s.ReadLine();
                    s.ReadLine();
                    hero.Info.EquiptedArmor[i].armor.Stack = int.Parse(s.ReadLine());
                    s.Close();
                }
            }
            //SPELL
            for (int i = 0; i < hero.Info.SpellArchive.Length; i++)
            {
                if (File.Exists("Content/Saves/Character" + SavingSlot + "/Spell" + i + ".sav"))
                {
                    s = new StreamReader("Content/Saves/Character" + SavingSlot + "/Spell" + i + ".sav");
                    // Spell files are a single line resolved through Spell.GetSpell.
                    hero.Info.SpellArchive[i].spell = Spell.GetSpell(s.ReadLine());
                    s.Close();
                }
            }
            //EQUIPTED SPELL
            for (int i = 0; i < hero.Info.EquiptedSpells.Length; i++)
            {
                if (File.Exists("Content/Saves/Character" + SavingSlot + "/EquipedSpell" + i + ".sav"))
                {
                    s = new StreamReader("Content/Saves/Character" + SavingSlot + "/EquipedSpell" + i + ".sav");
                    hero.Info.EquiptedSpells[i].spell = Spell.GetSpell(s.ReadLine());
                    s.Close();
                }
            }
            return hero;
        }

        /// <summary>
        /// Deletes a slot's files by fixed names: Hero.sav, two weapon files, two equipped-item and
        /// two equipped-spell files, armor 0 to 2, and Item and Spell 0 to 19. Files outside these
        /// counts, and the folder itself, remain.
        /// </summary>
        public static void DeleteHero(int Slot)
        {
            if (Directory.Exists("Content/Saves/Character" + Slot))
            {
                // File.Delete on a missing file does not throw, so Hero.sav needs no existence
                // check.
                File.Delete("Content/Saves/Character" + Slot + "/Hero.sav");
                if (File.Exists("Content/Saves/Character" + Slot + "/Weapon1.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/Weapon1.sav");
                }
                if (File.Exists("Content/Saves/Character" + Slot + "/Weapon2.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/Weapon2.sav");
                }
                if (File.Exists("Content/Saves/Character" + Slot + "/EquiptedItem0.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/EquiptedItem0.sav");
                }
                if (File.Exists("Content/Saves/Character" + Slot + "/EquiptedItem1.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/EquiptedItem1.sav");
                }
                if (File.Exists("Content/Saves/Character" + Slot + "/EquipedSpell0.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/EquipedSpell0.sav");
                }
                if (File.Exists("Content/Saves/Character" + Slot + "/EquipedSpell1.sav"))
                {
                    File.Delete("Content/Saves/Character" + Slot + "/EquipedSpell1.sav");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (File.Exists("Content/Saves/Character" + Slot + "/EquiptedArmor" + i + ".sav"))
                    {
                        File.Delete("Content/Saves/Character" + Slot + "/EquiptedArmor" + i + ".sav");
                    }
                }
                for (int i = 0; i < 20; i++)
                {
                    if (File.Exists("Content/Saves/Character" + Slot + "/Item" + i + ".sav"))
                    {
                        File.Delete("Content/Saves/Character" + Slot + "/Item" + i + ".sav");
                    }
                }
                for (int i = 0; i < 20; i++)
                {
                    if (File.Exists("Content/Saves/Character" + Slot + "/Spell" + i + ".sav"))
                    {
                        File.Delete("Content/Saves/Character" + Slot + "/Spell" + i + ".sav");
                    }
                }
            }
        }


        //OPTIONS
        public static void SaveOptions(OptionBox Option)
        {
            // Writes six lines: width and height of the selected resolution, then the FullScreen,
            // VerticalFramerate and ShowFps toggles, then the volume. Both load methods read them
            // in this order.
            StreamWriter s = new StreamWriter("Content/Saves/Options.ini");
            //resulution
            s.WriteLine(Option.ScreenResolutionBox.Resolutions[Option.ScreenResolutionBox.SelectedResolutionIndex].X);
            s.WriteLine(Option.ScreenResolutionBox.Resolutions[Option.ScreenResolutionBox.SelectedResolutionIndex].Y);
            s.WriteLine(Option.FullScreen.value.ToString());
            s.WriteLine(Option.VerticalFramerate.value.ToString());
            s.WriteLine(Option.ShowFps.value.ToString());
            s.WriteLine(Option.SoundEffectVolume.Current.ToString());
            s.Close();

            // Converts the stored 0 to 100 volume to the 0 to 1 scale passed to SoundEffect.Play,
            // so 75 becomes 0.75.
            Storage.SoundEffectVolume = Option.SoundEffectVolume.Current / 100f;
        }

        public static void LoadScreenResulution(GraphicsDeviceManager graphics)
        {
            // Reads only the first two lines and applies them at once. Without the file it sets
            // 800x600 but does not call ApplyChanges, leaving that to the caller.
            if (File.Exists("Content/Saves/Options.ini"))
            {
                StreamReader s = new StreamReader("Content/Saves/Options.ini");


                graphics.PreferredBackBufferWidth = int.Parse(s.ReadLine());
                graphics.PreferredBackBufferHeight = int.Parse(s.ReadLine());


                s.Close();

                graphics.ApplyChanges();
            }
            else
            {
                graphics.PreferredBackBufferHeight = 600;
                graphics.PreferredBackBufferWidth = 800;
            }
        }

        public static void LoadOptions(OptionBox Option,GraphicsDeviceManager graphics)
        {
            if (File.Exists("Content/Saves/Options.ini"))
            {
                StreamReader s = new StreamReader("Content/Saves/Options.ini");


                // Sets the preferred size without ApplyChanges, unlike LoadScreenResulution.
                graphics.PreferredBackBufferWidth = int.Parse(s.ReadLine());
                graphics.PreferredBackBufferHeight = int.Parse(s.ReadLine());


                Option.FullScreen.value = bool.Parse(s.ReadLine());
                Option.VerticalFramerate.value = bool.Parse(s.ReadLine());
                Option.ShowFps.value = bool.Parse(s.ReadLine());
                Option.SoundEffectVolume.Current = int.Parse(s.ReadLine());
                s.Close();
            }
            else
            {
                graphics.PreferredBackBufferHeight = 600;
                graphics.PreferredBackBufferWidth = 800;

                // Defaults when no Options.ini exists: windowed, VerticalFramerate on, FPS hidden,
                // full volume.
                Option.FullScreen.value = false;
                Option.VerticalFramerate.value = true;
                Option.ShowFps.value = false;
                Option.SoundEffectVolume.Current = 100;
            }
            // Runs in both branches, so the volume control reflects Current whether it came from
            // the file or the defaults.
            Option.SoundEffectVolume.UpdateTracker();
        }
    }
}
