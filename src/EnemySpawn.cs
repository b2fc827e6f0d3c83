/*
 * Pairs an enemy name with an encounter chance. Each read of enemy looks the name up again through
 * Enemy.GetEnemy.
 */
using Microsoft.Xna.Framework;
namespace MeltaTix
{
    class EnemySpawn
    {
        public string enemyName;
        public Enemy enemy
        {
            get
            {
                return Enemy.GetEnemy(enemyName);
            }
        }
        public int EncounterChance = 0;
        public EnemySpawn()
        {
        
        }
    }
}
