namespace Assets.scriptGame
{
    /// <summary>
    /// Turns a square name, or the name of a piece on desk.unitOnDesk, into its rank and file
    /// indexes ("e2" gives x = 1, y = 4); -1 for what is not found.
    /// </summary>
    public class converter
    {
        public static void convert(string point, out int x, out int y)
        {
            find(desk.Points, point, out x, out y);
        }

        public static void convertUnit(string unit, out int x, out int y)
        {
            find(desk.unitOnDesk, unit, out x, out y);
        }

        private static void find(string[,] board, string name, out int x, out int y)
        {
            for (x = 0; x < 8; x++)
                for (y = 0; y < 8; y++)
                    if (name != null && board[x, y] == name)
                        return;
            x = -1;
            y = -1;
        }
    }
}
