/*
 * Loads a tile map from a text file under Content/Map and keeps its tiles and object tiles split
 * into on-screen and off-screen lists. The constructor reads only the map size; Load re-reads the
 * file and builds tiles, object tiles, allies and a weighted enemy table. Update moves entries
 * between the paired lists against the visible rectangle, so callers can work on the Screen lists
 * alone. MoveCameraTowardsTagret is a separate helper that eases a camera toward a point.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class Map
    {
        public int MapSizeX = 0;
        public int MapSizeY = 0;

        public string MapName = null;

        int TileSize = 50;

        public int RespawnTime = 200;

        public string[] RelatedMaps = new string[4];
        public Rectangle MapRect = new Rectangle(0, 0, 0, 0);
        public List<Tile> AllTiles = new List<Tile>();
        public List<Tile> AllScreenTiles = new List<Tile>();

        public List<ObjectTile> AllObjectTiles = new List<ObjectTile>();
        public List<ObjectTile> AllScreenObjectTiles = new List<ObjectTile>();

        public List<EnemySpawn> AllEnemySpawns = new List<EnemySpawn>();
        public List<Ally> AllAllies = new List<Ally>();
                

        /// <summary>
        /// Running sum of enemy weights; each spawn's EncounterChance is the sum up to and
        /// including it.
        /// </summary>
        public int TotalEnemySpawnRange = 0;
        public bool SpawnEnemies = true;



        public Map(string MapName){

            // An empty name leaves MapName null, so the file path is built with nothing between
            // the folder and the extension.
            if (MapName != string.Empty) {
                this.MapName = MapName;
            }




            System.IO.StreamReader file = new System.IO.StreamReader("Content/Map/" + this.MapName + ".nmap");

            // The first two lines hold width and height in tiles, e.g. 20 and 12 give a 1000 by
            // 600 pixel map.
            this.MapSizeX = int.Parse(file.ReadLine()) * TileSize;
            this.MapSizeY = int.Parse(file.ReadLine()) * TileSize;
            
            MapRect.Width = MapSizeX;
            MapRect.Height = MapSizeY;

            file.Close();
            
        }

        public void Load(ContentManager Content){

           
            if (System.IO.File.Exists("Content/Map/" + this.MapName + ".nmap") ){
                System.IO.StreamReader file = new System.IO.StreamReader("Content/Map/" + this.MapName + ".nmap");

                this.MapSizeX = int.Parse(file.ReadLine()) * TileSize;
                this.MapSizeY = int.Parse(file.ReadLine()) * TileSize;
                for (int i = 0; i < 4; i++) {
                    RelatedMaps[i] = file.ReadLine();
                }
                
                string line;

                List<string> Tiles = new List<string>();
                List<string> Objects = new List<string>();
                List<string> Enemies = new List<string>();
                List<string> Allies = new List<string>();
                
                // After the size and four related-map lines the file is split into sections by the
                // marker lines Objects, Allies and Enemies; the line after Enemies is the respawn
                // time and every remaining line is an enemy entry.
                while ((line = file.ReadLine()) != "Objects"){
                    Tiles.Add(line);
                }
                while ((line = file.ReadLine()) != "Allies") {
                    Objects.Add(line);
                }
                while ((line = file.ReadLine()) != "Enemies") {
                    Allies.Add(line);
                }
                this.RespawnTime = int.Parse(file.ReadLine());

                while ((line = file.ReadLine()) != null) {
                    Enemies.Add(line);
 
                }

                file.Close();


                //Create Grafical Tiles from String list
                for ( int i = 0; i < Tiles.Count; i += 3){
                    // Each tile takes three lines: texture number, x and y in pixels; the tile's
                    // centre Position is the corner plus half a tile, e.g. x 100 becomes 125.
                    Tile temp = new Tile();
                    temp.Gfx = Content.Load<Texture2D>("Terain\\Summer\\" + int.Parse(Tiles[i]));
                    temp.Rect = new Rectangle(int.Parse(Tiles[i + 1]) + MapRect.X, int.Parse(Tiles[i + 2]) + MapRect.Y ,  TileSize, TileSize );
                    temp.Position = new Vector2(temp.Rect.X * TileSize / 50 + TileSize / 2, temp.Rect.Y * TileSize / 50 + TileSize / 2);
                    if (temp.Gfx.Width > 50) temp.IsAnimated = true;
                    this.AllTiles.Add(temp);
                    
                    // Texture number 98 also adds a WaterTile object tile over the same rectangle.
                    if (int.Parse(Tiles[i]) == 98) this.AllObjectTiles.Add(new WaterTile(temp.Rect));

                }

                
                for ( int i = 0; i < Objects.Count; i += 4){
                    // Each object takes four lines: type, x, y, and a text value passed to
                    // EnterTile when the type's walk behaviour is Enter.
                    ObjectTile operate = new ObjectTile(new Rectangle(int.Parse(Objects[i + 1]) + MapRect.X, int.Parse(Objects[i + 2]) + MapRect.Y, 0 , 0), int.Parse(Objects[i]));
                      
                        if (operate.onWalk == ObjectTile.OnWalk.Enter) {
                            EnterTile newEnter = new EnterTile(operate.Rect, Objects[i + 3], int.Parse(Objects[i]));
                            newEnter.Gfx = operate.Gfx;
                            newEnter.Radie = operate.Radie;
                            newEnter.Position = operate.Position;
                            // The EnterTile replaces the generic object but copies the graphic,
                            // radius and position already set on the generic one.
                            operate = newEnter;
                        }
                        if (operate.onWalk == ObjectTile.OnWalk.Square) {
                            // Square objects get 5 pixels trimmed from every side of their
                            // rectangle, making it 10 pixels narrower and shorter.
                            operate.Rect.X += 5;
                            operate.Rect.Y += 5;
                            operate.Rect.Width -= 10;
                            operate.Rect.Height -= 10;
                        }
                    this.AllObjectTiles.Add(operate);

                }

                for (int i = 0; i < Allies.Count; i += 4) {
                    // Each ally takes four lines: type, x, y and a text value; the position is
                    // moved by half a tile to the tile centre.
                    Vector2 Position = new Vector2(float.Parse(Allies[i + 1]) + TileSize / 2 + MapRect.X, float.Parse(Allies[i + 2]) + TileSize / 2 + MapRect.Y);
                    Ally Ally = Ally.GetCharacter(int.Parse(Allies[i]), Allies[i + 3], Position);
                    
                    this.AllAllies.Add(Ally);

                }

                for (int i = 0; i < Enemies.Count; i += 2) {
                    // Each enemy takes two lines, name and weight; weights 30 then 20 give
                    // EncounterChance 30 and 50 and a total range of 50.
                    EnemySpawn SpawnPoint = new EnemySpawn() { enemyName = Enemies[i], EncounterChance = this.TotalEnemySpawnRange + int.Parse(Enemies[i + 1]) };
                    this.TotalEnemySpawnRange += int.Parse(Enemies[i + 1]);
                    AllEnemySpawns.Add(SpawnPoint);
                }
            }
        }

        public static Vector2 MoveCameraTowardsTagret(Vector2 CurrentCamera, Vector2 MovePosition, GameTime gametime) {
            float angle = (float)Math.Atan2(MovePosition.Y - CurrentCamera.Y, MovePosition.X - CurrentCamera.X);
            // The step is the remaining distance times elapsed ms over 160, along the direction to
            // the target, e.g. 160 pixels away and a 16 ms frame moves 16 pixels, a tenth of the
            // gap.
            CurrentCamera += Vector2.Distance(CurrentCamera, MovePosition) * (float)gametime.ElapsedGameTime.TotalMilliseconds / 160f * new Vector2((float)(Math.Cos(angle)), (float)(Math.Sin(angle)));
            return CurrentCamera;
        }      

        public void Update( Vector2 DrawOffset, Rectangle OffsetRect) {  
      
                            
                        
                            // Off-screen tiles are first moved back to AllTiles; the index steps
                            // back after each RemoveAt so the next entry, now at the same index,
                            // is not skipped.
                            for(int i = 0;i<this.AllScreenTiles.Count;i++){
                                if(!OffsetRect.Intersects(this.AllScreenTiles[i].Rect)){
                                    this.AllTiles.Add(this.AllScreenTiles[i]);
                                    this.AllScreenTiles.RemoveAt(i);
                                    i--;
                                }
                            }
                            
                            for(int i = 0;i<this.AllTiles.Count;i++){
                                if(OffsetRect.Intersects(this.AllTiles[i].Rect)){
                                    this.AllScreenTiles.Add(this.AllTiles[i]);
                                    this.AllTiles.RemoveAt(i);
                                    i--;
                                }
                            }
                            
                            
                            for(int i = 0;i<this.AllScreenObjectTiles.Count;i++){
                                if(!OffsetRect.Intersects(this.AllScreenObjectTiles[i].Rect)){
                                    this.AllObjectTiles.Add(this.AllScreenObjectTiles[i]);
                                    this.AllScreenObjectTiles.RemoveAt(i);
                                    i--;
                                }
                            }
                            for(int i = 0;i<this.AllObjectTiles.Count;i++){
                                if(OffsetRect.Intersects(this.AllObjectTiles[i].Rect)){
                                    this.AllScreenObjectTiles.Add(this.AllObjectTiles[i]);
                                    this.AllObjectTiles.RemoveAt(i);
                                    i--;
                                }
                            }
                        }      
         
        
    }
}
