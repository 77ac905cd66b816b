/*
 * Holds a team's descriptive data, with two images loaded from file paths, and accumulates its
 * standings from matches passed to juega. Each call with a played match adds one game, the goals
 * scored and conceded, and the result. A win scores 3 points, a draw 1 and a loss 0. The counters
 * start at zero and only juega changes them, so each match must be passed once.
 */
using System;
using System.Drawing;

namespace Premier_League_Pocket_10
{
    public class Equipo
    {
        public string nombre;
        public Image bandera;
        public Image plantilla;
        public string year;
        public string estadio;

        /// <summary>
        /// Accumulated totals that stay at zero until juega runs. Passing the same match twice
        /// counts it twice.
        /// </summary>
        public int puntos;
        public int jugados;
        public int victorias;
        public int empates;
        public int derrotas;
        public int golesFavor;
        public int golesContra;
        public string ligas;
        public string copas;
        public string champions;
        public string uefas;

        public Equipo(string nombre, string pathBandera, string pathPlantilla, string year, string estadio,
            string ligas, string copas, string champions, string uefas)
        {
            this.nombre = nombre;
            this.bandera = new Bitmap(pathBandera);
            this.plantilla = new Bitmap(pathPlantilla);
            this.year = year;
            this.estadio = estadio;
            this.ligas = ligas;
            this.copas = copas;
            this.champions = champions;
            this.uefas = uefas;
        }

        public void juega(Partido partido)
        {
            // A result of "-" marks an unplayed match, which changes nothing.
            if (!partido.resultado.Equals("-"))
            {
                jugados++;
                int local = partido.golLocal;
                int visit = partido.golVisit;
                // The home and away sides are checked separately, so a match where neither name
                // equals nombre counts as played but adds no goals or result.
                if (partido.local.Equals(nombre))
                {
                    golesFavor += local;
                    golesContra += visit;
                    if (local > visit)
                    {
                        victorias++;
                        puntos += 3;
                    }
                    if (local < visit)
                    {
                        derrotas++;
                    }
                    if (local == visit)
                    {
                        empates++;
                        puntos++;
                    }
                }
                // Example: the team is away in a 2-1 match. It gets 1 goal for and 2 against,
                // derrotas rises by 1, and it scores no points.
                if (partido.visitante.Equals(nombre))
                {
                    golesFavor += visit;
                    golesContra += local;
                    if (local < visit)
                    {
                        victorias++;
                        puntos += 3;
                    }
                    if (local > visit)
                    {
                        derrotas++;
                    }
                    if (local == visit)
                    {
                        empates++;
                        puntos++;
                    }
                }
            }
        }
    }
}
