/*
 * Drives the frmMeterResultados form through its controls: goals are added with the visitor and
 * home buttons, the match is saved with cmdAñadir, then reselected and extended. The test then
 * reads the XML file the form wrote. Pantalla prepares the data directory first, so the form and
 * the final check read the same Partidos10.xml.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Premier_League_Pocket_10;
using Xunit;

public class ResultadosTests
{
    [Fact]
    public void GolesConLosBotonesYAnadirLosEscribe()
    {
        Pantalla.Datos(1);
        Pantalla.Resultados("2", "0-1", "0-1 Lisandro");
        DataSet partidos = new DataSet("Partidos");
        partidos.ReadXml(Pantalla.Dir + "/Partidos10.xml");
        // The form gets the DataSet loaded from that file, together with the directory and the
        // value 1.
        using (frmMeterResultados f = new frmMeterResultados(partidos, Pantalla.Dir, 1))
        {
            f.Show();
            ComboBox partido = (ComboBox)f.Controls["cboPartido"];
            Assert.Equal("Lens - Lyon", partido.Items[2]);
            partido.SelectedIndex = 2;
            ListBox visitante = (ListBox)f.Controls["listVisitante"];
            // The visitor list already offers Lisandro, the scorer recorded for this match.
            Assert.Equal(new object[] { "Lisandro" }, visitante.Items.Cast<object>().ToArray());

            visitante.SelectedIndex = 0;
            ((Button)f.Controls["cmdVisitante"]).PerformClick();
            f.Controls["txtJugador"].Text = "Toto";
            ((Button)f.Controls["cmdLocal"]).PerformClick();
            // After one visitor goal and one home goal the board reads 1-1; the reloaded goal
            // string below shows the order 0-1 Lisandro, then 1-1 Toto.
            Assert.Equal("1-1", f.Controls["lblMarcador"].Text);
            ((CheckBox)f.Controls["cbCompleta"]).Checked = true;
            ((Button)f.Controls["cmdAñadir"]).PerformClick();

            // back to the saved match: its score and goals, and the next goal counts on from them
            partido.SelectedIndex = 0;
            // Switching away and back forces the selection change to reload the saved match.
            partido.SelectedIndex = 2;
            Assert.Equal("0-1 Lisandro;1-1 Toto", f.Controls["txtGoles"].Text);
            f.Controls["txtJugador"].Text = "Toto";
            ((Button)f.Controls["cmdLocal"]).PerformClick();
            // The new home goal counts on from the restored 1-1.
            Assert.Equal("2-1", f.Controls["lblMarcador"].Text);
            ((Button)f.Controls["cmdAñadir"]).PerformClick();
        }

        XElement escrito = XDocument.Load(Pantalla.Dir + "/Partidos10.xml").Root;
        XElement lensLyon = escrito.Elements("Partido").First(p => p.Element("id").Value == "13");
        Assert.Equal("2-1", lensLyon.Element("marcador").Value);
        Assert.Equal("0-1 Lisandro;1-1 Toto;2-1 Toto", lensLyon.Element("goles").Value);
        // Saving also writes the liga's jornadaActual, which is checked here as 2.
        Assert.Equal("2", escrito.Element("liga").Element("jornadaActual").Value);
    }
}
