/*
 * Holds a player's name, team and goal tally; a new player starts with one goal.
 */
namespace Premier_League_Pocket_10
{
    public class Jugador
    {
        public string nombre;

        public int goles;

        public string nombreSolo;

        public string equipo;

        public Jugador(string nombre)
        {
            this.nombre = nombre;
            this.goles = 1;
        }
    }
}
