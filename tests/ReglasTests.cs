/*
 * Checks the league rules on Grupo: procesarPartidos turns final scores into each Equipo's
 * tallies, calcularClasificacion reorders the equipos list, and procesarJugadores collects scorers
 * from the goal strings. Each test builds its own Grupo from the Club and Jugado helpers, so no
 * state is shared between tests.
 */
using System.IO;
using Premier_League_Pocket_10;
using Xunit;

public class ReglasTests
{
    static Equipo Club(string nombre)
    {
        string dir = Path.GetDirectoryName(typeof(Grupo).Assembly.Location);
        // Both image paths point at files beside the built assembly; the remaining six texts are
        // left empty.
        return new Equipo(nombre, dir + "/imagenes/equipos/lyon.png", dir + "/imagenes/estadios/e_lyon.png", "", "", "", "", "", "");
    }

    static Partido Jugado(string local, string visitante, string marcador, string goles)
    {
        // Every match is built as Final with id 0; only the teams, score and goal string vary.
        return new Partido("0", local, visitante, marcador, goles, "Final", "", "", "", 1);
    }

    [Fact]
    public void VictoriaEmpateYPartidoSinJugar()
    {
        Grupo g = new Grupo("Clasificacion");
        Equipo a = Club("A"), b = Club("B"), c = Club("C");
        g.equipos.Add(a);
        g.equipos.Add(b);
        g.equipos.Add(c);
        g.partidos.Add(Jugado("A", "B", "2-1", ""));
        g.partidos.Add(Jugado("B", "A", "1-1", ""));
        // A score of "-" marks an unplayed match, so A and B finish with two games each and this
        // third match adds nothing.
        g.partidos.Add(Jugado("A", "B", "-", ""));
        g.procesarPartidos();

        // For A, 3 points for the 2-1 win plus 1 for the draw gives 4; goals for are 2+1, goals
        // against 1+1.
        Assert.Equal(new[] { 4, 2, 1, 1, 0, 3, 2 }, new[] { a.puntos, a.jugados, a.victorias, a.empates, a.derrotas, a.golesFavor, a.golesContra });
        Assert.Equal(new[] { 1, 2, 0, 1, 1, 2, 3 }, new[] { b.puntos, b.jugados, b.victorias, b.empates, b.derrotas, b.golesFavor, b.golesContra });
        Assert.Equal(0, c.jugados);
    }

    [Fact]
    public void ClasificacionDesempataPorDiferenciaYGolesAFavor()
    {
        Grupo g = new Grupo("Clasificacion");
        // Teams are added out of order, so only the sort can produce the expected ranking.
        foreach (string n in new[] { "D", "C", "B", "A", "E" })
        {
            g.equipos.Add(Club(n));
        }
        g.partidos.Add(Jugado("A", "E", "3-0", ""));
        g.partidos.Add(Jugado("B", "E", "4-1", ""));
        g.partidos.Add(Jugado("C", "E", "1-0", ""));
        g.partidos.Add(Jugado("D", "E", "0-0", ""));
        g.procesarPartidos();
        g.calcularClasificacion();

        // A, B and C each have 3 points. B and A tie on a +3 difference, and B goes first with 4
        // goals for against 3. C follows at +1, then D with 1 point, and E last.
        Assert.Equal("B A C D E", string.Join(" ", g.equipos.ConvertAll(e => e.nombre)));
    }

    [Fact]
    public void GolesDeCadaEquipoYGoleadoresDeVariosPartidos()
    {
        // Each goal entry is the score after that goal, so the side whose count rose scored it:
        // 0-1 and 2-2 are away goals for Zeta, and 1-1 and 2-1 are home goals for Uno.
        Partido p = Jugado("A", "B", "2-2", "0-1 Zeta;1-1 Uno;2-1 Uno;2-2 Zeta");
        Assert.Equal(new[] { "Uno", "Uno" }, p.golesLocal.ToArray());
        Assert.Equal(new[] { "Zeta", "Zeta" }, p.golesVisitante.ToArray());

        Grupo g = new Grupo("Clasificacion");
        g.partidos.Add(p);
        // Here A is away, so 1-1 Uno adds to Uno (A), while 1-0 Zeta goes to C's Zeta, who counts
        // apart from B's.
        g.partidos.Add(Jugado("C", "A", "1-1", "1-0 Zeta;1-1 Uno"));
        var jugadores = g.procesarJugadores();

        // Scorers are keyed by name plus team: Uno (A) reaches 2+1=3, Zeta (B) has 2 and Zeta (C)
        // has 1.
        Assert.Equal(3, jugadores.Count);
        Jugador uno = jugadores.Find(j => j.nombre == "Uno (A)");
        Assert.Equal(3, uno.goles);
        Assert.Equal("Uno", uno.nombreSolo);
        Assert.Equal(2, jugadores.Find(j => j.nombre == "Zeta (B)").goles);
        Assert.Equal("C", jugadores.Find(j => j.nombre == "Zeta (C)").equipo);
    }
}
