/*
 * Screen tests that drive the real main form through Pantalla. Each test first rewrites the shared
 * data files through Pantalla.Datos, and sometimes Resultados, so earlier tests do not affect it.
 * It then opens the form, waits for a given state, taps or drags at fixed 480×640 coordinates, and
 * checks private fields, saved files or pixel colours. The Pintar calls also run each screen's
 * painting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Premier_League_Pocket_10;
using Xunit;

public class PantallasTests
{
    /// <summary>
    /// A row drawn in this colour is the selected one in the language list checks.
    /// </summary>
    static readonly Color blanco = Color.FromArgb(255, 255, 255);

    /// <summary>
    /// Reads back the language number that was actually saved in Equipos10.xml.
    /// </summary>
    static string IdiomaGuardado()
    {
        return System.Xml.Linq.XDocument.Load(Pantalla.Dir + "/Equipos10.xml").Root.Element("Idioma").Element("numero").Value;
    }

    /// <summary>Lyon win 0-2 at Caen (Lisandro twice); Marseille draw 1-1 with Arles.</summary>
    static Pantalla ConResultados()
    {
        Pantalla.Datos(1);
        // Each triple is id, score and goals. In match 2 the local count stays 0 in both entries,
        // so Partido gives both Lisandro goals to the visitor.
        Pantalla.Resultados("1", "1-1", "1-0 Gignac;1-1 Meriem", "2", "0-2", "0-1 Lisandro;0-2 Lisandro");
        return Pantalla.Abrir(Estado.principal);
    }

    [Fact]
    public void PrimerInicioEligeIdiomaYGuardarLoEscribe()
    {
        // -1 means no language has been saved yet, so the form opens on the language screen.
        Pantalla.Datos(-1);
        using (Pantalla p = Pantalla.Abrir(Estado.idioma))
        {
            // The first row starts highlighted. Tapping the second row moves the highlight and
            // switches the texts at once, before anything is saved.
            Assert.Equal(blanco, p.Pintar().GetPixel(400, 90));
            p.Tocar(240, 150);
            Assert.Equal("Guardar", p.Textos.guardar);
            Bitmap b = p.Pintar();
            Assert.Equal(blanco, b.GetPixel(400, 150));
            Assert.NotEqual(blanco, b.GetPixel(400, 90));

            // Tapping the save button writes "1" to the file and goes on to the main screen.
            p.Tocar(240, 540);
            Assert.Equal("1", IdiomaGuardado());
            p.Esperar(Estado.principal);
            Assert.Equal("Primer Puesto", p.Textos.primeraPosicion);
        }
    }

    [Fact]
    public void VolverSinGuardarDevuelveElIdioma()
    {
        // The three-argument Arrastrar sets posIdioma to 1. Leaving with the top-right button
        // without saving restores the saved texts and leaves the file unchanged.
        Pantalla.Datos(1);
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            p.Tocar(390, 30);
            Assert.Equal(Estado.idioma, p.Estado);
            p.Arrastrar(240, 400, 240, 300);
            Assert.Equal(1, p.Campo<int>("posIdioma"));
            p.Tocar(240, 150);
            Assert.Equal("Sauver", p.Textos.guardar);
            p.Pintar();
            p.Tocar(450, 30);
            Assert.Equal(Estado.principal, p.Estado);
            Assert.Equal("Guardar", p.Textos.guardar);
            Assert.Equal("1", IdiomaGuardado());
        }
    }

    [Fact]
    public void PrincipalMuestraLiderPichichiYJornada()
    {
        using (Pantalla p = ConResultados())
        {
            // Lyon have 3 points from the 0-2 win and Marseille 1 from the draw, so Lyon lead the
            // table and Lisandro's 2 goals lead the scorers.
            Assert.Equal("Lyon", p.Campo<Grupo>("clasificacion").equipos[0].nombre);
            Assert.Equal("Lisandro", p.Campo<List<Jugador>>("jugadores")[0].nombreSolo);
            Assert.Equal("07/08/2010", p.Campo<Grupo[]>("jornadas")[p.Campo<int>("jornadaActual")].fecha);
            // no Administrar button but in an administrator build: the top bar shows through
            Assert.Equal(Color.FromArgb(0x7a, 0x14, 0x14), p.Pintar().GetPixel(30, 30));
            // With no administration button drawn, the top-left tap leaves the screen unchanged.
            p.Tocar(30, 30);
            Assert.Equal(Estado.principal, p.Estado);
        }
    }

    [Fact]
    public void AcercaDe()
    {
        // The top-right button toggles between the main screen and the about screen.
        Pantalla.Datos(0);
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            p.Tocar(450, 30);
            Assert.Equal(Estado.acercade, p.Estado);
            p.Pintar();
            p.Tocar(450, 30);
            Assert.Equal(Estado.principal, p.Estado);
        }
    }

    [Fact]
    public void SalirApagaElDirectoYCierra()
    {
        Pantalla.Datos(1);
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            p.Show(); // among the open forms Application.Exit closes, as under Application.Run
            // Opening the live screen and tapping near the top left starts the hilo thread.
            // Confirming exit must stop it, turn events off and dispose the form.
            p.Barra(4);
            p.Tocar(55, 30);
            System.Threading.Thread hilo = p.Campo<System.Threading.Thread>("hilo");
            Assert.True(hilo.IsAlive);
            p.Barra(5);
            Assert.Equal(Estado.salir, p.Estado);
            p.Pintar();
            p.Tocar(240, 320);
            Assert.False(hilo.IsAlive);
            Assert.Equal(EstadoEventos.desactivado, p.Campo<EstadoEventos>("eEventos"));
            Assert.True(p.IsDisposed);
            System.Windows.Forms.Application.DoEvents(); // takes the quit message Application.Exit posts, which would end a later test's message box
        }
    }

    [Fact]
    public void ClasificacionLlevaALaFichaDelClub()
    {
        using (Pantalla p = ConResultados())
        {
            p.Barra(1);
            Assert.Equal(Estado.clasificacion, p.Estado);
            p.Pintar();
            // The first standings row opens Lyon's page. indiceInfo indexes the alphabetical
            // equipos list, not the standings order.
            p.Tocar(240, 140);
            Assert.Equal(Estado.equipos, p.Estado);
            List<Equipo> equipos = p.Campo<List<Equipo>>("equipos");
            Assert.Equal("Lyon", equipos[p.Campo<int>("indiceInfo")].nombre);
            p.Pintar();

            p.Tocar(390, 30);
            Assert.Equal(Estado.clasificacion, p.Estado);
            // Dragging up by 100 pixels scrolls one row, so the same tap opens the second team in
            // the standings.
            p.Arrastrar(240, 400, 240, 300);
            p.Tocar(240, 140);
            Assert.Equal(p.Campo<Grupo>("clasificacion").equipos[1], equipos[p.Campo<int>("indiceInfo")]);
        }
    }

    [Fact]
    public void JornadasDanLaVueltaYElPartidoMuestraGoleadores()
    {
        using (Pantalla p = ConResultados())
        {
            p.Barra(2);
            Assert.Equal(Estado.partidos, p.Estado);
            Assert.Equal(0, p.Campo<int>("indiceJornada"));
            // Rounds wrap: going back from 0 gives 37, the last of 38, and going forward from 37
            // gives 0. A right-to-left swipe moves forward and a left-to-right swipe moves back.
            p.Tocar(30, 30);
            Assert.Equal(37, p.Campo<int>("indiceJornada"));
            p.Pintar();
            p.Tocar(90, 30);
            Assert.Equal(0, p.Campo<int>("indiceJornada"));
            p.Arrastrar(400, 300, 100, 300);
            Assert.Equal(1, p.Campo<int>("indiceJornada"));
            p.Arrastrar(100, 300, 400, 300);
            Assert.Equal(0, p.Campo<int>("indiceJornada"));
            p.Pintar();

            // This row is Caen against Lyon, whose goal string gives Caen no scorers.
            p.Tocar(240, 156);
            Assert.Equal(Estado.partido, p.Estado);
            Partido partido = p.Campo<Grupo>("clasificacion").partidos[p.Campo<int>("indicePartido")];
            Assert.Equal("Caen", partido.local);
            Assert.Empty(partido.golesLocal);
            Assert.Equal(new[] { "Lisandro", "Lisandro" }, partido.golesVisitante.ToArray());
            p.Pintar();
            p.Tocar(30, 30);
            p.Tocar(30, 30);
            // The assertion holds only if the tapped match has index 1, so the second back tap
            // wraps from 0 to the last match.
            Assert.Equal(p.Campo<Grupo>("clasificacion").partidos.Count - 1, p.Campo<int>("indicePartido"));
            p.Pintar();
            p.Tocar(390, 30);
            Assert.Equal(Estado.partidos, p.Estado);
        }
    }

    [Fact]
    public void InfoListaClubesYGoleadores()
    {
        using (Pantalla p = ConResultados())
        {
            p.Barra(3);
            Assert.Equal(Estado.info, p.Estado);
            List<Equipo> equipos = p.Campo<List<Equipo>>("equipos");
            // The first three clubs are AC Arles, Auxerre and Bordeaux. A tap at y 210 opens the
            // third, index 2, and three back taps step 2, 1, 0 and then wrap to the last club.
            Assert.Equal(new[] { "AC Arles", "Auxerre", "Bordeaux" }, equipos.GetRange(0, 3).ConvertAll(e => e.nombre).ToArray());
            p.Pintar();
            p.Tocar(240, 210);
            Assert.Equal(Estado.equipos, p.Estado);
            Assert.Equal(2, p.Campo<int>("indiceInfo"));
            p.Tocar(30, 30);
            p.Tocar(30, 30);
            p.Tocar(30, 30);
            Assert.Equal(equipos.Count - 1, p.Campo<int>("indiceInfo"));
            // Swiping right goes back one more club, to the second-to-last.
            p.Arrastrar(100, 300, 400, 300);
            Assert.Equal(equipos.Count - 2, p.Campo<int>("indiceInfo"));
            p.Pintar();
            p.Tocar(390, 30);
            Assert.Equal(Estado.info, p.Estado);

            // A drag at the top left switches the list to scorers, keyed "name (team)" as
            // Grupo.contarGol builds them.
            p.Arrastrar(90, 30, 91, 31);
            Assert.Equal(EstadoInfo.pichichi, p.Campo<EstadoInfo>("estadoInfo"));
            List<Jugador> jugadores = p.Campo<List<Jugador>>("jugadores");
            Assert.Equal("Lisandro (Lyon)", jugadores[0].nombre);
            Assert.Equal(2, jugadores[0].goles);
            p.Pintar();
        }
    }
}
