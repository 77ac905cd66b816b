/*
 * Holds one set of teams and matches and derives a table and a scorer list from them.
 * procesarPartidos hands each match to every team whose name equals its local or visitante,
 * calcularClasificacion then reorders equipos in place, and procesarJugadores builds a fresh
 * scorer list from the matches' goal lists each time it is called.
 */
using System;
using System.Collections.Generic;

namespace Premier_League_Pocket_10
{
    public class Grupo
    {
        public List<Equipo> equipos;
        public List<Partido> partidos;
        /// <summary>
        /// Stays empty unless a caller assigns it; the tests read a round's date from it.
        /// </summary>
        public string fecha = "";

        public Grupo(string nombre)
        {
            equipos = new List<Equipo>();
            partidos = new List<Partido>();
        }

        public void procesarPartidos()
        {
            foreach (Equipo equipo in equipos)
            {
                foreach (Partido partido in partidos)
                {
                    // Names must match exactly, including case, or the team never receives the
                    // match.
                    if (partido.local.Equals(equipo.nombre) || partido.visitante.Equals(equipo.nombre))
                    {
                        equipo.juega(partido);
                    }
                }
            }
        }

        public void calcularClasificacion()
        {
            // Order is points, then goal difference, then goals scored, all highest first.
            // Example: two teams on 10 points, one at +3 and one at +5, put the +5 team first.
            // List.Sort is not stable, so fully tied teams may come out in any order.
            equipos.Sort(delegate(Equipo equipo1, Equipo equipo2)
            {
                int rtn = equipo2.puntos.CompareTo(equipo1.puntos);
                if (rtn == 0)
                {
                    rtn = (equipo2.golesFavor - equipo2.golesContra).CompareTo(equipo1.golesFavor - equipo1.golesContra);
                }
                if (rtn == 0)
                {
                    rtn = equipo2.golesFavor.CompareTo(equipo1.golesFavor);
                }
                return rtn;
            });
        }

        public List<Jugador> procesarJugadores()
        {
            List<Jugador> jugadores = new List<Jugador>();
            foreach (Partido partido in partidos)
            {
                foreach (string nombre in partido.golesLocal)
                {
                    contarGol(jugadores, nombre, partido.local);
                }
                foreach (string nombre in partido.golesVisitante)
                {
                    contarGol(jugadores, nombre, partido.visitante);
                }
            }
            return jugadores;
        }

        /// <summary>
        /// The key is "name (team)", so the same name on two clubs counts as two scorers. A name
        /// not yet in the list is added without changing goles.
        /// </summary>
        private void contarGol(List<Jugador> jugadores, string nombreSolo, string equipo)
        {
            string nombre = nombreSolo + " (" + equipo + ")";
            foreach (Jugador jugador in jugadores)
            {
                if (jugador.nombre == nombre)
                {
                    jugador.goles++;
                    return;
                }
            }
            Jugador j = new Jugador(nombre);
            j.nombreSolo = nombreSolo;
            j.equipo = equipo;
            jugadores.Add(j);
        }
    }
}
