/*
 * Sorts teams alphabetically by nombre using string CompareTo, returning 1 whenever either team is
 * null.
 */
using System;
using System.Collections.Generic;

namespace Premier_League_Pocket_10
{
    internal class EquipoNombreComparer : IComparer<Equipo>
    {
        public int Compare(Equipo equipo1, Equipo equipo2)
        {
            int rtn = 1;
            if (equipo1 != null && equipo2 != null)
            {
                rtn = equipo1.nombre.CompareTo(equipo2.nombre);
            }
            return rtn;
        }
    }
}
