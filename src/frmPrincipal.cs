/*
 * Runs a touch-driven football league viewer as a single full-screen form. The field estado picks
 * which screen is painted and which buttons receive pointer input. A 50 ms UI timer invalidates
 * the form, and the paint handler renders the chosen screen into an off-screen bitmap before
 * copying it to the window. Loading runs on a separate thread started from a one-shot threading
 * timer: cargarDatos parses the teams and matches XML files, builds standings, rounds and scorer
 * lists in locals, and assigns them to fields only once parsing succeeds. While live mode is on, a
 * background thread polls an events feed from up to three sources, swaps the new event set in
 * under cerrojoEventos, starts a matches reload when new events appear and fires the goal alert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Net;
using System.Threading;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Media;
using System.Xml;

using OpenNETCF.WindowsCE.Notification;

namespace Premier_League_Pocket_10
{
    public class frmPrincipal : Form
    {
        /// <summary>
        /// Import of the platform's idle-timer reset function from the device core library.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern void SystemIdleTimerReset();

        /// <summary>
        /// Compared against Modo.administrador to decide whether the admin button is drawn and
        /// reacts, and whether the live poll status text is shown.
        /// </summary>
        private Modo modo = Modo.normal;
        /// <summary>
        /// Divisor applied to every image's pixel size: 1 on double-density layouts and 2 on
        /// single-density ones. An asset 60 pixels wide is drawn 60 pixels wide at res 2 and 30 at
        /// res 1. The constructor overwrites it from Global.
        /// </summary>
        private int invres = 1;
        /// <summary>
        /// Multiplier from logical layout units to screen pixels. Every hard-coded coordinate in
        /// the painting and button code is written for a 240-unit-wide space and multiplied by
        /// this. The constructor overwrites it from Global.
        /// </summary>
        private int res = 2;
        /// <summary>
        /// Logical screen size in layout units, not pixels. The constructor replaces the height
        /// according to the detected device height, and the bottom bar always sits 30 units above
        /// it.
        /// </summary>
        private int anchoPantalla = 240;
        private int altoPantalla = 320;
        /// <summary>
        /// Shared alignment objects, configured once in the constructor and passed to DrawString so
        /// text is centred, right-aligned or left-aligned on the given x coordinate.
        /// </summary>
        private StringFormat sfCentrado = new StringFormat();
        private StringFormat sfDerecha = new StringFormat();
        private StringFormat sfIzquierda = new StringFormat();
        /// <summary>
        /// Row count and row height, in logical units, for the match list of a round. Rows start at
        /// 30 and must end above the bottom bar: 30 + 32 * 8 = 286, which fits under 290 on a
        /// 320-unit screen.
        /// </summary>
        private int numeroCeldas = 8;
        private int anchoCelda = 32;
        /// <summary>
        /// Standings rows start lower, at 50, to leave room for the column headers drawn at 35.
        /// With 6 rows, 50 + 40 * 6 = 290 reaches exactly the bottom bar on a 320-unit screen.
        /// </summary>
        private int numeroCeldasClasificacion = 6;
        private int anchoCeldaClasificacion = 40;
        /// <summary>
        /// Row count and height for the live events list. The same value, 30, is also the drag
        /// distance in raw pixels that scrolls that list by one event.
        /// </summary>
        private int numeroCeldasEvento = 8;
        private int anchoCeldaEvento = 30;
        /// <summary>
        /// Language list geometry. The save button is placed just below the last row using these
        /// two values, so they must be final before crearBotones runs.
        /// </summary>
        private int numeroCeldasIdioma = 7;
        private int anchoCeldaIdioma = 30;
        /// <summary>
        /// Shared by the teams list and the scorers list; both cell arrays are built with this
        /// count and height.
        /// </summary>
        private int numeroCeldasEquipo = 8;
        private int anchoCeldaEquipo = 30;
        /// <summary>
        /// Status text built by the live poll thread: a timestamp of the last parsed feed followed
        /// by a source tag, or a dot for each failed round. It is drawn only in administrator mode.
        /// </summary>
        private String ultimaActualizacion = "";
        #region Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fires every 50 ms on the UI thread and triggers a repaint, so it paces both the screen
        /// refresh and the live tab animation.
        /// </summary>
        private System.Windows.Forms.Timer timerPrincipal;

        /// <summary>
        /// Holds every translatable UI string. establecerIdioma switches its contents, and team
        /// names are translated through it while data is loading.
        /// </summary>
        private Idioma idioma;

        /// <summary>
        /// Current screen. Button callbacks, the mouse handlers and the loading thread write it;
        /// the paint and mouse handlers read it to dispatch.
        /// </summary>
        private Estado estado;

        /// <summary>
        /// Screen that opened the team or match detail view. volverEquipos_BotonUp reads it to
        /// return to the standings or the info list.
        /// </summary>
        private Estado estadoAnterior;

        /// <summary>
        /// Set only by a manual update. It tells the next cargarDatos run to jump to the current
        /// round and to show the update message, after which it is cleared.
        /// </summary>
        private bool actualizado;

        private String path;

        /// <summary>
        /// Off-screen bitmap the size of the client area, created on the first paint and reused
        /// every frame so the window is updated in one copy.
        /// </summary>
        private Bitmap backBuffer;

        /// <summary>
        /// Colour key shared by all DrawImage calls. Pure black pixels in every asset are left
        /// undrawn, so the assets use black as their transparent colour.
        /// </summary>
        private ImageAttributes transparent;

        private Image fondo;

        private Image fondo1;

        /// <summary>
        /// Frame counter for the loading-screen dots, cycling 0 to 3 with one step per paint.
        /// </summary>
        private int cargando = 0;

        /// <summary>
        /// Pointer anchor, set on press and moved forward after each scroll or swipe step, so each
        /// further step needs another full threshold of travel.
        /// </summary>
        private int punteroX;

        private int punteroY;

        /// <summary>
        /// Reusable row objects. Each paint refills the visible rows from the data instead of
        /// creating new cells, and MouseUp uses the same bounds to hit-test taps.
        /// </summary>
        private Celda[] celdas;

        private CeldaClasificacion[] celdasClasificacion;

        private CeldaEvento[] celdasEvento;

        /// <summary>
        /// Index of the first event row shown on the live screen. Each fresh feed resets it to 0,
        /// and the scroll handler clamps it.
        /// </summary>
        private int indiceEvento;

        private CeldaIdioma[] celdasIdioma;

        /// <summary>
        /// Language currently applied. This may be an unsaved preview chosen by tapping on the
        /// language screen.
        /// </summary>
        private int indiceIdioma;

        /// <summary>
        /// Last saved language. volver_BotonUp reverts to it, and guardar_BotonUp compares against
        /// it to decide whether data must be reloaded.
        /// </summary>
        private int idiomaAnterior;

        /// <summary>
        /// First language shown in the scrolled language list, kept between 0 and the number of
        /// languages minus the number of rows.
        /// </summary>
        private int posIdioma;

        private CeldaEquipo[] celdasEquipo;

        /// <summary>
        /// Built with the same count and geometry as celdasEquipo; the paint and scroll code bound
        /// it by celdasEquipo.Length.
        /// </summary>
        private CeldaPichichi[] celdasPichichi;

        /// <summary>
        /// Scroll offset shared by the teams tab and the scorers tab. Both tab callbacks reset it
        /// to 0, so an offset valid for one list is never carried into the other.
        /// </summary>
        private int posEquipo;

        /// <summary>
        /// Matches document as last loaded. It is also handed to the admin editor and read for its
        /// Version table after a manual update.
        /// </summary>
        private DataSet partidosDS;

        /// <summary>
        /// Matches in file order. When a match is tapped, indicePartido is chosen as an index into
        /// this array, and cargarDatos uses null here to recognise the first load.
        /// </summary>
        private Partido[] partidos;

        private int numeroPartidos;

        /// <summary>
        /// Teams document, kept so guardarConfig can write the chosen language back into the same
        /// file.
        /// </summary>
        private DataSet equiposDS;

        /// <summary>
        /// Teams sorted by name. The info list, the team detail screen and the flag lookups all
        /// index or search this list, not the standings order.
        /// </summary>
        private List<Equipo> equipos;

        private int numeroEquipos;

        /// <summary>
        /// Index into equipos of the team shown on the detail screen; paging wraps it at both ends.
        /// </summary>
        private int indiceInfo;

        private DataSet eventosDS;

        /// <summary>
        /// Guards swaps and reads of eventosDS between the poll thread and the UI thread.
        /// </summary>
        private object cerrojoEventos = new object();

        /// <summary>
        /// Whether live polling is on. The poll loop uses it as its stop condition, and cargarDatos
        /// uses it to keep the user on the current screen during background reloads.
        /// </summary>
        private EstadoEventos eEventos;

        /// <summary>
        /// True once the current press has produced a scroll or swipe step. MouseUp treats the
        /// gesture as a tap only while this stays false.
        /// </summary>
        private bool movimiento;

        /// <summary>
        /// Poll thread, started by activaEventos and aborted by desactivaEventos.
        /// </summary>
        private Thread hilo;

        /// <summary>
        /// One-shot timer that starts a data load; a new one replaces it each time a reload is
        /// scheduled.
        /// </summary>
        private System.Threading.Timer timerCarga;

        /// <summary>
        /// Six tab buttons along the bottom, in the order update, standings, rounds, info, live,
        /// exit. The mouse handlers rely on these indices to keep the current screen's tab pressed.
        /// </summary>
        private Boton[] barraInferior;

        private Boton volver;
        private Boton acercade;

        private Boton opciones;

        private Boton administrar;
        private Boton actualizar;
        private Boton salir;

        private Boton anterior;

        private Boton siguiente;

        private Boton donar;

        private Boton guardar;

        private Boton live;
        private Boton sonido;
        private Boton vibracion;

        private Boton equipo;
        private Boton pichichi;

        private Boton volverPartidos;
        private Boton volverEquipos;
        /// <summary>
        /// Which tab of the info screen is shown, teams or top scorers.
        /// </summary>
        private EstadoInfo estadoInfo;

        private Image logo;

        /// <summary>
        /// Group holding all teams and all matches. Its first team is drawn under the first-place
        /// label on the main screen.
        /// </summary>
        private Grupo clasificacion;

        /// <summary>
        /// First standings row shown, clamped between 0 and the team count minus the visible rows.
        /// </summary>
        private int posClasificacion;

        /// <summary>
        /// One group per round, with index 0 for round 1. Each holds that round's matches and its
        /// date text.
        /// </summary>
        private Grupo[] jornadas;

        /// <summary>
        /// Round shown on the rounds screen. It is 0-based, wraps at both ends and is displayed as
        /// indiceJornada + 1.
        /// </summary>
        private int indiceJornada;

        /// <summary>
        /// First match row shown within the current round.
        /// </summary>
        private int posJornada;

        /// <summary>
        /// Flag images and display names in the same order as the cases of establecerIdioma, so one
        /// index selects the flag, the name and the language.
        /// </summary>
        private Image[] banderas;

        private String[] idiomas;

        private Image eventoGol;

        private Image eventoNoComenzado;
        private Image eventoPrimerTiempo;
        private Image eventoDescanso;
        private Image eventoSegundoTiempo;
        private Image eventoFinal;

        private Image eventoTarjetaA;
        private Image eventoTarjetaAR;
        private Image eventoTarjetaR;

        private Image eventoProrroga;
        private Image eventoPenaltis;

        /// <summary>
        /// Goal sound and a short confirmation sound, both preloaded in the constructor.
        /// </summary>
        private SoundPlayer reproductor;
        private SoundPlayer reproductorBip;

        /// <summary>
        /// Alert mode combining the sound and vibration switches; avisarGol reads it.
        /// </summary>
        private EstadoAviso eAviso;

        /// <summary>
        /// LED number 1 of this device is switched on and off to produce the vibration pulses.
        /// </summary>
        private Led vib;

        /// <summary>
        /// Event number of the newest event in the previous feed. New rows are the ones above the
        /// row carrying this number.
        /// </summary>
        private int ultimoEvento;

        /// <summary>
        /// Kickoff, in local time, of the first match in file order that lies in the future (or of
        /// the last match). offsetProximoPartido holds its index.
        /// </summary>
        private DateTime proximoPartido;

        private int offsetProximoPartido;

        /// <summary>
        /// Index of the match shown on the detail screen; paging wraps it over
        /// clasificacion.partidos.
        /// </summary>
        private int indicePartido;

        private Image valrinor;

        private Image chin;

        private Image ivan;

        private Image barra;

        private Image info;

        private Image Ihora;

        /// <summary>
        /// Hour offset read from the teams file and added to every feed time before the conversion
        /// to local time.
        /// </summary>
        private int offsetzona;

        /// <summary>
        /// offsetzona expressed in ticks. One hour is 36,000,000,000 ticks of 100 ns, so an offset
        /// of 2 becomes 72,000,000,000 ticks.
        /// </summary>
        private long offsetTotal;

        /// <summary>
        /// Vertical scroll of the team detail page in pixels. It is 0 or negative, and
        /// pintarEquipos applies its lower bound.
        /// </summary>
        private int desplazamientoY;

        /// <summary>
        /// Tick counter from 0 to 15 for the live tab animation, halved to pick one of the eight
        /// frames.
        /// </summary>
        private int posAnimacion;

        /// <summary>
        /// Players after sorting with JugadorGolesComparer. The first entry is what the main screen
        /// shows under the top-scorer label.
        /// </summary>
        private List<Jugador> jugadores;

        /// <summary>
        /// 0-based index of the first round that still has an unplayed match. The main screen shows
        /// its date.
        /// </summary>
        private int jornadaActual;

        /// <summary>
        /// Consecutive failed loads; the fourth failure ends the application.
        /// </summary>
        private int numeroIntentos;
        #endregion

        /// <summary>
        /// Disposes the designer container when called from Dispose(), then lets the base form
        /// release itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the repaint timer and the paint and mouse handlers. The constructor reads
        /// ClientSize.Height right after this runs, so the size and window state set here are in
        /// effect when the layout is chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrincipal));
            this.timerPrincipal = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            this.timerPrincipal.Interval = 50;
            this.timerPrincipal.Tick += new System.EventHandler(this.timerPrincipal_Tick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(480, 612);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "frmPrincipal";
            this.Text = "League Pocket 10";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmPrincipal_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmPrincipal_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmPrincipal_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmPrincipal_MouseMove);
            this.ResumeLayout(false);
        }

        #region Constructores
        /// <summary>
        /// The setup order matters. InitializeComponent must run before the client height is read.
        /// The layout values must be final before buttons and cells are built, because both compute
        /// their positions from them. The timers start last, so no paint or load runs before the
        /// images and arrays exist.
        /// </summary>
        public frmPrincipal()
        {
            idioma = new Idioma();
            // In this state the paint handler draws the loading screen. After a successful load,
            // cargarDatos replaces it with the main or language screen.
            estado = Estado.carga;
            actualizado = false;

            sfCentrado.Alignment = StringAlignment.Center;
            sfDerecha.Alignment = StringAlignment.Far;
            sfIzquierda.Alignment = StringAlignment.Near;

            InitializeComponent();

            // Picks the logical height, row counts and density from the physical client height. At
            // 640 pixels high with res 2, the logical height is 320 and the bottom bar sits at
            // (320 - 30) * 2 = 580 pixels. A height not listed keeps the fields' initial values,
            // and res and invres then take whatever Global already holds.
            int alto = ClientSize.Height;
            // 800 pixels at double density gives a 400-unit screen. Ten match rows end at 30 + 32
            // * 10 = 350, below the bar at 370, and eight standings rows end exactly at 370.
            if (alto == 800)
            {
                this.numeroCeldasEvento = 10;
                this.numeroCeldasIdioma = 9;
                this.numeroCeldasEquipo = 10;
                this.numeroCeldasClasificacion = 8;
                this.numeroCeldas = 10;
                this.altoPantalla = 400;
                this.anchoPantalla = 240;
                Global.invres = 1;
                Global.res = 2;
            }
            // 854 pixels at double density gives 427 units. Eleven match rows end at 382, below
            // the bar at 397.
            if (alto == 854)
            {
                this.numeroCeldasEvento = 11;
                this.numeroCeldasIdioma = 10;
                this.numeroCeldasEquipo = 11;
                this.numeroCeldasClasificacion = 8;
                this.numeroCeldas = 11;
                this.altoPantalla = 427;
                this.anchoPantalla = 240;
                Global.invres = 1;
                Global.res = 2;
            }
            // 400 pixels at single density uses the same logical layout as the 800-pixel case, but
            // with res 1 and images halved.
            if (alto == 400)
            {
                this.numeroCeldasEvento = 10;
                this.numeroCeldasIdioma = 9;
                this.numeroCeldasEquipo = 10;
                this.numeroCeldasClasificacion = 8;
                this.numeroCeldas = 10;
                this.altoPantalla = 400;
                this.anchoPantalla = 240;
                Global.invres = 2;
                Global.res = 1;
            }
            if (alto == 640)
            {
                this.numeroCeldasEvento = 8;
                this.numeroCeldasIdioma = 7;
                this.numeroCeldasEquipo = 8;
                this.numeroCeldasClasificacion = 6;
                this.numeroCeldas = 8;
                this.altoPantalla = 320;
                this.anchoPantalla = 240;
                Global.invres = 1;
                Global.res = 2;
            }
            if (alto == 320)
            {
                this.numeroCeldasEvento = 8;
                this.numeroCeldasIdioma = 7;
                this.numeroCeldasEquipo = 8;
                this.numeroCeldasClasificacion = 6;
                this.numeroCeldas = 8;
                this.altoPantalla = 320;
                this.anchoPantalla = 240;
                Global.invres = 2;
                Global.res = 1;
            }
            // Every later pixel computation uses these copies, so they must be set before
            // crearBotones and crearCeldas.
            this.res = Global.res;
            this.invres = Global.invres;
            // Directory of the running assembly; every image, sound and data file is resolved
            // relative to it.
            path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            
            fondo = new Bitmap(path + "/imagenes/fondo.png");
            fondo1 = new Bitmap(path + "/imagenes/fondo1.png");
            // Flag order must match idiomas, establecerIdioma and the locale codes in abrirDonar.
            banderas = new Image[21];
            banderas[0] = new Bitmap(path + "/imagenes/idiomas/ingles.png");
            banderas[1] = new Bitmap(path + "/imagenes/idiomas/espanol.png");
            banderas[2] = new Bitmap(path + "/imagenes/idiomas/frances.png");
            banderas[3] = new Bitmap(path + "/imagenes/idiomas/aleman.png");
            banderas[4] = new Bitmap(path + "/imagenes/idiomas/neerlandes.png");
            banderas[5] = new Bitmap(path + "/imagenes/idiomas/portugues.png");
            banderas[6] = new Bitmap(path + "/imagenes/idiomas/hungaro.png");
            banderas[7] = new Bitmap(path + "/imagenes/idiomas/brasileno.png");
            banderas[8] = new Bitmap(path + "/imagenes/idiomas/polaco.png");
            banderas[9] = new Bitmap(path + "/imagenes/idiomas/checo.png");
            banderas[10] = new Bitmap(path + "/imagenes/idiomas/serbio.png");
            banderas[11] = new Bitmap(path + "/imagenes/idiomas/italiano.png");
            banderas[12] = new Bitmap(path + "/imagenes/idiomas/ruso.png");
            banderas[13] = new Bitmap(path + "/imagenes/idiomas/croata.png");
            banderas[14] = new Bitmap(path + "/imagenes/idiomas/griego.png");
            banderas[15] = new Bitmap(path + "/imagenes/idiomas/noruego.png");
            banderas[16] = new Bitmap(path + "/imagenes/idiomas/chino.png");
            banderas[17] = new Bitmap(path + "/imagenes/idiomas/danes.png");
            banderas[18] = new Bitmap(path + "/imagenes/idiomas/gallego.png");
            banderas[19] = new Bitmap(path + "/imagenes/idiomas/catalan.png");
            banderas[20] = new Bitmap(path + "/imagenes/idiomas/euskera.png");

            // Names shown in the language list. Some are assembled from character codes, and the
            // index order matches banderas.
            idiomas = new String[21];
            idiomas[0] = "English";
            idiomas[1] = "Espa"+ (char)241 +"ol";
            idiomas[2] = "Fran" + (char)231 + "ais";
            idiomas[3] = "Deutsch";
            idiomas[4] = "Nederlandse";
            idiomas[5] = "Português";
            idiomas[6] = "Magyar";
            idiomas[7] = "Portugu" + (char)234 + "s Brasil";
            idiomas[8] = "Polski";
            idiomas[9] = "Čeština";
            idiomas[10] = "Српски";
            idiomas[11] = "Italiano";
            idiomas[12] = "Русский";
            idiomas[13] = "Hrvatska";
            idiomas[14] = "Ελληνικά";
            idiomas[15] = "Norwegian";
            idiomas[16] = (char)20013 +""+ (char)25991 +"";
            idiomas[17] = "Dansk";
            idiomas[18] = "Galego";
            idiomas[19] = "Català";
            idiomas[20] = "Euskera";

            // Icons for live event types; pintarLive chooses one by the tevento column.
            eventoGol = new Bitmap(path + "/imagenes/eventos/gol.png");
            eventoNoComenzado = new Bitmap(path + "/imagenes/eventos/esperando.png");
            eventoPrimerTiempo = new Bitmap(path + "/imagenes/eventos/primer.png");
            eventoDescanso = new Bitmap(path + "/imagenes/eventos/descanso.png");
            eventoSegundoTiempo = new Bitmap(path + "/imagenes/eventos/segundo.png");
            eventoFinal = new Bitmap(path + "/imagenes/eventos/final.png");
            eventoTarjetaA = new Bitmap(path + "/imagenes/eventos/amarilla.png");
            eventoTarjetaR = new Bitmap(path + "/imagenes/eventos/roja.png");
            eventoTarjetaAR = new Bitmap(path + "/imagenes/eventos/amariroja.png");
            eventoProrroga = new Bitmap(path + "/imagenes/eventos/prorroga.png");
            eventoPenaltis = new Bitmap(path + "/imagenes/eventos/penaltis.png");
            
            valrinor = new Bitmap(path + "/imagenes/nosotros/valrinor.png");
            chin = new Bitmap(path + "/imagenes/nosotros/torlarex.png");
            ivan = new Bitmap(path + "/imagenes/nosotros/ivan.png");

            barra = new Bitmap(path + "/imagenes/barra.png");
            info = new Bitmap(path + "/imagenes/info_ppal.png");
            logo = new Bitmap(path + "/imagenes/logo.png");

            // No goal alert fires until the sound or vibration switch is turned on.
            eAviso = EstadoAviso.nada;

            // Load reads each file up front, so later Play calls do not wait for file access.
            reproductor = new SoundPlayer(path + "/sonidos/gol.wav");
            reproductor.Load();
            reproductorBip = new SoundPlayer(path + "/sonidos/bip.wav");
            reproductorBip.Load();

            vib = new Led();

            // Live polling starts off. The empty DataSet gives the live screen and its scroll
            // handler an object to read before any feed arrives.
            eEventos = EstadoEventos.desactivado;
            eventosDS = new DataSet("eventos");

            // Buttons are built first, then cells; both read altoPantalla, res and the row counts
            // decided above.
            crearBotones();
            crearCeldas();

            // The one-shot timer has due time 0 and period -1. It fires once immediately on a pool
            // thread, and onTimerCarga starts the loading thread from there.
            timerPrincipal.Enabled = true;
            timerCarga = new System.Threading.Timer(new TimerCallback(onTimerCarga), this, 0, -1);
        }

        /// <summary>
        /// Builds every button once; the current screen decides which ones are drawn and fed
        /// pointer events. Several buttons share a position, such as the back buttons and the
        /// language button 60 units from the right edge, because they never appear on the same
        /// screen.
        /// </summary>
        public void crearBotones()
        {
            // Tabs sit 40 units apart on the row 30 units above the bottom. At res 2 on a 320-unit
            // screen they are at x 0, 80, 160, 240, 320 and 400, with y 580.
            barraInferior = new Boton[6];
            barraInferior[0] = new Boton(this.path + "/imagenes/botones/actualizar.png", this.path + "/imagenes/botones/actualizarP.png", 0, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[0].BotonMove += new EventHandler(actualizar_BotonMove);
            barraInferior[1] = new Boton(this.path + "/imagenes/botones/clasificacion.png", this.path + "/imagenes/botones/clasificacionP.png", 40 * this.res, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[1].BotonMove += new EventHandler(clasificacion_BotonMove);
            barraInferior[2] = new Boton(this.path + "/imagenes/botones/jornadas.png", this.path + "/imagenes/botones/jornadasP.png", 80 * this.res, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[2].BotonMove += new EventHandler(partidos_BotonMove);
            barraInferior[3] = new Boton(this.path + "/imagenes/botones/info.png", this.path + "/imagenes/botones/infoP.png", 120 * this.res, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[3].BotonMove += new EventHandler(info_BotonMove);
            barraInferior[4] = new Boton(this.path + "/imagenes/botones/live.png", this.path + "/imagenes/botones/liveP.png", 160 * this.res, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[4].BotonMove += new EventHandler(live_BotonMove);
            // Eight frames for the live tab, in normal and pressed form. timerPrincipal_Tick
            // advances the frame index while polling is on.
            Image[] img = { new Bitmap(path + "/imagenes/botones/animacion/live1.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live2.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live3.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live4.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live5.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live6.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live7.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live8.png")};
            Image[] imgP = { new Bitmap(path + "/imagenes/botones/animacion/live1p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live2p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live3p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live4p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live5p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live6p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live7p.png"),
                              new Bitmap(path + "/imagenes/botones/animacion/live8p.png")};
            barraInferior[4].animacion = img;
            barraInferior[4].animacionPulsado = imgP;
            barraInferior[5] = new Boton(this.path + "/imagenes/botones/salir.png", this.path + "/imagenes/botones/salirP.png", 200 * this.res, (this.altoPantalla - 30) * this.res, TipoBoton.check);
            barraInferior[5].BotonMove += new EventHandler(salir_BotonMove);

            // The back-to-main button sits 30 units from the right edge; screen titles are centred
            // in the space to its left.
            volver = new Boton(this.path + "/imagenes/botones/principal.png", this.path + "/imagenes/botones/principalP.png", (this.anchoPantalla - 30) * this.res, 0, TipoBoton.normal);
            volver.BotonUp += new EventHandler(volver_BotonUp);

            volverPartidos = new Boton(this.path + "/imagenes/botones/atras.png", this.path + "/imagenes/botones/atrasP.png", (this.anchoPantalla - 60) * this.res, 0, TipoBoton.normal);
            volverPartidos.BotonUp += new EventHandler(volverPartidos_BotonUp);

            volverEquipos = new Boton(this.path + "/imagenes/botones/atras.png", this.path + "/imagenes/botones/atrasP.png", (this.anchoPantalla - 60) * this.res, 0, TipoBoton.normal);
            volverEquipos.BotonUp += new EventHandler(volverEquipos_BotonUp);

            acercade = new Boton(this.path + "/imagenes/botones/acerca.png", this.path + "/imagenes/botones/acercaP.png", (this.anchoPantalla - 30) * this.res, 0, TipoBoton.normal);
            acercade.BotonUp += new EventHandler(acercade_BotonUp);

            opciones = new Boton(this.path + "/imagenes/botones/idioma.png", this.path + "/imagenes/botones/idiomaP.png", (this.anchoPantalla - 60) * this.res, 0, TipoBoton.normal);
            opciones.BotonUp += new EventHandler(opciones_BotonUp);

            administrar = new Boton(this.path + "/imagenes/botones/administrar.png", this.path + "/imagenes/botones/administrarP.png", 0, 0, TipoBoton.normal);
            administrar.BotonUp += new EventHandler(administrar_BotonUp);

            // The large update and exit buttons share one spot. With res 2 the x is (240 - 75) * 2
            // / 2 = 165 pixels, which centres a span 75 units wide on the 480-pixel width.
            actualizar = new Boton(this.path + "/imagenes/botones/actualizarG.png", this.path + "/imagenes/botones/actualizarGP.png", (this.anchoPantalla - 75) * this.res / 2, (this.altoPantalla - 75) * this.res / 2, TipoBoton.normal);
            actualizar.BotonUp += new EventHandler(actualizar_BotonUp);

            salir = new Boton(this.path + "/imagenes/botones/salirG.png", this.path + "/imagenes/botones/salirGP.png", (this.anchoPantalla - 75) * this.res / 2, (this.altoPantalla - 75) * this.res / 2, TipoBoton.normal);
            salir.BotonUp += new EventHandler(salir_BotonUp);

            anterior = new Boton(this.path + "/imagenes/botones/anterior.png", this.path + "/imagenes/botones/anteriorP.png", 0, 0, TipoBoton.normal);
            anterior.BotonUp += new EventHandler(anterior_BotonUp);

            siguiente = new Boton(this.path + "/imagenes/botones/siguiente.png", this.path + "/imagenes/botones/siguienteP.png", 30 * this.res, 0, TipoBoton.normal);
            siguiente.BotonUp += new EventHandler(siguiente_BotonUp);

            // Positioned relative to the logical width and height, so it follows the detected
            // screen height toward the bottom-right.
            donar = new Boton(this.path + "/imagenes/botones/donar.png", this.path + "/imagenes/botones/donarP.png", (this.anchoPantalla - 66 - 20) * this.res, (this.altoPantalla - 34 - 32 - 10) * this.res, TipoBoton.normal);
            donar.BotonUp += new EventHandler(donar_BotonUp);

            // Placed under the language list: with 7 rows of 30 the list ends at 240, and the
            // button top is at 255.
            guardar = new Boton(this.path + "/imagenes/botones/guardar.png", this.path + "/imagenes/botones/guardarP.png", (this.anchoPantalla - 150) * this.res / 2, (40 + anchoCeldaIdioma * numeroCeldasIdioma + 5) * this.res, TipoBoton.normal);
            guardar.BotonUp += new EventHandler(guardar_BotonUp);

            // The teams tab starts in the pressed state; the tab callbacks switch estadoInfo.
            equipo = new Boton(this.path + "/imagenes/botones/equipos.png", this.path + "/imagenes/botones/equiposP.png", 0, 0, TipoBoton.check);
            equipo.BotonMove += new EventHandler(equipo_BotonMove);
            this.equipo.pulsar();
            pichichi = new Boton(this.path + "/imagenes/botones/pichichi.png", this.path + "/imagenes/botones/pichichiP.png", 30 * this.res, 0, TipoBoton.check);
            pichichi.BotonMove += new EventHandler(pichichi_BotonMove);

            // The live, sound and vibration switches toggle their activo flag, which the BotonUp
            // callbacks read.
            live = new Boton(this.path + "/imagenes/botones/liveOFF.png", path + "/imagenes/botones/liveON.png", 0, 0, TipoBoton.swich);
            live.BotonUp += new EventHandler(live_BotonUp);

            sonido = new Boton(this.path + "/imagenes/botones/suenaOFF.png", this.path + "/imagenes/botones/suenaON.png", 55 * this.res, 0, TipoBoton.swich);
            sonido.BotonUp += new EventHandler(sonido_BotonUp);

            vibracion = new Boton(this.path + "/imagenes/botones/vibraOFF.png", this.path + "/imagenes/botones/vibraON.png", 110 * this.res, 0, TipoBoton.swich);
            vibracion.BotonUp += new EventHandler(vibracion_BotonUp);

            Ihora = new Bitmap(path + "/imagenes/hora.png");
        }

        /// <summary>
        /// The six tab callbacks only set the screen; the paint and mouse handlers pick up the
        /// change on their next call.
        /// </summary>
        private void actualizar_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.actualizar;
        }

        private void clasificacion_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.clasificacion;
        }

        private void partidos_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.partidos;
        }

        private void info_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.info;
        }

        private void live_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.live;
        }

        private void salir_BotonMove(object sender, System.EventArgs e)
        {
            estado = Estado.salir;
        }


        /// <summary>
        /// Switching tabs resets the shared scroll offset, because an offset valid for the scorers
        /// list could exceed the teams count, and the reverse.
        /// </summary>
        private void equipo_BotonMove(object sender, System.EventArgs e)
        {
            this.posEquipo = 0;
            estadoInfo = EstadoInfo.equipo;
        }

        private void pichichi_BotonMove(object sender, System.EventArgs e)
        {
            this.posEquipo = 0;
            estadoInfo = EstadoInfo.pichichi;
        }

        /// <summary>
        /// Releases every tab so none stays highlighted on the main screen.
        /// </summary>
        private void volver_BotonUp(object sender, System.EventArgs e)
        {
            for (int i = 0; i < barraInferior.Length; i++)
            {
                this.barraInferior[i].desPulsar();
            }
            //Si estoy en idioma sin guardar fijo el indice
            if (estado.Equals(Estado.idioma))
            {
                // Leaving the language screen without saving restores the saved index and
                // reapplies its strings, undoing any preview chosen by tapping.
                indiceIdioma = idiomaAnterior;
                establecerIdioma(idiomaAnterior);
            }
            estado = Estado.principal;
        }

        private void volverPartidos_BotonUp(object sender, System.EventArgs e)
        {
            estado = Estado.partidos;
        }

        private void volverEquipos_BotonUp(object sender, System.EventArgs e)
        {
            // Returns to whichever list opened the team page, as recorded in estadoAnterior by
            // MouseUp.
            switch (estadoAnterior)
            {
                case Estado.clasificacion:
                    estado = Estado.clasificacion;
                    break;
                case Estado.info:
                    estado = Estado.info;
                    break;
                case Estado.partidos:
                    break;
            }
        }

        private void acercade_BotonUp(object sender, System.EventArgs e)
        {
            estado = Estado.acercade;
        }

        private void opciones_BotonUp(object sender, System.EventArgs e)
        {
            estado = Estado.idioma;
        }

        /// <summary>
        /// Reacts only in administrator mode. Live polling is stopped and the modal editor receives
        /// the loaded matches document. Because ShowDialog blocks, the reload is scheduled only
        /// after the editor closes.
        /// </summary>
        private void administrar_BotonUp(object sender, System.EventArgs e)
        {
            if (modo.Equals(Modo.administrador))
            {
                estado = Estado.carga;
                if (this.eEventos.Equals(EstadoEventos.activado))
                {
                    desactivaEventos();
                }
                new frmMeterResultados(partidosDS, path, 0).ShowDialog();
                timerPrincipal.Enabled = true;
                timerCarga = new System.Threading.Timer(new TimerCallback(onTimerCarga), this, 0, -1);
            }
        }

        private void donar_BotonUp(object sender, System.EventArgs e)
        {
            this.abrirDonar();
        }

        /// <summary>
        /// Saves the language, then reloads only if it changed, because team names are translated
        /// while loading and would otherwise stay in the previous language. idiomaAnterior is
        /// updated last so the comparison uses the previously saved value.
        /// </summary>
        private void guardar_BotonUp(object sender, System.EventArgs e)
        {
            guardarConfig();
            if (idiomaAnterior!=indiceIdioma)
            {
                // Polling is stopped before reloading. With polling on, cargarDatos leaves the
                // screen unchanged and returns early on errors.
                if (eEventos.Equals(EstadoEventos.activado))
                {
                    desactivaEventos();
                }
                estado = Estado.carga;
                timerPrincipal.Enabled = true;
                timerCarga = new System.Threading.Timer(new TimerCallback(onTimerCarga), this, 0, -1);
            }
            else
            {
                estado = Estado.principal;
            }
            idiomaAnterior = indiceIdioma;
        }

        /// <summary>
        /// Tries three sources in order and stops at the first success. Only the first and third
        /// attempts show an error message when they fail. Downloading into a temporary file and
        /// copying only on success leaves the existing matches file intact when all attempts fail.
        /// </summary>
        private void actualizar_BotonUp(object sender, System.EventArgs e)
        {
            actualizado = download("http://" + Global.dirFTP + ".feeds.example/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", true, true);
            if (!actualizado)
            {
                actualizado = download("http://203.0.113.21/cuatr2/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", true, false);
            }
            if (!actualizado)
            {
                actualizado = download("http://webs.mirror.example/user/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", true, true);
            }
            // actualizado stays true, so the reload moves to the current round and shows the
            // update message.
            if (this.actualizado)
            {
                File.Copy(path + "/Partidos10.tmp", path + "/Partidos10.xml", true);
                this.estado = Estado.carga;
                if (this.eEventos.Equals(EstadoEventos.activado))
                {
                    desactivaEventos();
                }
                timerCarga = new System.Threading.Timer(new TimerCallback(onTimerCarga), this, 0, -1);
            }
        }

        /// <summary>
        /// Stops polling and waits half a second before the application exits.
        /// </summary>
        private void salir_BotonUp(object sender, System.EventArgs e)
        {
            if (eEventos.Equals(EstadoEventos.activado))
            {
                desactivaEventos();
                eEventos = EstadoEventos.desactivado;
                Thread.Sleep(500);
            }
            Application.Exit();
        }

        /// <summary>
        /// Pages backwards with wrap-around. On the rounds screen, stepping back from index 0 goes
        /// to Global.numJornadas - 1.
        /// </summary>
        private void anterior_BotonUp(object sender, System.EventArgs e)
        {
            switch (estado)
            {
                case Estado.partidos:
                    this.indiceJornada--;
                    if (indiceJornada == -1)
                    {
                        indiceJornada = Global.numJornadas - 1;
                    }
                    break;
                case Estado.equipos:
                    this.indiceInfo--;
                    if (indiceInfo == -1)
                    {
                        indiceInfo = equipos.Count - 1;
                    }
                    break;
                // indicePartido indexes clasificacion.partidos here. cargarDatos adds each
                // partidos[i] to that list in the same loop, so the array index picked on tap
                // starts out pointing at the same match.
                case Estado.partido:
                    this.indicePartido--;
                    if (indicePartido == -1)
                    {
                        indicePartido = clasificacion.partidos.Count - 1;
                    }
                    break;
            }
        }

        /// <summary>
        /// Pages forwards with wrap-around, mirroring anterior_BotonUp: passing the last index
        /// returns to 0.
        /// </summary>
        private void siguiente_BotonUp(object sender, System.EventArgs e)
        {
            switch (estado)
            {
                case Estado.partidos:
                    this.indiceJornada++;
                    if (indiceJornada == Global.numJornadas)
                    {
                        indiceJornada = 0;
                    }
                    break;
                case Estado.equipos:
                    this.indiceInfo++;
                    if (indiceInfo == equipos.Count)
                    {
                        indiceInfo = 0;
                    }
                    break;
                case Estado.partido:
                    this.indicePartido++;
                    if (indicePartido == clasificacion.partidos.Count)
                    {
                        indicePartido = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Toggles live polling together with the live tab animation.
        /// </summary>
        private void live_BotonUp(object sender, System.EventArgs e)
        {
            if(eEventos.Equals(EstadoEventos.activado)){
                desactivaEventos();
                this.barraInferior[4].animar = false;
            }
            else
            {
                // The old events are discarded under the lock so the live screen never paints a
                // half-swapped set. Setting ultimoEvento to 0 makes the first new feed count as
                // new.
                lock (this.cerrojoEventos)
                {
                    this.eventosDS = new DataSet("eventos");
                }
                ultimoEvento = 0;
                this.activaEventos();
                this.barraInferior[4].animar = true;
            }
        }

        /// <summary>
        /// Maps the two switches to one alert mode. Both on gives vibrarysonar, sound only gives
        /// sonido, vibration only gives vibracion, and neither gives nada. Whenever sound ends up
        /// on, the short beep plays as confirmation.
        /// </summary>
        private void sonido_BotonUp(object sender, System.EventArgs e)
        {
            if (this.sonido.activo)
            {
                if (this.vibracion.activo)
                {
                    eAviso = EstadoAviso.vibrarysonar;
                    reproductorBip.Play();
                }
                else
                {
                    eAviso = EstadoAviso.sonido;
                    reproductorBip.Play();
                }
            }
            else
            {
                if (this.vibracion.activo)
                {
                    eAviso = EstadoAviso.vibracion;
                }
                else
                {
                    eAviso = EstadoAviso.nada;
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as sonido_BotonUp. Turning vibration on pulses LED 1 for half a
        /// second as confirmation; the sleep runs on the UI thread, so the form does not repaint
        /// during it.
        /// </summary>
        private void vibracion_BotonUp(object sender, System.EventArgs e)
        {
            
            if (this.sonido.activo)
            {
                if (this.vibracion.activo)
                {
                    eAviso = EstadoAviso.vibrarysonar;
                    vib.SetLedStatus(1, Led.LedState.On);
                    Thread.Sleep(500);
                    vib.SetLedStatus(1, Led.LedState.Off);
                }
                else
                {
                    eAviso = EstadoAviso.sonido;
                }
            }
            else
            {
                if (this.vibracion.activo)
                {
                    eAviso = EstadoAviso.vibracion;
                    vib.SetLedStatus(1, Led.LedState.On);
                    Thread.Sleep(500);
                    vib.SetLedStatus(1, Led.LedState.Off);
                }
                else
                {
                    eAviso = EstadoAviso.nada;
                }
            }
        }

        /// <summary>
        /// Stacks each list's rows from its top offset at a fixed height and full screen width,
        /// converting to pixels with res. For match rows at res 2, row i starts at (30 + 32 * i) *
        /// 2, giving 60, 124 and so on, each 64 pixels tall.
        /// </summary>
        public void crearCeldas()
        {
            celdas = new Celda[numeroCeldas];
            for (int i = 0; i < numeroCeldas; i++)
            {
                celdas[i] = new Celda(0, (30 + anchoCelda * i) * res, anchoPantalla * res, anchoCelda * res);
            }
            celdasIdioma = new CeldaIdioma[numeroCeldasIdioma];
            for (int i = 0; i < celdasIdioma.Length; i++)
            {
                celdasIdioma[i] = new CeldaIdioma(0, (30 + anchoCeldaIdioma * i) * res, anchoPantalla * res, anchoCeldaIdioma * res);
            }
            celdasClasificacion = new CeldaClasificacion[numeroCeldasClasificacion];
            for (int i = 0; i < numeroCeldasClasificacion; i++)
            {
                celdasClasificacion[i] = new CeldaClasificacion(0, (50 + anchoCeldaClasificacion * i) * res, anchoPantalla * res, anchoCeldaClasificacion * res);
            }
            celdasEvento = new CeldaEvento[numeroCeldasEvento];
            for (int i = 0; i < numeroCeldasEvento; i++)
            {
                celdasEvento[i] = new CeldaEvento(0, (30 + anchoCeldaEvento * i) * res, anchoPantalla * res, anchoCeldaEvento * res);
            }
            celdasEquipo = new CeldaEquipo[numeroCeldasEquipo];
            for (int i = 0; i < numeroCeldasEquipo; i++)
            {
                celdasEquipo[i] = new CeldaEquipo(0, (30 + anchoCeldaEquipo * i) * res, anchoPantalla * res, anchoCeldaEquipo * res);
            }
            // Uses the teams row count and height, so both info tabs share one layout and one
            // scroll clamp.
            celdasPichichi = new CeldaPichichi[numeroCeldasEquipo];
            for (int i = 0; i < numeroCeldasEquipo; i++)
            {
                celdasPichichi[i] = new CeldaPichichi(0, (30 + anchoCeldaEquipo * i) * res, anchoPantalla * res, anchoCeldaEquipo * res);
            }
        }

        /// <summary>
        /// Timer callback; its state object is the form that scheduled it.
        /// </summary>
        private static void onTimerCarga(Object o)
        {
            frmPrincipal miPadre = (frmPrincipal)o;
            //En su propio hilo: un aviso de cargarDatos en un hilo del pool deja colgadas las descargas en Mono
            new Thread(miPadre.cargarDatos).Start();
        }

        /// <summary>
        /// Builds all data in locals and assigns the fields only after every step succeeded, so
        /// until then painting keeps using the previous data. On failure it counts the attempt,
        /// silently tries to download a fresh matches file from three sources and calls itself
        /// again. The fourth consecutive failure shows a message and exits. A missing column, a bad
        /// number or a round outside 1 to Global.numJornadas all land in the catch.
        /// </summary>
        public void cargarDatos()
        {
            Grupo clasificacion = new Grupo("Clasificacion");
            // Rounds are numbered from 1 in the files and stored from index 0.
            Grupo[] jornadas = new Grupo[Global.numJornadas];
            for (int i = 0; i < Global.numJornadas; i++)
            {
                jornadas[i] = new Grupo("jornada " + (i + 1));
            }
            int idiomaBD = 0;
            List<Equipo> equipos = new List<Equipo>();
            Partido[] partidos = null;
            List<Jugador> jugadores = null;
            try
            {
                equiposDS = new DataSet("Equipos");
                equiposDS.ReadXml(path + "/Equipos10.xml");
                
                DataTable tTimeZone = equiposDS.Tables["TimeZone"];
                // The first Idioma row holds the saved language. A value of -1 means none has been
                // chosen yet, which sends the user to the language screen after loading.
                idiomaBD = int.Parse(equiposDS.Tables["Idioma"].Rows[0]["numero"].ToString());
                if (idiomaBD != -1)
                {
                    // The language is applied before teams and matches are read, because their
                    // names are translated as they are read.
                    indiceIdioma = idiomaBD;
                    idiomaAnterior = indiceIdioma;
                    establecerIdioma(indiceIdioma);
                }
                this.offsetzona = int.Parse(tTimeZone.Rows[0]["offset"].ToString());
                // Converts the hour offset to ticks: one hour is 3,600 seconds of 10,000,000 ticks
                // each.
                this.offsetTotal = 36000000000 * offsetzona;

                // Each team row gives a translated name and an image key. The key names both the
                // crest file under equipos and the stadium file, with an e_ prefix, under
                // estadios.
                this.numeroEquipos = equiposDS.Tables["Equipo"].Rows.Count;
                for (int i = 0; i < numeroEquipos; i++)
                {
                    String nombre = this.idioma.getPaisTraducido(equiposDS.Tables["Equipo"].Rows[i]["nombre"].ToString());
                    String imagen = equiposDS.Tables["Equipo"].Rows[i]["imagen"].ToString();
                    String year = equiposDS.Tables["Equipo"].Rows[i]["year"].ToString();
                    String estadio = equiposDS.Tables["Equipo"].Rows[i]["estadio"].ToString();
                    String ligas = equiposDS.Tables["Equipo"].Rows[i]["ligas"].ToString();
                    String copas = equiposDS.Tables["Equipo"].Rows[i]["copas"].ToString();
                    String champions = equiposDS.Tables["Equipo"].Rows[i]["champions"].ToString();
                    String uefa = equiposDS.Tables["Equipo"].Rows[i]["uefa"].ToString();
                    Equipo equipo = new Equipo(nombre, path + "/imagenes/equipos/" + imagen + ".png", path + "/imagenes/estadios/e_" + imagen + ".png", year, estadio, ligas, copas, champions, uefa);
                    equipos.Add(equipo);
                    // The same Equipo object goes into both lists, so a change made through one
                    // list is visible through the other, and Equals can map between them.
                    clasificacion.equipos.Add(equipo);
                }
                // Only the local list is sorted by name here; clasificacion.equipos is not touched
                // by this sort.
                equipos.Sort(new EquipoNombreComparer());

                
                partidosDS = new DataSet("Partidos");
                // The matches file goes through leerXmlSeguro, which ignores DTDs and resolves no
                // external references.
                leerXmlSeguro(partidosDS, path + "/Partidos10.xml");
                numeroPartidos = partidosDS.Tables["Partido"].Rows.Count;
                partidos = new Partido[numeroPartidos];
                // The current round is the round of the first match in file order whose score is
                // "-". If that match is in round 12, jornadaActual becomes 11 and, on the first
                // load, the rounds screen opens on round 12. If no match is unplayed, the last
                // round is used.
                int ultimaJornada = -1;
                for (int i = 0; i < numeroPartidos; i++)
                {
                    int jornada = int.Parse(partidosDS.Tables["Partido"].Rows[i]["jornada"].ToString());
                    String id = partidosDS.Tables["Partido"].Rows[i]["id"].ToString();
                    String local = this.idioma.getPaisTraducido(partidosDS.Tables["Partido"].Rows[i]["local"].ToString());
                    String visitante = this.idioma.getPaisTraducido(partidosDS.Tables["Partido"].Rows[i]["visitante"].ToString());
                    String parte = partidosDS.Tables["Partido"].Rows[i]["parte"].ToString();
                    String marcador = partidosDS.Tables["Partido"].Rows[i]["marcador"].ToString();
                    String goles = partidosDS.Tables["Partido"].Rows[i]["goles"].ToString();
                    if (marcador.Equals("-") && ultimaJornada == -1)
                    {
                        ultimaJornada = jornada;
                    }
                    String tarjetas = partidosDS.Tables["Partido"].Rows[i]["tarjetas"].ToString();
                    String fechaReal = partidosDS.Tables["Partido"].Rows[i]["fecha"].ToString();
                    String horaReal = partidosDS.Tables["Partido"].Rows[i]["hora"].ToString();

                    partidos[i] = new Partido(id, local, visitante, marcador, goles, parte, horaReal, fechaReal, tarjetas, jornada);
                    clasificacion.partidos.Add(partidos[i]);
                    // A round number of 0, or one above Global.numJornadas, throws here and sends
                    // the whole load to the catch.
                    jornadas[jornada - 1].partidos.Add(partidos[i]);
                }
                if (ultimaJornada == -1)
                {
                    ultimaJornada = Global.numJornadas;
                }
                // On the first load, or after a manual update, the rounds screen jumps to the
                // current round. Later background reloads keep the round the user is viewing.
                if (this.partidos == null || actualizado)
                {
                    this.jornadaActual = ultimaJornada - 1;
                    this.indiceJornada = jornadaActual;
                }

                // Each row of the jornada table gives the date text for round i + 1.
                int numeroMaximoJornadas = partidosDS.Tables["jornada"].Rows.Count;
                for (int i = 0; i < numeroMaximoJornadas; i++)
                {
                    jornadas[i].fecha = partidosDS.Tables["jornada"].Rows[i]["fecha"].ToString();
                }

                clasificacion.procesarPartidos();
                clasificacion.calcularClasificacion();

                jugadores = clasificacion.procesarJugadores();
                jugadores.Sort(new JugadorGolesComparer());

                // A successful parse resets the failure count.
                this.numeroIntentos = 0;
            }
            catch
            {
                //Control de errores
                if (eEventos.Equals(EstadoEventos.activado))
                {
                    // With polling on, a failed load returns at once and leaves the previous data
                    // in place; a later poll with new events schedules another reload.
                    return;
                }
                this.numeroIntentos++;
                // Failures 1 to 3 lead to a download and a retry; the fourth ends the application.
                if (this.numeroIntentos == 4)
                {
                    MessageBox.Show("Please reinstall app");
                    Thread.Sleep(1000);
                    Application.Exit();
                    return;
                }
                // All three download attempts are silent, showing no cursor and no message.
                bool descargado = download("http://" + Global.dirFTP + ".feeds.example/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
                if (!descargado)
                {
                    descargado = download("http://203.0.113.21/cuatr2/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
                }
                if (!descargado)
                {
                    descargado = download("http://webs.mirror.example/user/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
                }
                if (descargado)
                {
                    // The fresh file replaces the old one only if a download succeeded. Otherwise
                    // the retry reads the same file again and counts toward the limit.
                    File.Copy(path + "/Partidos10.tmp", path + "/Partidos10.xml", true);
                }
                // Retries by recursion; the counter limits the depth to four failed attempts.
                cargarDatos();
                return;
            }

            // The fields are replaced one by one, each with a fully built object.
            this.clasificacion = clasificacion;
            this.jornadas = jornadas;
            this.equipos = equipos;
            this.partidos = partidos;
            this.jugadores = jugadores;
            // The screen changes only when polling is off, so a reload triggered by the live feed
            // leaves the user where they are.
            if (eEventos.Equals(EstadoEventos.desactivado))
            {
                if (idiomaBD != -1)
                {
                    estado = Estado.principal;
                }
                else
                {
                    estado = Estado.idioma;
                }
            }
            // After a manual update, the Version value in the new matches file is compared with
            // Global.version. A different value selects idioma.actualizadoYVersion instead of
            // idioma.actualizado, and a missing table falls back to the plain message.
            if (actualizado && eEventos.Equals(EstadoEventos.desactivado))
            {
                actualizado = false;
                try
                {
                    String ve = partidosDS.Tables["Version"].Rows[0]["numero"].ToString();
                    if (!Global.version.Equals(ve))
                    {
                        MessageBox.Show(idioma.actualizadoYVersion);
                    }
                    else
                    {
                        MessageBox.Show(idioma.actualizado);
                    }
                }
                catch
                {
                    MessageBox.Show(idioma.actualizado);
                }
            }
        }

        /// <summary>
        /// Walks the matches in file order until it finds one whose kickoff, shifted by the feed
        /// offset and converted to local time, lies after now; it stops at the last match. fecha is
        /// read as day at positions 0-1 and month at 3-4, hora as hour at 0-1 and minute at 3-4,
        /// and the year is fixed in the code. An hora of "16:30" with offsetzona 2 gives 18:30
        /// before the local conversion. An empty array makes partidos[0] throw.
        /// </summary>
        private void calcularProximoPartido()
        {
            TimeZone tz = TimeZone.CurrentTimeZone;
            string fecha = partidos[0].fecha;
            string hora = partidos[0].hora.Substring(0, 2);
            string minuto = partidos[0].hora.Substring(3, 2);

            this.proximoPartido = new DateTime(2010, int.Parse(fecha.Substring(3, 2)), int.Parse(fecha.Substring(0, 2)), int.Parse(hora), int.Parse(minuto), 0);
            this.proximoPartido = new DateTime(this.proximoPartido.Ticks + this.offsetTotal);
            this.proximoPartido = tz.ToLocalTime(this.proximoPartido);
            offsetProximoPartido = 0;
            // The bound offsetProximoPartido + 1 < Length keeps the index on the last match when
            // every kickoff is in the past.
            while (proximoPartido.Ticks < DateTime.Now.Ticks && offsetProximoPartido + 1 < this.partidos.Length)
            {
                fecha = partidos[offsetProximoPartido + 1].fecha;
                hora = partidos[offsetProximoPartido + 1].hora.Substring(0, 2);
                minuto = partidos[offsetProximoPartido + 1].hora.Substring(3, 2);
                this.proximoPartido = new DateTime(2010, int.Parse(fecha.Substring(3, 2)), int.Parse(fecha.Substring(0, 2)), int.Parse(hora), int.Parse(minuto), 0);
                this.proximoPartido = new DateTime(this.proximoPartido.Ticks + this.offsetTotal);
                this.proximoPartido = tz.ToLocalTime(this.proximoPartido);
                offsetProximoPartido++;
            }
        }

        /// <summary>
        /// Indices 0 to 20 follow the order of banderas and idiomas; any other value leaves the
        /// current strings unchanged.
        /// </summary>
        private void establecerIdioma(int indice)
        {
            switch (indice)
            {
                case 0: idioma.setIngles();
                    break;
                case 1: idioma.setEspanyol();
                    break;
                case 2: idioma.setFrances();
                    break;
                case 3: idioma.setAleman();
                    break;
                case 4: idioma.setHolandes();
                    break;
                case 5: idioma.setPortugues();
                    break;
                case 6: idioma.setHungaro();
                    break;
                case 7: idioma.setBrasilenyo();
                    break;
                case 8: idioma.setPolaco();
                    break;
                case 9: idioma.setCheco();
                    break;
                case 10: idioma.setSerbio();
                    break;
                case 11: idioma.setItaliano();
                    break;
                case 12: idioma.setRuso();
                    break;
                case 13: idioma.setCroata();
                    break;
                case 14: idioma.setGriego();
                    break;
                case 15: idioma.setNoruego();
                    break;
                case 16: idioma.setChino();
                    break;
                case 17: idioma.setDanes();
                    break;
                case 18: idioma.setGallego();
                    break;
                case 19: idioma.setCatalan();
                    break;
                case 20: idioma.setEuskera();
                    break;
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Invalidate leads to a repaint, about 20 per second. While polling is on, posAnimacion
        /// runs from 0 to 15, and halving it shows each of the eight frames for two ticks (100 ms),
        /// so one cycle lasts 800 ms.
        /// </summary>
        private void timerPrincipal_Tick(object sender, EventArgs e)
        {
            this.Invalidate();
            if (this.eEventos.Equals(EstadoEventos.activado))
            {
                posAnimacion++;
                if (posAnimacion == 16)
                {
                    posAnimacion = 0;
                }
                this.barraInferior[4].posAnimacion = posAnimacion / 2;
            }
        }
        #endregion
        #region Pintado
        /// <summary>
        /// Left empty so the window background is never erased separately. The paint handler covers
        /// the whole client area from the back buffer, which avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Each frame clears the back buffer, lets the current screen draw into it and copies it to
        /// the window in one call.
        /// </summary>
        private void frmPrincipal_Paint(object sender, PaintEventArgs e)
        {
            // Created lazily at the first paint, using the client size at that time, together with
            // the black colour key.
            if (backBuffer == null)
            {
                backBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                this.transparent = new ImageAttributes();
                this.transparent.SetColorKey(Color.Black, Color.Black);
            }

            using (Graphics g = Graphics.FromImage(backBuffer))
            {
                g.Clear(Color.Black);

                switch (estado)
                {
                    case Estado.carga:
                        pintarCarga(g);
                        break;
                    case Estado.principal:
                        pintarPrincipal(g);
                        break;
                    case Estado.actualizar:
                        pintarActualizar(g);
                        break;
                    case Estado.clasificacion:
                        pintarClasificacion(g);
                        break;
                    case Estado.partidos:
                        pintarJornadas(g);
                        break;
                    case Estado.info:
                        pintarInfo(g);
                        break;
                    case Estado.live:
                        pintarLive(g);
                        break;
                    case Estado.salir:
                        pintarSalir(g);
                        break;
                    case Estado.acercade:
                        pintarAcercaDe(g);
                        break;
                    case Estado.idioma:
                        pintarIdioma(g);
                        break;
                    case Estado.equipos:
                        pintarEquipos(g);
                        break;
                    case Estado.partido:
                        pintarPartido(g);
                        break;
                }
            }
            e.Graphics.DrawImage(backBuffer, 0, 0);
        }

        /// <summary>
        /// Shows the version and a loading text whose trailing dots go from none to three and back.
        /// </summary>
        private void pintarCarga(Graphics g)
        {
            // The background's bottom edge is aligned with the screen bottom. With res 2, a
            // 320-unit screen and an image 400 pixels tall at invres 1, it is drawn from y = 640 -
            // 400 = 240.
            g.DrawImage(this.fondo, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            SolidBrush br = new SolidBrush(Color.White);
            // The top bar image is drawn at its own size scaled by invres, from the top-left
            // corner; most screens draw it the same way.
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Font f = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold);
            g.DrawString(idioma.version + " " + Global.version, f, br, 50 * res, (altoPantalla - 70) * res);
            String estadoC = "";
            switch (cargando)
            {
                case 0:
                    estadoC = idioma.cargando;
                    break;
                case 1:
                    estadoC = idioma.cargando + ".";
                    break;
                case 2:
                    estadoC = idioma.cargando + "..";
                    break;
                case 3:
                    estadoC = idioma.cargando + "...";
                    break;
            }
            f.Dispose();
            f = new Font(FontFamily.GenericMonospace, 14, FontStyle.Bold);
            // cargando advances once per paint, not per tick, so the dots move only when a repaint
            // actually happens.
            cargando = (cargando + 1) % 4;
            g.DrawString(estadoC, f, br, 50 * res, (altoPantalla - 120) * res);
            f.Dispose();
            br.Dispose();
        }

        /// <summary>
        /// Needs loaded data: the first standings team, the first player (or "-" when there are
        /// none) and the date of jornadaActual. This screen is only reached after cargarDatos
        /// succeeds. The bottom bar is drawn last so it stays on top.
        /// </summary>
        private void pintarPrincipal(Graphics g)
        {
            g.DrawImage(this.fondo, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(this.info, new Rectangle(0, altoPantalla * res - (info.Height / invres), info.Width / invres, info.Height / invres), 0, 0, info.Width, info.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
            br = new SolidBrush(Color.White);
            opciones.draw(g);
            acercade.draw(g);

            br = new SolidBrush(Color.Black);
            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
            g.DrawString(idioma.primeraPosicion + ":", f, br, 20 * res, (altoPantalla - 160) * res, sfIzquierda);
            g.DrawString(idioma.pichichi + ":", f, br, 20*res, (altoPantalla - 122) * res, sfIzquierda);
            g.DrawString(idioma.proximaSemana + ":", f, br, 20 * res, (altoPantalla - 84) * res, sfIzquierda);

            br = new SolidBrush(Color.White);
            g.DrawString(clasificacion.equipos[0].nombre, f, br, 30 * res, (altoPantalla - 142) * res, sfIzquierda);
            if (jugadores.Count > 0)
            {
                g.DrawString(jugadores[0].nombreSolo, f, br, 30 * res, (altoPantalla - 104) * res, sfIzquierda);
            }
            else
            {
                g.DrawString("-", f, br, 30 * res, (altoPantalla - 104) * res, sfIzquierda);
            }
            g.DrawString(this.jornadas[jornadaActual].fecha, f, br, 30 * res, (altoPantalla - 66) * res, sfIzquierda);

            // The admin button is drawn only in administrator mode, and its handler checks the
            // mode again.
            if (modo.Equals(Modo.administrador))
            {
                administrar.draw(g);
            }
            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Titles are centred at (240 - 30) / 2 = 105 units, the middle of the space left of the
        /// back button, which is 210 pixels at res 2.
        /// </summary>
        private void pintarActualizar(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.actualizar, f, br, ((anchoPantalla - 30) / 2 )* res, 3 * res, sfCentrado);

            volver.draw(g);
            actualizar.draw(g);

            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            br = new SolidBrush(Color.White);
            g.DrawString(idioma.pulseActualizar, f, br, anchoPantalla * res / 2, altoPantalla * res / 4, sfCentrado);
            br = new SolidBrush(Color.DarkRed);
            g.DrawString(idioma.atencion, f, br, anchoPantalla * res/ 2, altoPantalla * res - 120*res, sfCentrado);
            br = new SolidBrush(Color.White);
            g.DrawString(idioma.infoActualizar, f, br, anchoPantalla * res / 2, altoPantalla * res - 100*res, sfCentrado);


            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Fills the visible rows starting at posClasificacion; the scroll clamp keeps
        /// posClasificacion plus the row count within the team count.
        /// </summary>
        private void pintarClasificacion(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.clasificacion, f, br, ((anchoPantalla - 30) / 2) * res, 3 * res, sfCentrado);

            volver.draw(g);

            br = new SolidBrush(Color.White);
            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            // Column headers at y 35: the team name is left-aligned at 20, and each figure is
            // right-aligned on its x so the numbers in the rows below line up.
            g.DrawString(idioma.equipo, f, br, 20*res, 35*res, sfIzquierda);
            g.DrawString(idioma.puntos, f, br, 105*res, 35*res, sfDerecha);
            g.DrawString(idioma.jugados, f, br, 126*res, 35*res, sfDerecha);
            g.DrawString(idioma.victorias, f, br, 147*res, 35*res, sfDerecha);
            g.DrawString(idioma.empates, f, br, 168*res, 35*res, sfDerecha);
            g.DrawString(idioma.derrotas, f, br, 189*res, 35*res, sfDerecha);
            g.DrawString(idioma.golesFavor, f, br, 213*res, 35*res, sfDerecha);
            g.DrawString(idioma.golesContra, f, br, 235*res, 35*res, sfDerecha);
            for (int i = 0; i < celdasClasificacion.Length; i++)
            {
                Equipo e = clasificacion.equipos[i + posClasificacion];
                // Positions below 10 get a leading space so one- and two-digit positions line up:
                // 7 becomes " 7", while 12 stays "12".
                if (i + posClasificacion + 1 < 10)
                {
                    celdasClasificacion[i].pos = " " + (i + posClasificacion + 1);
                }
                else
                {
                    celdasClasificacion[i].pos = "" + (i + posClasificacion + 1);
                }
                celdasClasificacion[i].nombre = e.nombre;
                celdasClasificacion[i].bandera = e.bandera;
                celdasClasificacion[i].puntos = "" + e.puntos;
                celdasClasificacion[i].jugados = "" + e.jugados;
                celdasClasificacion[i].victorias = "" + e.victorias;
                celdasClasificacion[i].empates = "" + e.empates;
                celdasClasificacion[i].derrotas = "" + e.derrotas;
                celdasClasificacion[i].golesFavor = "" + e.golesFavor;
                celdasClasificacion[i].golesContra = "" + e.golesContra;
                celdasClasificacion[i].pintar(g);
            }

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Lists the selected round starting at posJornada. The title is centred at (240 + 30) / 2
        /// = 135 units, the middle of the space right of the previous and next buttons at 0 and 30.
        /// </summary>
        private void pintarJornadas(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            // The title joins the 1-based round number with the round's date text from the jornada
            // table.
            g.DrawString(idioma.jornada + " " + (this.indiceJornada + 1) +" - "+this.jornadas[this.indiceJornada].fecha, f, br, (anchoPantalla + 30) / 2 * res, 8 * res, sfCentrado);
            anterior.draw(g);
            siguiente.draw(g);
            volver.draw(g);

            // The loop stops at the smaller of the round's match count and the row count; the
            // scroll clamp keeps i + posJornada inside the round.
            for (int i = 0; i < this.jornadas[this.indiceJornada].partidos.Count && i < this.celdas.Length; i++)
            {
                Partido partido = this.jornadas[this.indiceJornada].partidos[i + this.posJornada];
                // Flags are found by comparing the match's team names with the team names, both
                // translated by the same Idioma during loading.
                for (int j = 0; j < equipos.Count; j++)
                {
                    if (equipos[j].nombre.Equals(partido.local))
                    {
                        celdas[i].imagen1I = equipos[j].bandera;
                    }
                    if (equipos[j].nombre.Equals(partido.visitante))
                    {
                        celdas[i].imagen1D = equipos[j].bandera;
                    }
                }

                String fVer = partido.fecha;
                String horaV = "";
                // A fecha longer than 5 characters means the match has a full timestamp in hora.
                // It is read as day, month, year, hour, minute and second at positions 0, 3, 6,
                // 11, 14 and 17.
                if (fVer.Length > 5)
                {
                    String dia = partido.hora.Substring(0, 2);
                    String mes = partido.hora.Substring(3, 2);
                    String ano = partido.hora.Substring(6, 4);
                    String hora = partido.hora.Substring(11, 2);
                    String minuto = partido.hora.Substring(14, 2);
                    String segundo = partido.hora.Substring(17, 2);
                    DateTime d = new DateTime(int.Parse(ano), int.Parse(mes), int.Parse(dia), int.Parse(hora), int.Parse(minuto), int.Parse(segundo));
                    TimeZone tz = TimeZone.CurrentTimeZone;

                    // The feed offset is added first, and the result is then converted to local
                    // time.
                    d = new DateTime(d.Ticks + this.offsetTotal);

                    d = tz.ToLocalTime(d);

                    // Each part is padded to two digits, so 9 becomes "09", and the text reads
                    // day/month/year - hour:minute.
                    hora = "" + d.Hour;
                    if (hora.Length < 2)
                    {
                        hora = "0" + hora;
                    }
                    minuto = "" + d.Minute;
                    if (minuto.Length < 2)
                    {
                        minuto = "0" + minuto;
                    }
                    dia = "" + d.Day;
                    if (dia.Length < 2)
                    {
                        dia = "0" + dia;
                    }
                    mes = "" + d.Month;
                    if (mes.Length < 2)
                    {
                        mes = "0" + mes;
                    }
                    ano = "" + d.Year;
                    horaV = dia + "/" + mes + "/" + ano + " - " + hora + ":" + minuto;
                }
                // Not started and pending matches show their kickoff when a full timestamp exists.
                // First half, half time and second half show the phase name. Any other phase shows
                // nothing.
                switch (partido.parte)
                {
                    case "NoComenzado":
                        if (fVer.Length > 5)
                        {
                            celdas[i].texto1C = horaV;
                        }
                        else
                        {
                            celdas[i].texto1C = "";
                        }
                        break;
                    case "Pendiente":
                        if (fVer.Length > 5)
                        {
                            celdas[i].texto1C = horaV;
                        }
                        else
                        {
                            celdas[i].texto1C = "";
                        }
                        break;
                    case "Tiempo1":
                        celdas[i].texto1C = idioma.primerTiempo;
                        break;
                    case "Descanso":
                        celdas[i].texto1C = idioma.descanso;
                        break;
                    case "Tiempo2":
                        celdas[i].texto1C = idioma.segundoTiempo;
                        break;
                    default:
                        celdas[i].texto1C = "";
                        break;
                }
                celdas[i].texto2C = partido.resultado;
                celdas[i].texto2I = partido.local;
                celdas[i].texto2D = partido.visitante;
                celdas[i].pintar(g);
            }

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// The teams tab lists equipos from posEquipo, and the scorers tab lists names and goal
        /// counts from jugadores. The title is centred right of the two tab buttons, at (240 + 30)
        /// / 2 units.
        /// </summary>
        private void pintarInfo(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            
            volver.draw(g);

            equipo.draw(g);
            pichichi.draw(g);

            switch (estadoInfo)
            {
                case EstadoInfo.equipo:
                    g.DrawString(idioma.equipos, f, br, ((anchoPantalla + 30) / 2) * res, 3 * res, sfCentrado);

                    // When the list is at least as long as the rows, the scroll clamp keeps
                    // posEquipo at most Count minus the row count; otherwise it stays 0. This
                    // keeps posEquipo + i in range: 20 teams with 8 rows allow offsets 0 to 12.
                    for (int i = 0; i < this.celdasEquipo.Length && i < equipos.Count; i++)
                    {
                        celdasEquipo[i].textoI = equipos[this.posEquipo + i].nombre;
                        celdasEquipo[i].bandera = equipos[this.posEquipo + i].bandera;
                        celdasEquipo[i].setTextColor(Color.White);
                        celdasEquipo[i].pintarFondo = false;
                        celdasEquipo[i].pintar(g);
                    }
                    break;
                case EstadoInfo.pichichi:
                    g.DrawString(idioma.pichichi, f, br, ((anchoPantalla + 30) / 2) * res, 3 * res, sfCentrado);

                    for (int i = 0; i < this.celdasEquipo.Length && i < jugadores.Count; i++)
                    {
                        this.celdasPichichi[i].textoI = jugadores[this.posEquipo + i].nombre;
                        this.celdasPichichi[i].textoD = "" + jugadores[this.posEquipo + i].goles;
                        this.celdasPichichi[i].pintar(g);
                    }
                    break;
            }

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// The detail page is laid out for 820 / invres pixels of content and scrolled by
        /// desplazamientoY. If the scroll leaves empty space below the content, it is pulled back
        /// so the content's end meets the screen bottom. At res 1, invres 2 and 320 units, the
        /// content is 410 pixels, so -150 becomes 320 - 410 = -90. A screen taller than the
        /// content, such as 854 pixels, never scrolls.
        /// </summary>
        private void pintarEquipos(Graphics g)
        {
            if (altoPantalla * res - this.desplazamientoY > 820 / invres && this.desplazamientoY < 0)
            {
                this.desplazamientoY = (altoPantalla * res) - (820 / invres);
            }
            if(altoPantalla * res > 820 / invres){
                this.desplazamientoY = 0;
            }
            // Scrolled content is drawn first and the top bar after it, so the content passes
            // under the bar.
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Color.White);
            Font f = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            // The crest is 75 units square and centred; at res 2 its left edge is at 240 - 75 =
            // 165 pixels.
            g.DrawImage(equipos[indiceInfo].bandera, new Rectangle((anchoPantalla / 2) * res - (75 * res) / 2, 70*res - 30 * res + this.desplazamientoY, 75 * res, 75 * res), 0, 0, equipos[indiceInfo].bandera.Width, equipos[indiceInfo].bandera.Height, GraphicsUnit.Pixel, transparent);

            f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            g.DrawString(idioma.year + " " + equipos[indiceInfo].year, f, br, 10 * res, 155 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawString(idioma.ligas + " " + equipos[indiceInfo].ligas, f, br, 10 * res, 175 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawString(idioma.copas + " " + equipos[indiceInfo].copas, f, br, 10 * res, 195 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawString(idioma.champions + " " + equipos[indiceInfo].champions, f, br, 10 * res, 215 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawString(idioma.uefas + " " + equipos[indiceInfo].uefas, f, br, 10 * res, 235 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawString(idioma.estadio + " " + equipos[indiceInfo].estadio, f, br, 10 * res, 255 * res - 30 * res + this.desplazamientoY, sfIzquierda);
            g.DrawImage(equipos[indiceInfo].plantilla, new Rectangle((anchoPantalla / 2) * res - 180 * res / 2, 285 * res - 30 * res + this.desplazamientoY, 180 * res, 120 * res), 0, 0, equipos[indiceInfo].plantilla.Width, equipos[indiceInfo].plantilla.Height, GraphicsUnit.Pixel, transparent);

            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            br = new SolidBrush(Global.colorTitulo);
            g.DrawString(equipos[indiceInfo].nombre, f, br,  (anchoPantalla / 2) * res, 3 * res, sfCentrado);

            volver.draw(g);
            volverEquipos.draw(g);
            siguiente.draw(g);
            anterior.draw(g);

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Shows the three switches, the event list when polling is on or a notice when it is off,
        /// and the current time at the top right. The time is drawn with whichever brush the chosen
        /// branch left in br.
        /// </summary>
        private void pintarLive(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(Ihora, new Rectangle((175 * this.res), 0, Ihora.Width / invres, Ihora.Height / invres), 0, 0, Ihora.Width, Ihora.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f;
            f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            Font fh = new Font(FontFamily.GenericSansSerif, 6, FontStyle.Bold);
            volver.draw(g);

            live.draw(g);
            sonido.draw(g);
            vibracion.draw(g);

            String s = "";
            switch (this.eEventos)
            {
                case EstadoEventos.activado:
                    try
                    {
                        // The list is read under the same lock the poll thread takes to swap
                        // eventosDS, so one frame never mixes rows from two feeds.
                        lock (cerrojoEventos)
                        {
                            // Only the first Rows.Count - 1 rows are shown, the same bound the
                            // scroll handler and actualizarEventos use.
                            for (int i = 0; i < celdasEvento.Length && i < eventosDS.Tables["evento"].Rows.Count - 1; i++)
                            {
                                switch (eventosDS.Tables["evento"].Rows[i + indiceEvento]["tevento"].ToString())
                                {
                                    case "GOL":
                                        celdasEvento[i].icono = eventoGol;
                                        s = eventosDS.Tables["evento"].Rows[i + indiceEvento]["ievento"].ToString();
                                        // The team name before the bracket is translated and the
                                        // rest is kept. For s = "Name (info)", IndexOf("(") is 5,
                                        // Substring(0, 4) is "Name" and Substring(4) is " (info)",
                                        // keeping the space. A bracket at index 0 falls through to
                                        // the square-bracket branch.
                                        if (s.IndexOf("(") > 0)
                                        {
                                            celdasEvento[i].L2_textoC = idioma.gol + " " + idioma.getPaisTraducido(s.Substring(0, s.IndexOf("(") - 1)).Trim() + s.Substring(s.IndexOf("(") - 1);
                                        }
                                        else
                                        {
                                            // If s has neither bracket, IndexOf returns -1 and
                                            // Substring throws. The outer catch then ends drawing
                                            // of the list for this frame.
                                            celdasEvento[i].L2_textoC = idioma.gol + " " + idioma.getPaisTraducido(s.Substring(0, s.IndexOf("[") - 1)).Trim() + s.Substring(s.IndexOf("[") - 1);
                                        }
                                        break;
                                    case "NoComenzado":
                                        celdasEvento[i].icono = eventoNoComenzado;
                                        celdasEvento[i].L2_textoC = idioma.noComenzado;
                                        break;
                                    case "Tiempo1":
                                        celdasEvento[i].icono = eventoPrimerTiempo;
                                        celdasEvento[i].L2_textoC = idioma.primerTiempo;
                                        break;
                                    case "Descanso":
                                        celdasEvento[i].icono = eventoDescanso;
                                        celdasEvento[i].L2_textoC = idioma.descanso;
                                        break;
                                    case "Tiempo2":
                                        celdasEvento[i].icono = eventoSegundoTiempo;
                                        celdasEvento[i].L2_textoC = idioma.segundoTiempo;
                                        break;
                                    case "Prorroga":
                                        celdasEvento[i].icono = eventoProrroga;
                                        celdasEvento[i].L2_textoC = idioma.prorroga;
                                        break;
                                    case "Penaltis":
                                        celdasEvento[i].icono = eventoPenaltis;
                                        celdasEvento[i].L2_textoC = idioma.penaltis;
                                        break;
                                    case "FIN":
                                        celdasEvento[i].icono = eventoFinal;
                                        celdasEvento[i].L2_textoC = idioma.final;
                                        break;
                                    case "TarjetaA":
                                        celdasEvento[i].icono = eventoTarjetaA;
                                        s = eventosDS.Tables["evento"].Rows[i + indiceEvento]["ievento"].ToString();
                                        // Card events use the same split at the square bracket as
                                        // goals.
                                        celdasEvento[i].L2_textoC = idioma.tarjeta + " " + idioma.getPaisTraducido(s.Substring(0, s.IndexOf("[") - 1)).Trim() + s.Substring(s.IndexOf("[") - 1);
                                        break;
                                    case "TarjetaR":
                                        celdasEvento[i].icono = eventoTarjetaR;
                                        s = eventosDS.Tables["evento"].Rows[i + indiceEvento]["ievento"].ToString();
                                        celdasEvento[i].L2_textoC = idioma.tarjeta + " " + idioma.getPaisTraducido(s.Substring(0, s.IndexOf("[") - 1)).Trim() + s.Substring(s.IndexOf("[") - 1);
                                        break;
                                    case "TarjetaAR":
                                        celdasEvento[i].icono = eventoTarjetaAR;
                                        s = eventosDS.Tables["evento"].Rows[i + indiceEvento]["ievento"].ToString();
                                        celdasEvento[i].L2_textoC = idioma.tarjeta + " " + idioma.getPaisTraducido(s.Substring(0, s.IndexOf("[") - 1)).Trim() + s.Substring(s.IndexOf("[") - 1);
                                        break;
                                    default:
                                        celdasEvento[i].icono = null;
                                        break;
                                }
                                celdasEvento[i].L1_textoI = idioma.getPaisTraducido(eventosDS.Tables["evento"].Rows[i + indiceEvento]["local"].ToString());
                                celdasEvento[i].L1_textoD = idioma.getPaisTraducido(eventosDS.Tables["evento"].Rows[i + indiceEvento]["visitante"].ToString());
                                celdasEvento[i].L1_textoC = eventosDS.Tables["evento"].Rows[i + indiceEvento]["marcador"].ToString();

                                // Parsed at the same positions as match timestamps, but only hour
                                // and minute are shown. A malformed value leaves the time blank
                                // through the inner catch.
                                String fVer = eventosDS.Tables["evento"].Rows[i + indiceEvento]["fechautc"].ToString();
                                String horaV = "";
                                try
                                {
                                    String dia = fVer.Substring(0, 2);
                                    String mes = fVer.Substring(3, 2);
                                    String ano = fVer.Substring(6, 4);
                                    String hora = fVer.Substring(11, 2);
                                    String minuto = fVer.Substring(14, 2);
                                    String segundo = fVer.Substring(17, 2);

                                    DateTime d = new DateTime(int.Parse(ano), int.Parse(mes), int.Parse(dia), int.Parse(hora), int.Parse(minuto), int.Parse(segundo));
                                    TimeZone tz = TimeZone.CurrentTimeZone;
                                    d = new DateTime(d.Ticks + this.offsetTotal);
                                    d = tz.ToLocalTime(d);
                                    hora = "" + d.Hour;
                                    if (hora.Length < 2)
                                    {
                                        hora = "0" + hora;
                                    }
                                    minuto = "" + d.Minute;
                                    if (minuto.Length < 2)
                                    {
                                        minuto = "0" + minuto;
                                    }
                                    dia = "" + d.Day;
                                    if (dia.Length < 2)
                                    {
                                        dia = "0" + dia;
                                    }
                                    mes = "" + d.Month;
                                    if (mes.Length < 2)
                                    {
                                        mes = "0" + mes;
                                    }
                                    ano = "" + d.Year;
                                    horaV = hora + ":" + minuto;
                                }
                                catch { }

                                celdasEvento[i].L2_textoI = horaV;
                                celdasEvento[i].L2_textoD = eventosDS.Tables["evento"].Rows[i + indiceEvento]["minuto"].ToString() + "'";
                                celdasEvento[i].pintar(g);
                            }
                        }
                    }
                    catch { }
                    f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
                    // Administrators see the poll status text just above the bottom bar.
                    if (modo.Equals(Modo.administrador))
                    {
                        g.DrawString(ultimaActualizacion, f, br, 5*res, altoPantalla * res - 30 * res - 10 * res, sfIzquierda);
                    }
                    break;
                // With polling off, a warning and an explanation are centred mid-screen.
                case EstadoEventos.desactivado:
                    f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
                    br = new SolidBrush(Color.DarkRed);
                    g.DrawString(idioma.atencion, f, br, anchoPantalla * res / 2, altoPantalla * res / 2 - 13*res, sfCentrado);
                    br = new SolidBrush(Color.White);
                    f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
                    g.DrawString(idioma.infoLive, f, br, anchoPantalla * res / 2, altoPantalla * res / 2, sfCentrado);
                    break;
            }
            //Pintar hora
            g.DrawString(DateTime.Now.ToString("HH:mm"), fh, br, 179 * res, 10 * res);

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Shows the exit prompt, the donation text and button, and the logo above the bottom area.
        /// </summary>
        private void pintarSalir(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.salir, f, br, ((anchoPantalla - 30) / 2) * res, 3 * res, sfCentrado);

            volver.draw(g);
            salir.draw(g);

            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            br = new SolidBrush(Color.White);
            g.DrawString(idioma.pulseSalir, f, br, anchoPantalla * res / 2, altoPantalla * res / 4, sfCentrado);
            g.DrawString(idioma.infoDonacion, f, br, anchoPantalla * res / 2, altoPantalla * res - 120 * res, sfCentrado);
            donar.draw(g);
            // The logo's bottom sits 15 units plus the bar image's height above the screen bottom.
            g.DrawImage(logo, new Rectangle(10*res, altoPantalla * res - (logo.Height/invres) - (barra.Height / invres) - 15*res, logo.Width / invres, logo.Height / invres), 0, 0, logo.Width, logo.Height, GraphicsUnit.Pixel, transparent);


            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Three images at y 60 are placed left, centred and right-aligned, with captions at y 130
        /// aligned to match. The logo sits in the bottom-right corner above a margin equal to the
        /// bar image's height.
        /// </summary>
        private void pintarAcercaDe(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.acercaDe, f, br, ((anchoPantalla - 30) / 2) * res, 3 * res, sfCentrado);

            g.DrawImage(valrinor, new Rectangle(10 * res, 60 * res, valrinor.Width / invres, valrinor.Height / invres), 0, 0, valrinor.Width, valrinor.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(chin, new Rectangle((anchoPantalla / 2) * res - (chin.Width / invres / 2), 60 * res, chin.Width / invres , chin.Height / invres), 0, 0, chin.Width, chin.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(ivan, new Rectangle(((anchoPantalla - 10)*res) - ivan.Width/invres, 60*res, ivan.Width/invres, ivan.Height/invres), 0, 0, ivan.Width, ivan.Height, GraphicsUnit.Pixel, transparent);

            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            br = new SolidBrush(Color.White);
            g.DrawString(idioma.desarrollado, f, br, anchoPantalla * res / 2, 40*res, sfCentrado);
            g.DrawString("Juan Pérez", f, br, 10 * res, 130 * res, sfIzquierda);
            g.DrawString("Kitoblanco", f, br, anchoPantalla * res / 2, 130 * res, sfCentrado);
            g.DrawString("Luis Gómez", f, br, (anchoPantalla - 10) * res, 130 * res, sfDerecha);
            
            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Underline);
            g.DrawString(Global.liga+" "+Global.version, f, br, 10*res, 155*res);
            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            g.DrawString(idioma.infoAcercaDe, f, br, 10 * res, 170 * res);
            volver.draw(g);
            g.DrawImage(logo, new Rectangle(anchoPantalla * res - (logo.Width/invres), altoPantalla * res - (logo.Height / invres) - (barra.Height / invres), logo.Width / invres, logo.Height / invres), 0, 0, logo.Width, logo.Height, GraphicsUnit.Pixel, transparent);

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// First resets every visible row to white text with no background, then highlights the
        /// selected language if it is visible, then paints. The reset pass clears the previous
        /// highlight. With indiceIdioma 9 and posIdioma 4, row 5 is highlighted; with posIdioma 1
        /// the selection is off the list and no row is.
        /// </summary>
        private void pintarIdioma(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.idioma, f, br, ((anchoPantalla - 30) / 2) * res, 3 * res, sfCentrado);

            volver.draw(g);

            for (int i = 0; i < celdasIdioma.Length && i < idiomas.Length; i++)
            {
                celdasIdioma[i].textoI = this.idiomas[i + this.posIdioma];
                celdasIdioma[i].bandera = this.banderas[i + this.posIdioma];
                celdasIdioma[i].setTextColor(Color.White);
                celdasIdioma[i].pintarFondo = false;
            }
            if (indiceIdioma - posIdioma >= 0 && indiceIdioma - posIdioma < celdasIdioma.Length)
            {
                celdasIdioma[indiceIdioma - posIdioma].setTextColor(Color.Black);
                celdasIdioma[indiceIdioma - posIdioma].pintarFondo = true;
            }
            for (int i = 0; i < celdasIdioma.Length && i < idiomas.Length; i++)
            {
                celdasIdioma[i].pintar(g);
            }

            this.guardar.draw(g);
            // The save label is drawn at the same y as the save button.
            g.DrawString(this.idioma.guardar, f, br, ((anchoPantalla) / 2) * res, (40 + anchoCeldaIdioma * numeroCeldasIdioma + 5) * res, sfCentrado);

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }

        /// <summary>
        /// Shows one match from clasificacion.partidos: kickoff or round date, phase, score, team
        /// names with flags, and one line per goal on each side.
        /// </summary>
        private void pintarPartido(Graphics g)
        {
            g.DrawImage(this.fondo1, new Rectangle(0, altoPantalla * res - (fondo.Height / invres), anchoPantalla * res, fondo.Height / invres), 0, 0, fondo.Width, fondo.Height, GraphicsUnit.Pixel, transparent);
            g.DrawImage(barra, new Rectangle(0, 0, barra.Width / invres, barra.Height / invres), 0, 0, barra.Width, barra.Height, GraphicsUnit.Pixel, transparent);
            Brush br = new SolidBrush(Global.colorTitulo);
            Font f = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
            g.DrawString(idioma.partido, f, br, ((anchoPantalla * res)/ 2), 3 * res, sfCentrado);

            volver.draw(g);
            volverPartidos.draw(g);
            siguiente.draw(g);
            anterior.draw(g);

            br = new SolidBrush(Color.White);
            Font fMarcador = new Font(FontFamily.GenericSansSerif, 25, FontStyle.Regular);
            Font fGoles = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            String fVer = clasificacion.partidos[this.indicePartido].fecha;
            // Uses the same timestamp rule as the rounds screen; a short fecha falls back to the
            // round's date text.
            if (fVer.Length > 5)
            {
                Partido p = clasificacion.partidos[this.indicePartido];
                String dia = p.hora.Substring(0, 2);
                String mes = p.hora.Substring(3, 2);
                String ano = p.hora.Substring(6, 4);
                String hora = p.hora.Substring(11, 2);
                String minuto = p.hora.Substring(14, 2);
                String segundo = p.hora.Substring(17, 2);
                DateTime d = new DateTime(int.Parse(ano), int.Parse(mes), int.Parse(dia), int.Parse(hora), int.Parse(minuto), int.Parse(segundo));
                TimeZone tz = TimeZone.CurrentTimeZone;
                d = new DateTime(d.Ticks + this.offsetTotal);
                d = tz.ToLocalTime(d);
                hora = "" + d.Hour;
                if (hora.Length < 2)
                {
                    hora = "0" + hora;
                }
                minuto = "" + d.Minute;
                if (minuto.Length < 2)
                {
                    minuto = "0" + minuto;
                }
                dia = "" + d.Day;
                if (dia.Length < 2)
                {
                    dia = "0" + dia;
                }
                mes = "" + d.Month;
                if (mes.Length < 2)
                {
                    mes = "0" + mes;
                }
                ano = "" + d.Year;
                String horaV = dia + "/" + mes + "/" + ano + " - " + hora + ":" + minuto;
                g.DrawString(horaV, f, br, anchoPantalla * res / 2, 30 * res, sfCentrado);
            }
            else
            {
                g.DrawString(jornadas[clasificacion.partidos[this.indicePartido].jornada - 1].fecha, f, br, anchoPantalla*res / 2, 30 * res, sfCentrado);
            }
            switch (clasificacion.partidos[this.indicePartido].parte)
            {
                case "Tiempo1":
                    g.DrawString(idioma.primerTiempo, f, br, anchoPantalla * res / 2, 45 * res, sfCentrado);
                    break;
                case "Descanso":
                    g.DrawString(idioma.descanso, f, br, anchoPantalla * res / 2, 45 * res, sfCentrado);
                    break;
                case "Tiempo2":
                    g.DrawString(idioma.segundoTiempo, f, br, anchoPantalla * res / 2, 45 * res, sfCentrado);
                    break;
                case "Final":
                    g.DrawString(idioma.final, f, br, anchoPantalla * res / 2, 45 * res, sfCentrado);
                    break;
            }
            g.DrawString(clasificacion.partidos[this.indicePartido].resultado, fMarcador, br, anchoPantalla * res / 2, 80 * res, sfCentrado);
            g.DrawString(clasificacion.partidos[this.indicePartido].local, f, br, 10 * res, 60 * res, sfIzquierda);
            // Flags are looked up by translated name, and the first matching team wins.
            for (int i = 0; i < this.numeroEquipos; i++)
            {
                if (this.equipos[i].nombre.Equals(clasificacion.partidos[this.indicePartido].local))
                {
                    g.DrawImage(this.equipos[i].bandera, new Rectangle(10 * res, 80 * res, 75 * res, 75 * res), 0, 0, equipos[i].bandera.Width, equipos[i].bandera.Height, GraphicsUnit.Pixel, transparent);
                    break;
                }
            }
            g.DrawString(clasificacion.partidos[this.indicePartido].visitante, f, br, (anchoPantalla - 10) * res, 60*res, sfDerecha);
            for (int i = 0; i < this.numeroEquipos; i++)
            {
                if (this.equipos[i].nombre.Equals(clasificacion.partidos[this.indicePartido].visitante))
                {
                    g.DrawImage(this.equipos[i].bandera, new Rectangle((anchoPantalla - 10)*res - (75 * res), 80 * res, 75 * res, 75 * res), 0, 0, equipos[i].bandera.Width, equipos[i].bandera.Height, GraphicsUnit.Pixel, transparent);
                    break;
                }
            }
            List<String> golesLocal = clasificacion.partidos[this.indicePartido].golesLocal;
            // Goal lines start at 160 units and move down 15 per goal, so the third goal is at
            // 190. Home goals are left-aligned at 10, away goals right-aligned 10 units from the
            // right edge.
            for(int i=0; i<golesLocal.Count; i++){
                g.DrawString(golesLocal[i], fGoles, br, 10 * res, (160 + (i*15)) * res, sfIzquierda);
            }
            List<String> golesVisitante = clasificacion.partidos[this.indicePartido].golesVisitante;
            for (int i = 0; i < golesVisitante.Count; i++)
            {
                g.DrawString(golesVisitante[i], fGoles, br, (anchoPantalla - 10)*res, (160 + (i * 15))*res, sfDerecha);
            }

            for (int i = 0; i < this.barraInferior.Length; i++)
            {
                this.barraInferior[i].draw(g);
            }
        }
        #endregion
        #region Movimientos
        /// <summary>
        /// Clears the drag flag, stores the press point as the scroll anchor and forwards the press
        /// only to the buttons of the current screen.
        /// </summary>
        private void frmPrincipal_MouseDown(object sender, MouseEventArgs e)
        {
            this.movimiento = false;
            punteroX = e.X;
            punteroY = e.Y;

            switch (this.estado)
            {
                case Estado.principal:
                    acercade.down(e.X, e.Y);
                    opciones.down(e.X, e.Y);
                    administrar.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    break;
                case Estado.actualizar:
                    this.volver.down(e.X, e.Y);
                    actualizar.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    // After the tabs see the press, the current screen's tab is pressed again if
                    // estado did not change, so its highlight stays wherever the touch landed.
                    if (this.estado.Equals(Estado.actualizar))
                    {
                        barraInferior[0].pulsar();
                    }
                    break;
                case Estado.clasificacion:
                    this.volver.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.clasificacion))
                    {
                        barraInferior[1].pulsar();
                    }
                    break;
                case Estado.partidos:
                    this.volver.down(e.X, e.Y);
                    siguiente.down(e.X, e.Y);
                    anterior.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.partidos))
                    {
                        barraInferior[2].pulsar();
                    }
                    break;
                case Estado.info:
                    volver.down(e.X, e.Y);
                    equipo.down(e.X, e.Y);
                    pichichi.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.info))
                    {
                        barraInferior[3].pulsar();
                    }
                    // The info screen also keeps its active inner tab pressed.
                    if (estadoInfo.Equals(EstadoInfo.pichichi))
                    {
                        this.pichichi.pulsar();
                    }
                    if (estadoInfo.Equals(EstadoInfo.equipo))
                    {
                        this.equipo.pulsar();
                    }

                    break;
                case Estado.live:
                    volver.down(e.X, e.Y);
                    live.down(e.X, e.Y);
                    sonido.down(e.X, e.Y);
                    vibracion.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.live))
                    {
                        barraInferior[4].pulsar();
                    }
                    break;
                case Estado.salir:
                    volver.down(e.X, e.Y);
                    salir.down(e.X, e.Y);
                    donar.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.salir))
                    {
                        barraInferior[5].pulsar();
                    }
                    break;
                case Estado.acercade:
                    volver.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    break;
                case Estado.idioma:
                    volver.down(e.X, e.Y);
                    guardar.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    break;
                case Estado.equipos:
                    this.volver.down(e.X, e.Y);
                    volverEquipos.down(e.X, e.Y);
                    siguiente.down(e.X, e.Y);
                    anterior.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    break;
                case Estado.partido:
                    this.volver.down(e.X, e.Y);
                    volverPartidos.down(e.X, e.Y);
                    siguiente.down(e.X, e.Y);
                    anterior.down(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].down(e.X, e.Y);
                    }
                    break;
            }
        }

        /// <summary>
        /// Scrolls lists by one row per threshold of drag, resetting the anchor after each step,
        /// and turns horizontal drags longer than half the screen into paging. The thresholds
        /// differ: standings, rounds and live use the raw row height in pixels, while info and
        /// languages multiply it by res, so at res 2 the info list needs 60 pixels per step.
        /// </summary>
        private void frmPrincipal_MouseMove(object sender, MouseEventArgs e)
        {
            switch (estado)
            {
                case Estado.principal:
                    acercade.move(e.X, e.Y);
                    opciones.move(e.X, e.Y);
                    administrar.move(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    break;
                case Estado.actualizar:
                    volver.move(e.X, e.Y);
                    actualizar.move(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.actualizar))
                    {
                        barraInferior[0].pulsar();
                    }
                    break;
                case Estado.clasificacion:
                    volver.move(e.X, e.Y);
                    if (punteroY - e.Y > anchoCeldaClasificacion)
                    {
                        this.punteroY = e.Y;
                        this.movimiento = true;
                        this.posClasificacion++;
                        // With 20 teams and 6 rows, the offset stops at 14.
                        if (posClasificacion == equipos.Count - numeroCeldasClasificacion + 1)
                        {
                            posClasificacion = equipos.Count - numeroCeldasClasificacion;
                        }
                    }
                    if (e.Y - punteroY > anchoCeldaClasificacion)
                    {
                        this.punteroY = e.Y;
                        this.movimiento = true;
                        this.posClasificacion--;
                        if (posClasificacion == -1)
                        {
                            posClasificacion = 0;
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.clasificacion))
                    {
                        barraInferior[1].pulsar();
                    }
                    break;
                case Estado.partidos:
                    volver.move(e.X, e.Y);
                    siguiente.move(e.X, e.Y);
                    anterior.move(e.X, e.Y);
                    if (punteroY - e.Y > anchoCeldaClasificacion)
                    {
                        this.punteroY = e.Y;
                        this.movimiento = true;
                        // A round with no more matches than rows does not scroll down.
                        if (this.jornadas[indiceJornada].partidos.Count > numeroCeldas)
                        {
                            this.posJornada++;
                            if (posJornada == this.jornadas[indiceJornada].partidos.Count - numeroCeldas + 1)
                            {
                                this.posJornada = this.jornadas[indiceJornada].partidos.Count - numeroCeldas;
                            }
                        }
                    }
                    if (e.Y - punteroY > anchoCeldaClasificacion)
                    {
                        this.punteroY = e.Y;
                        this.movimiento = true;
                        this.posJornada--;
                        if (posJornada == -1)
                        {
                            this.posJornada = 0;
                        }
                    }
                    // At res 2 the drag must exceed 240 pixels. A right drag goes to the previous
                    // round and a left drag to the next, both wrapping.
                    if (e.X - punteroX > anchoPantalla*res / 2)
                    {
                        this.indiceJornada--;
                        if (indiceJornada == -1)
                        {
                            indiceJornada = Global.numJornadas - 1;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    if (punteroX - e.X > anchoPantalla*res / 2)
                    {
                        this.indiceJornada++;
                        if (indiceJornada == Global.numJornadas)
                        {
                            indiceJornada = 0;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.partidos))
                    {
                        barraInferior[2].pulsar();
                    }
                    break;
                case Estado.info:
                    volver.move(e.X, e.Y);
                    equipo.move(e.X, e.Y);
                    pichichi.move(e.X, e.Y);
                    if (punteroY - e.Y > (anchoCeldaEquipo*res))
                    {
                        this.movimiento = true;
                        this.punteroY = e.Y;
                        this.posEquipo++;
                        switch (estadoInfo)
                        {
                            case EstadoInfo.equipo:
                                // When the list is shorter than the rows, the offset stays 0.
                                if (this.equipos.Count >= celdasEquipo.Length)
                                {
                                    if (this.posEquipo > this.equipos.Count - celdasEquipo.Length)
                                    {
                                        this.posEquipo = this.equipos.Count - celdasEquipo.Length;
                                    }
                                }
                                else
                                {
                                    this.posEquipo = 0;
                                }
                                break;
                            case EstadoInfo.pichichi:
                                if (this.jugadores.Count >= celdasEquipo.Length)
                                {
                                    if (this.posEquipo > this.jugadores.Count - celdasEquipo.Length)
                                    {
                                        this.posEquipo = this.jugadores.Count - celdasEquipo.Length;
                                    }
                                }
                                else
                                {
                                    this.posEquipo = 0;
                                }
                                break;
                        }
                    }
                    if (e.Y - punteroY > (anchoCeldaEquipo*res))
                    {
                        this.movimiento = true;
                        this.punteroY = e.Y;
                        this.posEquipo--;
                        if (this.posEquipo < 0)
                        {
                            this.posEquipo = 0;
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.info))
                    {
                        barraInferior[3].pulsar();
                    }
                    if (estadoInfo.Equals(EstadoInfo.pichichi))
                    {
                        this.pichichi.pulsar();
                    }
                    if (estadoInfo.Equals(EstadoInfo.equipo))
                    {
                        this.equipo.pulsar();
                    }

                    break;
                case Estado.live:
                    volver.move(e.X, e.Y);
                    live.move(e.X, e.Y);
                    sonido.move(e.X, e.Y);
                    vibracion.move(e.X, e.Y);
                    // Clamped so the deepest start is Rows.Count - 1 minus the row count. Before
                    // any feed there is no evento table, the access throws and the offset falls
                    // back to 0.
                    if (punteroY - e.Y > anchoCeldaEvento)
                    {
                        this.indiceEvento++;
                        try
                        {
                            lock (cerrojoEventos)
                            {
                                if (eventosDS.Tables["evento"].Rows.Count - 1 >= celdasEvento.Length)
                                {
                                    if (this.indiceEvento > eventosDS.Tables["evento"].Rows.Count - 1 - celdasEvento.Length)
                                    {
                                        this.indiceEvento = eventosDS.Tables["evento"].Rows.Count - 1 - celdasEvento.Length;
                                    }

                                }
                                else
                                {
                                    indiceEvento = 0;
                                }
                            }
                        }
                        catch
                        {
                            indiceEvento = 0;
                        }
                        punteroY = e.Y;
                    }
                    // Scrolling back up stops at 0 and reads no rows, so it needs no lock.
                    if (e.Y - punteroY > anchoCeldaEvento)
                    {
                        if (this.indiceEvento > 0)
                        {
                            this.indiceEvento--;
                        }
                        punteroY = e.Y;
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (estado.Equals(Estado.live))
                    {
                        barraInferior[4].pulsar();
                    }
                    break;
                case Estado.salir:
                    volver.move(e.X, e.Y);
                    salir.move(e.X, e.Y);
                    donar.move(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    if (estado.Equals(Estado.salir))
                    {
                        barraInferior[5].pulsar();
                    }
                    break;
                case Estado.acercade:
                    volver.move(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    break;
                case Estado.idioma:
                    volver.move(e.X, e.Y);
                    guardar.move(e.X, e.Y);
                    // The step threshold is the row height times res. The clamp allows offsets up
                    // to 21 minus the row count, which is 14 with 7 rows.
                    if (this.punteroY - e.Y > (anchoCeldaIdioma * res))
                    {
                        this.movimiento = true;
                        this.punteroY = e.Y;
                        this.posIdioma++;
                        if (this.idiomas.Length >= celdasIdioma.Length)
                        {
                            if (this.posIdioma > banderas.Length - celdasIdioma.Length)
                            {
                                this.posIdioma = banderas.Length - celdasIdioma.Length;
                            }
                        }
                        else
                        {
                            this.posIdioma = 0;
                        }
                    }
                    if (e.Y - this.punteroY > (anchoCeldaIdioma * res))
                    {
                        this.movimiento = true;
                        this.punteroY = e.Y;
                        this.posIdioma--;
                        if (this.posIdioma < 0)
                        {
                            this.posIdioma = 0;
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    break;
                case Estado.equipos:
                    volver.move(e.X, e.Y);
                    volverEquipos.move(e.X, e.Y);
                    siguiente.move(e.X, e.Y);
                    anterior.move(e.X, e.Y);
                    // The page follows the finger pixel by pixel. Dragging down is capped at 0,
                    // and pintarEquipos applies the lower limit.
                    if (punteroY - e.Y > 0)
                    {
                        this.desplazamientoY -= punteroY - e.Y;
                        this.punteroY = e.Y;
                    }
                    if (punteroY - e.Y < 0)
                    {
                        this.desplazamientoY -= punteroY - e.Y;
                        if (this.desplazamientoY > 0)
                        {
                            this.desplazamientoY = 0;
                        }
                        this.punteroY = e.Y;
                    }
                    // The same half-width swipe as the rounds screen, moving through equipos with
                    // wrap-around.
                    if (e.X - punteroX > anchoPantalla * res / 2)
                    {
                        this.indiceInfo--;
                        if (indiceInfo == -1)
                        {
                            indiceInfo = equipos.Count - 1;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    if (punteroX - e.X > anchoPantalla * res / 2)
                    {
                        this.indiceInfo++;
                        if (indiceInfo == equipos.Count)
                        {
                            indiceInfo = 0;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    break;
                case Estado.partido:
                    volver.move(e.X, e.Y);
                    volverPartidos.move(e.X, e.Y);
                    siguiente.move(e.X, e.Y);
                    anterior.move(e.X, e.Y);
                    if (e.X - punteroX > anchoPantalla * res / 2)
                    {
                        this.indicePartido--;
                        if (indicePartido == -1)
                        {
                            indicePartido = clasificacion.partidos.Count - 1;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    if (punteroX - e.X > anchoPantalla * res / 2)
                    {
                        this.indicePartido++;
                        if (indicePartido == clasificacion.partidos.Count)
                        {
                            indicePartido = 0;
                        }
                        this.punteroX = e.X;
                        this.movimiento = true;
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].move(e.X, e.Y);
                    }
                    break;
            }
        }

        /// <summary>
        /// Forwards the release to the current screen's buttons and, when the press produced no
        /// scroll or swipe, treats it as a tap on a list row. It ends by sleeping 100 ms on the UI
        /// thread.
        /// </summary>
        private void frmPrincipal_MouseUp(object sender, MouseEventArgs e)
        {
            switch (this.estado)
            {
                case Estado.principal:
                    acercade.up(e.X, e.Y);
                    opciones.up(e.X, e.Y);
                    administrar.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    break;
                case Estado.actualizar:
                    volver.up(e.X, e.Y);
                    actualizar.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.actualizar))
                    {
                        barraInferior[0].pulsar();
                    }
                    break;
                case Estado.clasificacion:
                    volver.up(e.X, e.Y);
                    if (!movimiento)
                    {
                        // The tapped standings row is matched to its index in the name-sorted
                        // equipos list, because the detail screen indexes equipos.
                        for (int i = 0; i < this.celdasClasificacion.Length && i < clasificacion.equipos.Count; i++)
                        {
                            if (celdasClasificacion[i].tocada(e.X, e.Y))
                            {
                                for (int j = 0; j < this.equipos.Count; j++)
                                {
                                    if (equipos[j].Equals(clasificacion.equipos[posClasificacion + i]))
                                    {
                                        this.indiceInfo = j;
                                        this.estadoAnterior = Estado.clasificacion;
                                        this.estado = Estado.equipos;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.clasificacion))
                    {
                        barraInferior[1].pulsar();
                    }
                    break;
                case Estado.partidos:
                    volver.up(e.X, e.Y);
                    siguiente.up(e.X, e.Y);
                    anterior.up(e.X, e.Y);
                    if (!movimiento)
                    {
                        // The tapped match is looked up in the partidos array to get the index the
                        // detail screen uses; estadoAnterior lets the back button return here.
                        for (int i = 0; i < this.celdas.Length && i < this.jornadas[this.indiceJornada].partidos.Count; i++)
                        {
                            if (celdas[i].tocada(e.X, e.Y))
                            {
                                Partido p = this.jornadas[this.indiceJornada].partidos[this.posJornada + i];
                                for (int j = 0; j < partidos.Length; j++)
                                {
                                    if (p.Equals(partidos[j]))
                                    {
                                        indicePartido = j;
                                        this.estadoAnterior = Estado.partidos;
                                        this.estado = Estado.partido;
                                    }
                                }
                            }
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.partidos))
                    {
                        barraInferior[2].pulsar();
                    }
                    break;
                case Estado.info:
                    volver.up(e.X, e.Y);
                    equipo.up(e.X, e.Y);
                    pichichi.up(e.X, e.Y);
                    if (!movimiento && estadoInfo.Equals(EstadoInfo.equipo))
                    {
                        // The teams tab lists equipos in order, so the row index plus the scroll
                        // offset is already the equipos index.
                        for (int i = 0; i < celdasEquipo.Length && i < equipos.Count; i++)
                        {
                            if (celdasEquipo[i].tocada(e.X, e.Y))
                            {
                                this.indiceInfo = i + posEquipo;
                                this.estadoAnterior = Estado.info;
                                this.estado = Estado.equipos;
                            }
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.info))
                    {
                        barraInferior[3].pulsar();
                    }
                    if (estadoInfo.Equals(EstadoInfo.pichichi))
                    {
                        this.pichichi.pulsar();
                    }
                    if (estadoInfo.Equals(EstadoInfo.equipo))
                    {
                        this.equipo.pulsar();
                    }
                    break;
                case Estado.live:
                    this.volver.up(e.X, e.Y);
                    live.up(e.X, e.Y);
                    sonido.up(e.X, e.Y);
                    vibracion.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (estado.Equals(Estado.live))
                    {
                        barraInferior[4].pulsar();
                    }
                    break;
                case Estado.salir:
                    this.volver.up(e.X, e.Y);
                    salir.up(e.X, e.Y);
                    donar.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    if (this.estado.Equals(Estado.salir))
                    {
                        barraInferior[5].pulsar();
                    }
                    break;
                case Estado.acercade:
                    this.volver.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    break;
                case Estado.idioma:
                    this.volver.up(e.X, e.Y);
                    this.guardar.up(e.X, e.Y);
                    // Tapping a language applies it at once as a preview. Only guardar keeps it,
                    // and volver reverts it.
                    if (!movimiento)
                    {
                        for (int i = 0; i < this.celdasIdioma.Length && i < this.idiomas.Length; i++)
                        {
                            if (celdasIdioma[i].tocada(e.X, e.Y))
                            {
                                this.indiceIdioma = i + this.posIdioma;
                                this.establecerIdioma(this.indiceIdioma);
                            }
                        }
                    }
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    break;
                case Estado.equipos:
                    this.volver.up(e.X, e.Y);
                    volverEquipos.up(e.X, e.Y);
                    siguiente.up(e.X, e.Y);
                    anterior.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    break;
                case Estado.partido:
                    this.volver.up(e.X, e.Y);
                    volverPartidos.up(e.X, e.Y);
                    siguiente.up(e.X, e.Y);
                    anterior.up(e.X, e.Y);
                    for (int i = 0; i < this.barraInferior.Length; i++)
                    {
                        this.barraInferior[i].up(e.X, e.Y);
                    }
                    break;
            }
            Thread.Sleep(100);
        }
        #endregion
        #region Metodos de ayuda
        /// <summary>
        /// Writes the whole teams document back to its file, so the language number is read again
        /// on the next load. equiposDS must already be loaded.
        /// </summary>
        private void guardarConfig()
        {
            equiposDS.Tables["Idioma"].Rows[0]["numero"] = indiceIdioma;
            equiposDS.WriteXml(this.path + "/Equipos10.xml");
        }

        /// <summary>
        /// DTDs are skipped and no resolver is set, so no external references are fetched. The
        /// reader is closed when the using block ends, even if ReadXml throws.
        /// </summary>
        private void leerXmlSeguro(DataSet ds, String fichero)
        {
            XmlReaderSettings ajustes = new XmlReaderSettings();
            ajustes.DtdProcessing = DtdProcessing.Ignore;
            ajustes.XmlResolver = null;
            using (XmlReader lector = XmlReader.Create(fichero, ajustes))
            {
                ds.ReadXml(lector);
            }
        }

        /// <summary>
        /// Opens the donation page with a locale code chosen from the language index; for example,
        /// 3 gives DE. Indices 0, 10 and 15 use GB, and an index outside 0 to 20 keeps ES.
        /// Process.Start hands the assembled address to the system.
        /// </summary>
        private void abrirDonar()
        {
            String enlace = "";
            String ID_NEGOCIO = "YOUR_PAYPAL_BUSINESS_ID";
            String DESCRIPCION_PRODUCTO = "Sample%20Studio%20Pocket%20League%2010";
            String CODIGO_PAIS = "ES";
            switch (this.indiceIdioma)
            {
                case 0: CODIGO_PAIS = "GB";
                    break;
                case 1: CODIGO_PAIS = "ES";
                    break;
                case 2: CODIGO_PAIS = "FR";
                    break;
                case 3: CODIGO_PAIS = "DE";
                    break;
                case 4: CODIGO_PAIS = "NL";
                    break;
                case 5: CODIGO_PAIS = "PT";
                    break;
                case 6: CODIGO_PAIS = "HU";
                    break;
                case 7: CODIGO_PAIS = "BR";
                    break;
                case 8: CODIGO_PAIS = "PL";
                    break;
                case 9: CODIGO_PAIS = "CZ";
                    break;
                case 10: CODIGO_PAIS = "GB";
                    break;
                case 11: CODIGO_PAIS = "IT";
                    break;
                case 12: CODIGO_PAIS = "RU";
                    break;
                case 13: CODIGO_PAIS = "HR";
                    break;
                case 14: CODIGO_PAIS = "GR";
                    break;
                case 15: CODIGO_PAIS = "GB";
                    break;
                case 16: CODIGO_PAIS = "C2";
                    break;
                case 17: CODIGO_PAIS = "DK";
                    break;
                case 18: CODIGO_PAIS = "ES";
                    break;
                case 19: CODIGO_PAIS = "ES";
                    break;
                case 20: CODIGO_PAIS = "ES";
                    break;
            }
            String MONEDA = "EUR";
            enlace += "https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business=" + ID_NEGOCIO + "&lc=" + CODIGO_PAIS + "&item_name=" + DESCRIPCION_PRODUCTO + "&currency_code=" + MONEDA + "&bn=PP%2dDonationsBF";
            System.Diagnostics.Process.Start(enlace, "");
        }

        /// <summary>
        /// Streams the response in 512-byte chunks into the given file, which FileMode.Create
        /// creates or truncates, and returns true only after the full copy. Any exception closes
        /// what was opened, optionally shows the error text and returns false, which can leave a
        /// partial file. Callers download into .tmp files and copy over the real file only on true.
        /// The path parameter hides the field of the same name.
        /// </summary>
        private bool download(String url, String path, bool mostrarCursor, bool mostrarAviso)
        {
            if (mostrarCursor)
            {
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();
            }
            WebResponse response = null;
            FileStream fs = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // Each request gets 30 seconds before failing, and the connection is not kept for
                // reuse.
                request.Timeout = 30000;
                request.KeepAlive = false;
                response = request.GetResponse();
                Stream resStream = response.GetResponseStream();
                BinaryReader br = new BinaryReader(resStream);
                int bufferSize = 512;
                fs = File.Open(path, FileMode.Create);
                BinaryWriter w = new BinaryWriter(fs);
                byte[] b = new byte[bufferSize];
                int K;
                while ((K = br.Read(b, 0, b.Length)) > 0)
                {
                    w.Write(b, 0, K);
                }
                resStream.Close();
                br.Close();
                w.Close();
                fs.Close();
                if (mostrarCursor)
                {
                    Cursor.Current = Cursors.Default;
                    Cursor.Hide();
                }
                return true;
            }
            catch
            {
                if (fs != null)
                {
                    fs.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (mostrarAviso)
                {
                    MessageBox.Show(idioma.errorActualizar);
                }
                if (mostrarCursor)
                {
                    Cursor.Current = Cursors.Default;
                    Cursor.Hide();
                }
                return false;
            }
        }

        /// <summary>
        /// When called from actualizarEventos it runs on the poll thread, so the one-second
        /// vibration pulse delays polling, not the UI.
        /// </summary>
        public void avisarGol()
        {
            switch (eAviso)
            {
                case EstadoAviso.sonido:
                    reproductor.Play();
                    break;
                case EstadoAviso.vibracion:
                    vib.SetLedStatus(1, Led.LedState.On);
                    Thread.Sleep(1000);
                    vib.SetLedStatus(1, Led.LedState.Off);
                    break;
                case EstadoAviso.vibrarysonar:
                    reproductor.Play();
                    vib.SetLedStatus(1, Led.LedState.On);
                    Thread.Sleep(1000);
                    vib.SetLedStatus(1, Led.LedState.Off);
                    break;
            }
        }

        /// <summary>
        /// The flag is set before the thread starts, so the poll loop's first check already sees it
        /// as on.
        /// </summary>
        private void activaEventos()
        {
            eEventos = EstadoEventos.activado;
            hilo = new Thread(refrescoEventos);
            hilo.Priority = ThreadPriority.AboveNormal;
            hilo.Start();
        }

        /// <summary>
        /// Clears the live switch and animation, drops the flag and aborts the poll thread. Callers
        /// check for activado first, and activaEventos sets that flag and hilo together.
        /// </summary>
        private void desactivaEventos()
        {
            this.live.activo = false;
            barraInferior[4].animar = false;
            eEventos = EstadoEventos.desactivado;
            hilo.Abort();
        }

        /// <summary>
        /// Polls the first source, then the second and third if the earlier ones fail to download.
        /// After a success it waits 20 seconds; if all three fail it waits 5. Each round appends a
        /// source tag or a dot to ultimaActualizacion.
        /// </summary>
        private void refrescoEventos()
        {
            while (this.eEventos.Equals(EstadoEventos.activado))
            {
                if (actualizarEventos("http://" + Global.dirFTP + ".feeds.example/" + Global.dirFTP + "/Eventos10.xml"))
                {
                    ultimaActualizacion += " feeds";
                    Thread.Sleep(20000);
                }
                else
                {
                    if (actualizarEventos("http://203.0.113.21/cuatr2/" + Global.dirFTP + "/Eventos10.xml"))
                    {
                        ultimaActualizacion += " telefonica";
                        Thread.Sleep(20000);
                    }
                    else
                    {
                        if (actualizarEventos("http://webs.mirror.example/user/" + Global.dirFTP + "/Eventos10.xml"))
                        {
                            ultimaActualizacion += " ono";
                            Thread.Sleep(20000);
                        }
                        else
                        {
                            ultimaActualizacion += ".";
                            Thread.Sleep(5000);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Downloads to a temporary file and, only if polling is still on, replaces the events file
        /// and parses it. Rows above the previously newest event number are new. With old top 41
        /// and new rows 43, 42, 41, 40, row 43 starts a matches reload, rows 43 and 42 are checked
        /// for a goal, and the walk stops at 41 or at the first goal, which fires one alert.
        /// Returns the download result, so a parse failure still counts as success for the poll
        /// loop.
        /// </summary>
        private bool actualizarEventos(string url)
        {
            bool r = download(url, path + "/Eventos10.tmp", false, false);
            if (r)
            {
                if (eEventos.Equals(EstadoEventos.activado))
                {
                    File.Copy(path + "/Eventos10.tmp", path + "/Eventos10.xml", true);
                    // Each new feed scrolls the live list back to the top.
                    indiceEvento = 0;
                    DataSet aux = new DataSet("eventos");
                    try
                    {
                        leerXmlSeguro(aux, path + "/Eventos10.xml");
                        ultimoEvento = 0;
                        try
                        {
                            // ultimoEvento comes from the first row of the set being replaced. An
                            // empty set, or one without an evento table, leaves it at 0, so the
                            // walk covers the new feed up to its first goal.
                            if (eventosDS.Tables["evento"].Rows.Count - 1 > 0)
                            {
                                ultimoEvento = int.Parse(this.eventosDS.Tables["evento"].Rows[0]["ne"].ToString());
                            }
                        }
                        catch { }
                        // Only the swap needs the lock; afterwards this thread reads the set it
                        // just installed.
                        lock (this.cerrojoEventos)
                        {
                            this.eventosDS = aux;
                        }
                        for (int i = 0; i < this.eventosDS.Tables["evento"].Rows.Count - 1; i++)
                        {
                            if (int.Parse(this.eventosDS.Tables["evento"].Rows[i]["ne"].ToString()) == ultimoEvento)
                            {
                                break;
                            }
                            // The reload thread is started once per feed, on the first new row.
                            if (i == 0)
                            {
                                new Thread(actualizarPartidos).Start();
                            }
                            if (this.eventosDS.Tables["evento"].Rows[i]["tevento"].ToString().Equals("GOL"))
                            {
                                this.avisarGol();
                                break;
                            }
                        }
                        this.ultimaActualizacion = DateTime.Now.ToString();
                    }
                    catch {}
                }
            }
            return r;
        }

        /// <summary>
        /// Silently fetches the matches file from the three sources in turn. On success it replaces
        /// the file and schedules a reload, which keeps the current screen because polling is on.
        /// </summary>
        private void actualizarPartidos()
        {
            bool correcto = download("http://" + Global.dirFTP + ".feeds.example/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
            if (!correcto)
            {
                correcto = download("http://203.0.113.21/cuatr2/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
            }
            if (!correcto)
            {
                correcto = download("http://webs.mirror.example/user/" + Global.dirFTP + "/Partidos10.xml", path + "/Partidos10.tmp", false, false);
            }
            if (correcto)
            {
                File.Copy(path + "/Partidos10.tmp", path + "/Partidos10.xml", true);
                timerCarga = new System.Threading.Timer(new TimerCallback(onTimerCarga), this, 0, -1);
            }
        }

        #endregion
    }
}
