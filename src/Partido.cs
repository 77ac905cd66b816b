/*
 * Turns one fixture's text fields into numbers and scorer lists. A resultado of "a-b" gives
 * golLocal and golVisit, and "-" leaves both at 0. Each ';'-separated goal entry "a-b name" goes
 * to golesLocal when its local count rose since the previous entry, and to golesVisitante
 * otherwise. Example: "1-0 Gignac;1-1 Meriem" puts Gignac in local (1 > 0) and Meriem in visitor
 * (1 is not > 1).
 */
using System;
using System.Collections.Generic;

namespace Premier_League_Pocket_10
{
    public class Partido
    {
        public string local;
        public string visitante;
        public string resultado;
        public string goles;
        public string parte;
        public string hora;
        public string fecha;
        public int jornada;

        public int golLocal;
        public int golVisit;
        public List<String> golesLocal = new List<String>();
        public List<String> golesVisitante = new List<String>();

        public Partido(string id, string local, string visitante, string resultado, string goles,
            string parte, string hora, string fecha, string tarjetas, int jornada)
        {
            this.local = local;
            this.visitante = visitante;
            this.resultado = resultado;
            this.goles = goles;
            this.parte = parte;
            this.hora = hora;
            this.fecha = fecha;
            this.jornada = jornada;

            // Any other resultado must contain a hyphen with digits on both sides, or int.Parse or
            // Substring throws.
            if (!resultado.Equals("-"))
            {
                golLocal = int.Parse(resultado.Substring(0, resultado.IndexOf("-")));
                golVisit = int.Parse(resultado.Substring(resultado.IndexOf("-") + 1));
            }

            //"1-0 Nombre;1-1 Nombre;2-1 Nombre": el gol es del local si su contador sube
            int anterior = 0;
            foreach (string gol in goles.Split(';'))
            {
                // Skips empty pieces and entries with no room for a name, such as "" or "1-0".
                if (gol.Length <= 3)
                {
                    continue;
                }
                int marcadorLocal = int.Parse(gol.Substring(0, gol.IndexOf("-")));
                // The name is everything after the first space; "2-1 Jean Paul" gives "Jean Paul".
                string nombre = gol.Substring(gol.IndexOf(" ") + 1);
                if (marcadorLocal > anterior)
                {
                    golesLocal.Add(nombre);
                }
                else
                {
                    golesVisitante.Add(nombre);
                }
                anterior = marcadorLocal;
            }
        }
    }
}
