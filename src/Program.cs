namespace Lab3
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game after Run returns, releasing its resources.
            using (Handball game = new Handball())
            {
                game.Run();
            }
        }
    }
}
