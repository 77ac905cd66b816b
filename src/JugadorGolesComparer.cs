using System;
using System.Collections.Generic;

namespace Premier_League_Pocket_10
{
    /// <summary>
    /// Sorts players by goals in descending order by comparing the second player to the first;
    /// returns 1 if either is null.
    /// </summary>
    internal class JugadorGolesComparer : IComparer<Jugador>
    {
        public int Compare(Jugador jugador1, Jugador jugador2)
		{
			int rtn = 1;
			if (jugador1 != null && jugador2 != null)
			{
				rtn = jugador2.goles.CompareTo(jugador1.goles);
			}
			return rtn;
		}
    }
}
