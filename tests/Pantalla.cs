using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Premier_League_Pocket_10;

/// <summary>
/// The real frmPrincipal, driven as a user drives it: mouse events at the buttons' places,
/// each screen painted into a bitmap. Works on its own copies of the data files.
/// </summary>
public class Pantalla : frmPrincipal
{
    public static readonly string Dir = Path.GetDirectoryName(typeof(frmPrincipal).Assembly.Location);

    /// <summary>Puts back the shipped data files, with the language saved as idioma (-1: none yet).</summary>
    public static void Datos(int idioma)
    {
        File.Copy(Dir + "/original/Partidos10.xml", Dir + "/Partidos10.xml", true);
        XDocument equipos = XDocument.Load(Dir + "/original/Equipos10.xml");
        equipos.Root.Element("Idioma").Element("numero").Value = "" + idioma;
        equipos.Save(Dir + "/Equipos10.xml");
    }

    /// <summary>Gives the matches with these ids a result: id, marcador, goles, ...</summary>
    public static void Resultados(params string[] datos)
    {
        XDocument partidos = XDocument.Load(Dir + "/Partidos10.xml");
        foreach (XElement p in partidos.Root.Elements("Partido"))
        {
            for (int i = 0; i < datos.Length; i += 3)
            {
                if (p.Element("id").Value == datos[i])
                {
                    p.Element("marcador").Value = datos[i + 1];
                    p.Element("goles").Value = datos[i + 2];
                    p.Element("parte").Value = "Final";
                }
            }
        }
        partidos.Save(Dir + "/Partidos10.xml");
    }

    public static Pantalla Abrir(Estado esperado)
    {
        Pantalla p = new Pantalla();
        p.ClientSize = new Size(480, 640);
        p.Esperar(esperado);
        return p;
    }

    public T Campo<T>(string nombre)
    {
        return (T)typeof(frmPrincipal).GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
    }

    public Estado Estado { get { return Campo<Estado>("estado"); } }

    public Idioma Textos { get { return Campo<Idioma>("idioma"); } }

    public void Esperar(Estado esperado)
    {
        for (int i = 0; i < 200 && Estado != esperado; i++)
        {
            Thread.Sleep(100);
        }
        Thread.Sleep(100);
        Xunit.Assert.Equal(esperado, Estado);
    }

    MouseEventArgs Raton(int x, int y)
    {
        return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
    }

    public void Tocar(int x, int y)
    {
        OnMouseDown(Raton(x, y));
        OnMouseUp(Raton(x, y));
    }

    public void Arrastrar(int x1, int y1, int x2, int y2)
    {
        OnMouseDown(Raton(x1, y1));
        OnMouseMove(Raton(x2, y2));
        OnMouseUp(Raton(x2, y2));
    }

    /// <summary>Bottom bar: 0 Update, 1 Standings, 2 Matchdays, 3 Info, 4 Live, 5 Exit.</summary>
    public void Barra(int boton)
    {
        Arrastrar(40 + 80 * boton, 610, 41 + 80 * boton, 611);
    }

    public Bitmap Pintar()
    {
        Bitmap imagen = new Bitmap(480, 640);
        using (Graphics g = Graphics.FromImage(imagen))
        {
            OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, 480, 640)));
        }
        return imagen;
    }
}
