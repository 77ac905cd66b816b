/*
 * Form for entering match results into a DataSet that holds a "Partido" table and a "liga" table.
 * Picking a round fills cboPartido and the parallel partidosJornada list. On the first fill only,
 * every row's goal string is parsed into goleadores, which feeds the scorer pick lists for the
 * selected match. The local and visitor buttons raise lblMarcador and append "score name" entries
 * to txtGoles. cmdAñadir writes both back to the row and saves the whole DataSet as
 * Partidos10.xml, and menuItem2 sends that file to three FTP hosts.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Configuration;

namespace Premier_League_Pocket_10
{
    public partial class frmMeterResultados : Form
    {
        /// <summary>
        /// Passed in by the caller and changed in place, so the caller's DataSet sees every result
        /// written here.
        /// </summary>
        private DataSet partidos;
        private string path;
        /// <summary>
        /// Kept in step with lblMarcador, and rebuilt from it whenever a match is selected or a
        /// result is saved.
        /// </summary>
        private int golesLocal;
        private int golesVisitante;

        /// <summary>
        /// Scorers of all rounds, built once while the constructor runs and not updated when new
        /// goals are saved.
        /// </summary>
        private List<Jugador> goleadores;
        private int numeroJugadores;
        /// <summary>
        /// Item i here is the match shown as item i of cboPartido; cmdAñadir and
        /// cboPartido_SelectedIndexChanged index both by the same number.
        /// </summary>
        private List<Partido> partidosJornada;

        /// <summary>
        /// Es para que no se carguen de nuevo los goles en la SelectedIndexChange, pues la primera vez se carga en el constructor
        /// </summary>
        private bool golesCargados;

        /// <summary>
        /// The round shown is one past the jornada argument, so 3 opens round 4.
        /// </summary>
        public frmMeterResultados(DataSet partidos, string path, int jornada)
        {
            InitializeComponent();
            goleadores = new List<Jugador>();
            this.path = path;
            this.partidos = partidos;
            nudJornada.Value = jornada+1;
            golesLocal = 0;
            golesVisitante = 0;
            numeroJugadores = 0;
            // golesCargados becomes true only after the first fill, so later round changes rebuild
            // the match list without adding goals to goleadores again.
            golesCargados = false;
            actualizarPartidos();
            golesCargados = true;

        }

        public void actualizarPartidos()
        {
           
            cboPartido.Items.Clear();
            int numPartidos = partidos.Tables["Partido"].Rows.Count;
            partidosJornada = new List<Partido>();
            for (int i = 0; i < numPartidos; i++)
            {
                // Matches rows by comparing the jornada column as text with the up-down value, for
                // example "4" with "4".
                if (partidos.Tables["Partido"].Rows[i]["jornada"].ToString() == nudJornada.Value.ToString())
                {
                    cboPartido.Items.Add(partidos.Tables["Partido"].Rows[i]["local"].ToString() + " - " + partidos.Tables["Partido"].Rows[i]["visitante"].ToString());
                    // Only teams, marcador, goles and round are kept. The other fields are blank,
                    // and marcador must be "-" or "a-b" for Partido's constructor.
                    partidosJornada.Add(new Partido("0", partidos.Tables["Partido"].Rows[i]["local"].ToString(),
                        partidos.Tables["Partido"].Rows[i]["visitante"].ToString(),
                        partidos.Tables["Partido"].Rows[i]["marcador"].ToString(),
                        partidos.Tables["Partido"].Rows[i]["goles"].ToString(), "", "", "", "",(int)nudJornada.Value));
                }
                // This sits outside the round check, so on the first fill the goals of every row
                // in every round are loaded.
                if (!golesCargados)
                {
                    string goles = partidos.Tables["Partido"].Rows[i]["goles"].ToString();
                    cargarJugadores(goles, partidos.Tables["Partido"].Rows[i]["local"].ToString(), partidos.Tables["Partido"].Rows[i]["visitante"].ToString());
                }
            }
        }

        /// <summary>
        /// Splits goles on ';' by hand. Each entry longer than 3 characters is compared with the
        /// entry before it, starting from "0-0". A string that begins with ';' ends the loop at
        /// once, and the whole remainder is treated as the last entry.
        /// </summary>
        private void cargarJugadores(string goles, string local, string visitante)
        {
            string aux;
            string anterior = "0-0";
            while (goles.IndexOf(";") > 0)
            {
                aux = goles.Substring(0, goles.IndexOf(";"));
                if (aux.Length > 3)
                {
                    procesarGol(aux, anterior, local, visitante);
                }

                // anterior moves on even past short entries, so the next goal is compared with
                // whatever came just before it.
                anterior = aux;
                goles = goles.Substring(goles.IndexOf(";") + 1);
                
            }
            aux = goles;
            
            if (aux.Length > 3)
            {
                procesarGol(aux, anterior, local, visitante);
                
            }
        }

        /// <summary>
        /// Gives the goal to the visitor when the first character of the score is unchanged from
        /// the previous entry, and to the local team otherwise. Example: previous "1-0", entry "1-1
        /// Meriem", same '1', so the visitor scores. Previous "1-1", entry "2-1 Gignac", so the
        /// local team scores. The name starts at character 4, after a "d-d " prefix.
        /// </summary>
        private void procesarGol(string gol, string golAnterior, string local, string visitante)
        {
            string equipo = local;
            if (int.Parse(gol.Substring(0, 1)) == int.Parse(golAnterior.Substring(0, 1)))
            {
                equipo = visitante;
            }
            string nombre = gol.Substring(4) + " (" + equipo + ")";
            string nombreSolo = gol.Substring(4);
            bool existe = false;
            // The loop does not stop at a match, so every entry with the same key is incremented.
            for (int i = 0; i < goleadores.Count; i++)
            {
                
                if (goleadores[i].nombre == nombre)
                {
                    existe = true;
                    goleadores[i].goles=goleadores[i].goles+1;
                    
                    
                   
                }
                
            }
            
            if (!existe)
            {
                Jugador j = new Jugador(nombre);
                j.nombreSolo = nombreSolo;
                j.equipo = equipo;
                // A new scorer starts from the count Jugador gives it, plus this goal.
                j.goles=j.goles+1;
                goleadores.Add(j);
                numeroJugadores++;
            }
        }
        private void nudJornada_ValueChanged(object sender, EventArgs e)
        {
            actualizarPartidos();
        }

        /// <summary>
        /// Finds the row whose round and "local - visitante" text equal the form's, and stores the
        /// entered score and goal string. If no row matches, nothing changes, but the file is still
        /// written.
        /// </summary>
        private void cmdAñadir_Click(object sender, EventArgs e)
        {
            int numPartidos = partidos.Tables["Partido"].Rows.Count;

            for (int i = 0; i < numPartidos; i++)
            {
                if (partidos.Tables["Partido"].Rows[i]["jornada"].ToString() == nudJornada.Value.ToString() &&
                    partidos.Tables["Partido"].Rows[i]["local"].ToString() + " - " + partidos.Tables["Partido"].Rows[i]["visitante"].ToString() == cboPartido.Text)
                {
                    partidos.Tables["Partido"].Rows[i]["marcador"] = lblMarcador.Text;
                    partidos.Tables["Partido"].Rows[i]["goles"] = txtGoles.Text;
                    // Replaces the cached match at the combo's index so that reselecting it shows
                    // what was just saved.
                    partidosJornada[cboPartido.Items.IndexOf(cboPartido.Text)] = new Partido("0", partidos.Tables["Partido"].Rows[i]["local"].ToString(),
                        partidos.Tables["Partido"].Rows[i]["visitante"].ToString(), lblMarcador.Text, txtGoles.Text, "", "", "", "", (int)nudJornada.Value);

                    
                }
            }
            if (cbCompleta.Checked)
            {
                // Sets the first liga row's jornadaActual to the round shown.
                partidos.Tables["liga"].Rows[0]["jornadaActual"] = nudJornada.Value.ToString();
            }
            // Overwrites Partidos10.xml under path with the whole DataSet, every round included.
            partidos.WriteXml(path + "/Partidos10.xml");
            // Clears the entry fields so the next match starts at 0-0. goleadores is left as it
            // was.
            txtGoles.Text = "";
            lblMarcador.Text = "0-0";
            golesLocal = 0;
            golesVisitante = 0;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {

            // Each host gets its own client and try block, so a failed upload is reported and the
            // next host is still tried. Logins come from the usuarioFTPn and claveFTPn settings,
            // and the file goes to Global.dirFTP.
            ClienteFTP clienteFTP = new ClienteFTP();
            clienteFTP.Host = "ftp.nortesoft.example";
            clienteFTP.Username = ConfigurationManager.AppSettings["usuarioFTP1"];
            clienteFTP.Password = ConfigurationManager.AppSettings["claveFTP1"];
            try
            {
                clienteFTP.Ejecutar_FTP(ClienteFTP.Comando.enviar, path + "/Partidos10.xml", Global.dirFTP);
                MessageBox.Show("Subido Correctamente a nortesoft");
            }
            catch
            {
                MessageBox.Show("Error subiendo al FTP de nortesoft");
            }

            clienteFTP = new ClienteFTP();
            clienteFTP.Host = "ftp.sitiodos.example";
            clienteFTP.Username = ConfigurationManager.AppSettings["usuarioFTP2"];
            clienteFTP.Password = ConfigurationManager.AppSettings["claveFTP2"];
            try
            {
                clienteFTP.Ejecutar_FTP(ClienteFTP.Comando.enviar, path + "/Partidos10.xml", Global.dirFTP);
                MessageBox.Show("Subido Correctamente a telefonica");
            }
            catch
            {
                MessageBox.Show("Error subiendo al FTP teelfonica");
            }

            clienteFTP = new ClienteFTP();
            clienteFTP.Host = "webs.ono.com";
            clienteFTP.Username = ConfigurationManager.AppSettings["usuarioFTP3"];
            clienteFTP.Password = ConfigurationManager.AppSettings["claveFTP3"];
            try
            {
                clienteFTP.Ejecutar_FTP(ClienteFTP.Comando.enviar, path + "/Partidos10.xml", Global.dirFTP);
                MessageBox.Show("Subido Correctamente a ono");
            }
            catch
            {
                MessageBox.Show("Error subiendo al FTP ono");
            }
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmdLocal_Click(object sender, EventArgs e)
        {
            // A label reading "0-0" means nothing has been entered yet, so txtGoles is replaced
            // instead of extended.
            if (lblMarcador.Text == "0-0")
            {
                golesLocal++;
                lblMarcador.Text = golesLocal + "-" + golesVisitante;
                // The scorer name comes from txtJugador if it has text, and that field is then
                // cleared. Otherwise the selected listLocal entry is used, and if none is selected
                // the name is left blank.
                if (txtJugador.Text == "")
                {
                    if (listLocal.SelectedIndex != -1)
                    {
                        txtGoles.Text = lblMarcador.Text + " " + listLocal.Items[listLocal.SelectedIndex];
                    }
                    else
                    {
                        txtGoles.Text = lblMarcador.Text + " ";
                    }
                }
                else
                {
                    txtGoles.Text = lblMarcador.Text + " " + txtJugador.Text;
                    txtJugador.Text = "";
                }
            }
            else
            {
                // Example: score 1-0 with "Gignac" typed gives the label "2-0" and adds ";2-0
                // Gignac" to txtGoles.
                golesLocal++;
                lblMarcador.Text = golesLocal + "-" + golesVisitante;

                if (txtJugador.Text == "")
                {
                    if (listLocal.SelectedIndex != -1)
                    {
                        txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " " + listLocal.Items[listLocal.SelectedIndex];
                    }
                    else
                    {
                        txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " ";
                    }
                }
                else
                {
                    txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " " + txtJugador.Text;
                    txtJugador.Text = "";
                }
            }
        }

        /// <summary>
        /// Mirrors cmdLocal_Click but raises only golesVisitante. The local digit stays the same,
        /// which is how Partido and procesarGol tell that a goal belongs to the visitor.
        /// </summary>
        private void cmdVisitante_Click(object sender, EventArgs e)
        {
            if (lblMarcador.Text == "0-0")
            {
                golesVisitante++;
                lblMarcador.Text = golesLocal + "-" + golesVisitante;
                if (txtJugador.Text == "")
                {
                    if (listVisitante.SelectedIndex != -1)
                    {
                        txtGoles.Text = lblMarcador.Text + " " + listVisitante.Items[listVisitante.SelectedIndex];
                    }
                    else
                    {
                        txtGoles.Text = lblMarcador.Text + " ";
                    }
                }
                else
                {
                    txtGoles.Text = lblMarcador.Text + " " + txtJugador.Text;
                    txtJugador.Text = "";
                }
            }
            else
            {
                golesVisitante++;
                lblMarcador.Text = golesLocal + "-" + golesVisitante;

                if (txtJugador.Text == "")
                {
                    if (listVisitante.SelectedIndex != -1)
                    {
                        txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " " + listVisitante.Items[listVisitante.SelectedIndex];
                    }
                    else
                    {
                        txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " ";
                    }
                }
                else
                {
                    txtGoles.Text = txtGoles.Text + ";" + lblMarcador.Text + " " + txtJugador.Text;
                    txtJugador.Text = "";
                }
            }
        }

        private void cboPartido_SelectedIndexChanged(object sender, EventArgs e)
        {
            while (listVisitante.Items.Count > 0) listVisitante.Items.RemoveAt(0);
            while (listLocal.Items.Count > 0) listLocal.Items.RemoveAt(0);

            // Both lists are already empty, so an empty selection leaves the form with no
            // suggestions.
            if (cboPartido.SelectedIndex == -1) return;

            string partido = cboPartido.Text;
            // Splits at the first " - ", so a team name that itself contains " - " would be split
            // in the wrong place.
            int separador = partido.IndexOf(" - ");
            if (separador < 0) return;
            string equipo1 = partido.Substring(0, separador);
            string equipo2 = partido.Substring(separador + 3);

           
            // Fills each pick list with the known scorers of that team, as loaded when the form
            // opened.
            for (int i = 0; i < goleadores.Count; i++)
            {
                if (goleadores[i].equipo == equipo1)
                {
                    listLocal.Items.Add(goleadores[i].nombreSolo);
                }

                if (goleadores[i].equipo == equipo2)
                {
                    listVisitante.Items.Add(goleadores[i].nombreSolo);
                }
            }

            // Loads the stored goal string and score at the selected index, so later button
            // presses extend them.
            txtGoles.Text = partidosJornada[cboPartido.SelectedIndex].goles;
            lblMarcador.Text = partidosJornada[cboPartido.SelectedIndex].resultado;
            // "-" marks an unplayed match; showing "0-0" makes the next button press start a new
            // goal list.
            if (lblMarcador.Text == "-") lblMarcador.Text = "0-0";
            // golLocal and golVisit come from Partido's parse, and both are 0 for "-".
            golesLocal = partidosJornada[cboPartido.SelectedIndex].golLocal;
            golesVisitante = partidosJornada[cboPartido.SelectedIndex].golVisit;
        }
    }
}
