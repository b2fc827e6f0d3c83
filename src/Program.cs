namespace MeltaTix
{
    static class Program
    {
   

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game once Run returns.
            using (MainGame game = new MainGame())
            {
                // Variable time step, so elapsed time differs between updates.
                game.IsFixedTimeStep = false;
                game.Run();
            }
        }
    }
}
