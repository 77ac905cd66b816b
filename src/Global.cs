/*
 * Static settings shared across the app; res is the scale factor that the cells multiply their
 * pixel offsets and pen widths by.
 */
using System.Drawing;

namespace Premier_League_Pocket_10
{
    public class Global
    {
        public static string version = "1.0";
        public static Color colorTitulo = Color.White;
        public static int res = 2;
        public static int invres = 1;
        public static string liga = "Ligue1 Pocket 10";
        public static string dirFTP = "ligue1";
        public static int numJornadas = 38;
    }
}
