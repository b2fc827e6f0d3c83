/*
 * Keeps the map the hero is on, plus up to four loaded neighbours, and merges their visible tiles,
 * object tiles and allies into combined lists. Load builds this set from one map name. Once the
 * hero leaves the current map's rectangle, CheckIfChangeMap makes the neighbour that contains him
 * the new centre and rebuilds the neighbour list, reusing maps that are already loaded. While
 * InsideMap is set, the combined lists come from that map alone and the outdoor maps are not
 * updated.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace MeltaTix
{
    class MapCollection
    {
        public List<Map> AllMaps = new List<Map>(); //AllMaps[0] is the map the hero is on
        public Map InsideMap;
        public Rectangle ExitRect;
        public string MapName;
        public List<Tile> AllScreenTiles = new List<Tile>();
        public List<ObjectTile> AllScreenObjectTiles = new List<ObjectTile>();
        public List<Ally> AllAllies = new List<Ally>();
        ContentManager Content;

        public void Load(ContentManager Content, string MapName)
        {
            this.Content = Content;
            this.MapName = MapName;
            Map map = new Map(MapName);
            map.Load(Content);
            AllMaps = LoadRelated(map, AllMaps);
            UpdateAllies();
        }

        //RelatedMaps[0] north, [1] east, [2] south, [3] west; a name with no file is no map
        List<Map> LoadRelated(Map map, List<Map> OldMaps)
        {
            List<Map> Maps = new List<Map>() { map };
            for (int i = 0; i < 4; i++)
            {
                string Name = map.RelatedMaps[i];
                // A map that is already loaded is the same object reused, so it keeps the MapRect
                // it was placed with; only maps not found are created and placed.
                Map Related = OldMaps.Find(m => m.MapName == Name);
                if (Related == null)
                {
                    if (!System.IO.File.Exists("Content/Map/" + Name + ".nmap")) continue;
                    Related = new Map(Name);
                    // A new neighbour is placed against the current map's rectangle. East starts
                    // at X plus the current width, and west at X minus its own width; north and
                    // south do the same on Y. For example, a 640-wide map at X 0 puts its east
                    // neighbour at X 640.
                    Related.MapRect.X = map.MapRect.X + (i == 1 ? map.MapRect.Width : i == 3 ? -Related.MapRect.Width : 0);
                    Related.MapRect.Y = map.MapRect.Y + (i == 2 ? map.MapRect.Height : i == 0 ? -Related.MapRect.Height : 0);
                    Related.Load(Content);
                }
                Maps.Add(Related);
            }
            return Maps;
        }

        public void CheckIfChangeMap(Hero hero, Rectangle OffsetRect)
        {
            Point Position = new Point((int)hero.Position.X, (int)hero.Position.Y);
            // Nothing changes while the hero is still inside the current map, nor when he is
            // inside none of the loaded maps.
            if (AllMaps[0].MapRect.Contains(Position)) return;
            for (int i = 1; i < AllMaps.Count; i++)
            {
                if (AllMaps[i].MapRect.Contains(Position))
                {
                    MapName = AllMaps[i].MapName;
                    // The list is rebuilt around the new centre, so maps that are not its
                    // neighbours are dropped.
                    AllMaps = LoadRelated(AllMaps[i], AllMaps);
                    UpdateAllies();
                    return;
                }
            }
        }

        public void Update(GameTime gameTime, Vector2 DrawOffset, Rectangle OffsetRect)
        {
            if (InsideMap != null)
            {
                // Indoors, the inside map's own lists are taken as they are; that map is not
                // updated here.
                AllScreenTiles = InsideMap.AllScreenTiles;
                AllScreenObjectTiles = InsideMap.AllScreenObjectTiles;
            }
            else
            {
                List<Tile> Tiles = new List<Tile>();
                List<ObjectTile> Objects = new List<ObjectTile>();
                for (int i = 0; i < AllMaps.Count; i++)
                {
                    // Each map filters its tiles to the screen using the offset before they are
                    // merged.
                    AllMaps[i].Update(DrawOffset, OffsetRect);
                    Tiles.AddRange(AllMaps[i].AllScreenTiles);
                    Objects.AddRange(AllMaps[i].AllScreenObjectTiles);
                }
                AllScreenTiles = Tiles;
                AllScreenObjectTiles = Objects;
            }
            UpdateAllies();
        }

        public void UpdateAllies()
        {
            if (InsideMap != null)
            {
                AllAllies = InsideMap.AllAllies;
                return;
            }
            List<Ally> Allies = new List<Ally>();
            for (int i = 0; i < AllMaps.Count; i++) Allies.AddRange(AllMaps[i].AllAllies);
            AllAllies = Allies;
        }
    }
}
