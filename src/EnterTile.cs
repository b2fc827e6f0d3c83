/*
 * Represents a map object that can be entered and owns the inner map shown once it is entered. The
 * constructor sizes the tile from its texture. It then builds and loads the inner map so that the
 * map's bottom edge lines up with the tile's bottom and the map is centered on the tile.
 * LoadInside grows DrawRect step by step to the inner map's size, hands the map to
 * GameOn.map.InsideMap and clears the tile's color. Isloading is true while LoadInside runs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
using System.Threading;

namespace MeltaTix
{
    class EnterTile : ObjectTile
    {
        public Rectangle EnterRect;
        Rectangle OriginalRect;
        public Rectangle DrawRect; 
        public Map map;
        public string NewMap = "HouseShop";
        public bool Isloading = false;
        public EnterTile()
        {
           
        }
        public EnterTile(Rectangle Rect, string NewMap, int Index)
        {
            Layer = 0f;
            // The object index selects the texture file in the summer objects folder, and the
            // rectangle takes that texture's width and height.
            Gfx = Storage.Content.Load<Texture2D>("Terain\\Summer\\Objects\\" + Index);
            Rect.Width = Gfx.Width;
            Rect.Height = Gfx.Height;
            this.Rect = Rect;
            DrawRect = Rect;
            OriginalRect = Rect;
            this.NewMap = NewMap;
            onWalk = OnWalk.Enter;
            Radie = Gfx.Width / 2;
            // Position is the texture's center, which matches the origin that Draw rotates around.
            Position = new Vector2(Rect.X + Gfx.Width / 2,
                                            Rect.Y + Gfx.Height / 2);
            DrawRectangle = new Rectangle(0,0,Gfx.Width,Gfx.Height);
            map = new Map(NewMap);
            // Anchors the inner map to the tile: its bottom matches the tile's bottom and it is
            // centered horizontally on the tile.
            map.MapRect.Y = DrawRect.Bottom - map.MapRect.Height;
            map.MapRect.X = DrawRect.Center.X - map.MapRect.Width/2;
            map.Load(Storage.Content);
            onWalk = OnWalk.Enter;
            // Setting the inner map's screen lists to its full lists makes all of its tiles count
            // as on screen.
            map.AllScreenObjectTiles = map.AllObjectTiles;
            map.AllScreenTiles = map.AllTiles;
            // For object 19, the collision rectangle shrinks by 30 pixels on each side and an
            // entry rectangle is set inside it. EnterRect is built from the unshrunk Rect
            // argument. For every other index, EnterRect keeps its default empty value.
            if (Index == 19)
            {
                this.Rect = new Rectangle(Rect.X + 30, Rect.Y + 50, Rect.Width - 60, Gfx.Height - 60);
                EnterRect = new Rectangle(Rect.X + 120, Rect.Y + 150, Rect.Width - 199, Gfx.Height - 130);
            }
        }
        public override void Draw(SpriteBatch spritebatch, Vector2 DrawOffset, float Zoom)
        {
            // Draws relative to DrawOffset, scaled by Zoom and centered on the screen. It adds 90
            // degrees to Angle and scales the sprite by Size times Zoom.
            if (Gfx != null)
                spritebatch.Draw(Gfx, (Position - DrawOffset) * Zoom + (MainGame.ScreenSize / 2),
                                                         null, Color.White, Angle + MathHelper.ToRadians(90),
                                                         new Vector2(Gfx.Width /2 , Gfx.Height /2 ),
                                                         Size * Zoom, SpriteEffects.None, 0);
        }
        /// <summary>
        /// Blocks the calling thread for the whole growth, sleeping 5 ms on each step.
        /// </summary>
        public void LoadInside()
        {
            Isloading = true;
            float dx = map.MapRect.Width - Gfx.Width;
            float dy = map.MapRect.Height - Gfx.Height;
            // Each step widens and heightens DrawRect by 2 and moves its corner up and left by 1,
            // so it grows evenly around its center. Growing from 200 to a 600 wide map takes 200
            // steps, about one second of sleep.
            while (DrawRect.Width < map.MapRect.Width || DrawRect.Height < map.MapRect.Height)
            {
                Thread.Sleep(5);
                DrawRect.Width += 2;
                DrawRect.Height += 2;
                DrawRect.Y -= 1;
                DrawRect.X -= 1;
                            
                // Capping width and height at the map's size makes the loop end once both
                // dimensions reach it.
                if (DrawRect.Height > map.MapRect.Height)
                    DrawRect.Height = map.MapRect.Height;
                if (DrawRect.Width > map.MapRect.Width)
                    DrawRect.Width = map.MapRect.Width;
                // Keeps DrawRect from moving left of the map's left edge.
                if (DrawRect.X < map.MapRect.X)
                    DrawRect.X = map.MapRect.X;
                if (DrawRect.Y < map.MapRect.Y -780)
                    DrawRect.Y = map.MapRect.Y + 780;

            }
            // The inner map is published only after the growth loop finishes.
            GameOn.map.InsideMap = map;
            // After one 5 ms pause, the color becomes fully transparent black. If alpha is already
            // zero, the loop is skipped.
            while (ObjectColor.A > 0)
            {
                Thread.Sleep(5);
                ObjectColor.A = 0;
                ObjectColor.B = 0;
                ObjectColor.G = 0;
                ObjectColor.R = 0;
            }
            Isloading = false;
        }
    }
}
