/*
 * Runs the app's update, start-up, live-events and FTP paths against a Feed fixture shared by the
 * whole class; each test rewrites the feed files before opening a Pantalla. Pantalla.Abrir opens
 * the app in a given state, Barra and Tocar drive it, Avisos collects the notices it shows, and
 * Campo reads its private fields. Results are checked through the leader of the clasificacion and
 * through the files on disk. Because the tests share the feed files and the data directory, each
 * one sets both up again itself.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Premier_League_Pocket_10;
using Xunit;

public class ServidoresTests : IClassFixture<Feed>
{
    readonly Feed feed;

    public ServidoresTests(Feed feed)
    {
        this.feed = feed;
    }

    /// <summary>Puts on the feed the shipped Partidos10.xml with Lyon winning 0-2 at Caen, at this version.</summary>
    void PartidosEnElFeed(string version)
    {
        Pantalla.Datos(1);
        Pantalla.Resultados("2", "0-2", "0-1 Lisandro;0-2 Lisandro");
        // The feed copy carries the 0-2 result and the chosen version number; the second Datos(1)
        // puts the local data back, so only the feed has Lyon's win.
        File.WriteAllText(feed.Fichero("Partidos10.xml"), File.ReadAllText(Pantalla.Dir + "/Partidos10.xml").Replace("<numero>1.0<", "<numero>" + version + "<"));
        Pantalla.Datos(1);
    }

    string Lider(Pantalla p)
    {
        // The leader is the first team of the private clasificacion group.
        return p.Campo<Grupo>("clasificacion").equipos[0].nombre;
    }

    [Fact]
    public void ActualizarTraeLosDatosYAvisaDeNuevaVersion()
    {
        PartidosEnElFeed("1.0");
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            // Before the update the local data still has Marseille on top.
            Assert.Equal("Marseille", Lider(p));
            p.Barra(0);
            Assert.Equal(Estado.actualizar, p.Estado);
            using (Avisos avisos = new Avisos())
            {
                p.Tocar(240, 320);
                Assert.Equal(new[] { p.Textos.actualizado }, avisos.Esperar(1));
            }
            p.Esperar(Estado.principal);
            Assert.Equal("Lyon", Lider(p));
            // The update replaces the local file with the feed's copy, text for text.
            Assert.Equal(File.ReadAllText(feed.Fichero("Partidos10.xml")), File.ReadAllText(Pantalla.Dir + "/Partidos10.xml"));

            // Raising the feed's version to 1.1 while the local copy says 1.0 makes the next
            // update also report a new version.
            File.WriteAllText(feed.Fichero("Partidos10.xml"), File.ReadAllText(feed.Fichero("Partidos10.xml")).Replace("<numero>1.0<", "<numero>1.1<"));
            p.Barra(0);
            using (Avisos avisos = new Avisos())
            {
                p.Tocar(240, 320);
                Assert.Equal(new[] { p.Textos.actualizadoYVersion }, avisos.Esperar(1));
            }
        }
    }

    [Fact]
    public void InicioConDatosRotosLosDescargaDelFeed()
    {
        PartidosEnElFeed("1.0");
        // Unparseable local XML at start-up makes the app take its data from the feed, which puts
        // Lyon on top.
        File.WriteAllText(Pantalla.Dir + "/Partidos10.xml", "<Partidos><Partido>");
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            Assert.Equal("Lyon", Lider(p));
        }
    }

    [Fact]
    public void ActualizarSinRespuestaAvisaYConservaLosDatos()
    {
        File.Delete(feed.Fichero("Partidos10.xml"));
        Pantalla.Datos(1);
        using (Pantalla p = Pantalla.Abrir(Estado.principal))
        {
            p.Barra(0);
            using (Avisos avisos = new Avisos())
            {
                p.Tocar(240, 320);
                // With the feed file gone the update fails and two error notices arrive; the state
                // stays in actualizar and the local file still equals the copy under original.
                Assert.Equal(new[] { p.Textos.errorActualizar, p.Textos.errorActualizar }, avisos.Esperar(2));
            }
            Assert.Equal(Estado.actualizar, p.Estado);
            Assert.Equal(File.ReadAllText(Pantalla.Dir + "/original/Partidos10.xml"), File.ReadAllText(Pantalla.Dir + "/Partidos10.xml"));
        }
    }

    [Fact]
    public void ActualizarTrasUnaDescargaCortadaLaTraeDelEspejo()
    {
        PartidosEnElFeed("1.0");
        // Port 0 lets the system pick a free port, and the proxy address is then built from it.
        TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        new Thread(() => CortarElFeed(proxy)) { IsBackground = true }.Start();
        IWebProxy anterior = WebRequest.DefaultWebProxy;
        // Web requests without a proxy of their own now go through CortarElFeed, which cuts the
        // feed host's answer.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
        try
        {
            using (Pantalla p = Pantalla.Abrir(Estado.principal))
            {
                p.Barra(0);
                using (Avisos avisos = new Avisos())
                {
                    p.Tocar(240, 320);
                    // The cut download raises one error notice; then a mirror serves the data and
                    // the update succeeds.
                    Assert.Equal(new[] { p.Textos.errorActualizar, p.Textos.actualizado }, avisos.Esperar(2));
                }
                p.Esperar(Estado.principal);
                Assert.Equal("Lyon", Lider(p));
            }
        }
        finally
        {
            // Restoring the default proxy keeps later tests off this listener. Stopping the
            // listener makes the blocked AcceptTcpClient throw, which ends the proxy thread.
            WebRequest.DefaultWebProxy = anterior;
            proxy.Stop();
        }
    }

    /// <summary>A proxy that cuts the feed host's answer off mid-download and passes the mirrors' requests on to the stand-in.</summary>
    static void CortarElFeed(TcpListener proxy)
    {
        try
        {
            while (true)
            {
                using (TcpClient cliente = proxy.AcceptTcpClient())
                {
                    byte[] peticion = new byte[8192];
                    // A single Read, of up to 8192 bytes, is taken as the whole request.
                    int n = cliente.GetStream().Read(peticion, 0, peticion.Length);
                    if (Encoding.ASCII.GetString(peticion, 0, n).Contains(".feeds.example/"))
                    {
                        // The chunked reply announces a 0x400-byte (1024) chunk but sends only ten
                        // bytes; disposing the client then closes the connection mid-chunk.
                        byte[] cortada = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n400\r\n<Partidos>");
                        cliente.GetStream().Write(cortada, 0, cortada.Length);
                        continue;
                    }
                    // Other requests are replayed raw to the local server on port 8765, and its
                    // reply is copied back until that server closes.
                    using (TcpClient feed = new TcpClient("127.0.0.1", 8765))
                    {
                        feed.GetStream().Write(peticion, 0, n);
                        feed.GetStream().CopyTo(cliente.GetStream());
                    }
                }
            }
        }
        catch (SocketException)
        {
        }
    }

    [Fact]
    public void DirectoListaEventosAvisaDelGolYDescargaLosPartidos()
    {
        PartidosEnElFeed("1.0");
        // Four events are listed newest first, ne 4 down to 1: a card, two GOL events for Lisandro
        // and a not-started marker.
        File.WriteAllText(feed.Fichero("Eventos10.xml"), "<eventos>" + Evento(4, "TarjetaA", "Toto [Caen]", "0-2", 75) +
            Evento(3, "GOL", "Lisandro (Lyon)", "0-2", 70) + Evento(2, "GOL", "Lisandro (Lyon)", "0-1", 20) + Evento(1, "NoComenzado", "", "0-0", 0) +
            "</eventos>");
        TextWriter consola = Console.Out;
        StringWriter leds = new StringWriter();
        // LED output goes to the console; the synchronized writer serialises writes that come from
        // other threads.
        Console.SetOut(TextWriter.Synchronized(leds));
        try
        {
            using (Pantalla p = Pantalla.Abrir(Estado.principal))
            {
                p.Barra(4);
                Assert.Equal(Estado.live, p.Estado);
                p.Tocar(275, 30);
                p.Tocar(55, 30);
                Assert.Equal(EstadoEventos.activado, p.Campo<EstadoEventos>("eEventos"));
                // Polls up to 100 times at 100 ms, about ten seconds, for the downloaded matches
                // to make Lyon leader.
                for (int i = 0; i < 100 && Lider(p) != "Lyon"; i++)
                {
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal("Lyon", Lider(p));
                Assert.Equal(4, p.Campo<DataSet>("eventosDS").Tables["evento"].Rows.Count);
                p.Pintar();
                // Splitting on the marker and subtracting one counts its occurrences; the two
                // found match the two GOL events.
                Assert.Equal(2, leds.ToString().Split(new[] { "Led 1: On" }, StringSplitOptions.None).Length - 1);

                // A second tap on the same spot switches the events off without leaving the live
                // state.
                p.Tocar(55, 30);
                Assert.Equal(EstadoEventos.desactivado, p.Campo<EstadoEventos>("eEventos"));
                Assert.Equal(Estado.live, p.Estado);
            }
        }
        finally
        {
            Console.SetOut(consola);
        }
    }

    static string Evento(int ne, string tipo, string texto, string marcador, int minuto)
    {
        // The minutes in fechautc are 10 plus half the match minute by integer division, so minute
        // 75 gives 47 and minute 0 gives 10.
        return "<evento><ne>" + ne + "</ne><tevento>" + tipo + "</tevento><ievento>" + texto + "</ievento><local>Caen</local><visitante>Lyon</visitante>" +
            "<marcador>" + marcador + "</marcador><fechautc>07/08/2010 17:" + (10 + minuto / 2) + ":00</fechautc><minuto>" + minuto + "</minuto></evento>";
    }

    [Fact]
    public void ClienteFTPSubeAlServidor()
    {
        Pantalla.Datos(1);
        ClienteFTP cliente = new ClienteFTP();
        cliente.Host = "127.0.0.1:2121";
        cliente.Username = "USUARIO_FTP_3";
        cliente.Password = "CLAVE_FTP_3";
        cliente.Ejecutar_FTP(ClienteFTP.Comando.enviar, Pantalla.Dir + "/Partidos10.xml", Global.dirFTP);
        // The uploaded file lands unchanged at the feed's path.
        Assert.Equal(File.ReadAllText(Pantalla.Dir + "/Partidos10.xml"), File.ReadAllText(feed.Fichero("Partidos10.xml")));

        cliente.Password = "otra";
        // A wrong password makes the upload throw; ThrowsAny accepts any exception type.
        Assert.ThrowsAny<Exception>(() => cliente.Ejecutar_FTP(ClienteFTP.Comando.enviar, Pantalla.Dir + "/Partidos10.xml", Global.dirFTP));
    }
}
