namespace Premier_League_Pocket_10 {
    partial class frmMeterResultados {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent() {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.cboPartido = new System.Windows.Forms.ComboBox();
            this.nudJornada = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtGoles = new System.Windows.Forms.TextBox();
            this.cmdAñadir = new System.Windows.Forms.Button();
            this.cbCompleta = new System.Windows.Forms.CheckBox();
            this.listLocal = new System.Windows.Forms.ListBox();
            this.listVisitante = new System.Windows.Forms.ListBox();
            this.cmdLocal = new System.Windows.Forms.Button();
            this.cmdVisitante = new System.Windows.Forms.Button();
            this.txtJugador = new System.Windows.Forms.TextBox();
            this.lblMarcador = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Volver";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Subir";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // cboPartido
            // 
            this.cboPartido.Location = new System.Drawing.Point(3, 23);
            this.cboPartido.Name = "cboPartido";
            this.cboPartido.Size = new System.Drawing.Size(172, 22);
            this.cboPartido.TabIndex = 0;
            this.cboPartido.SelectedIndexChanged += new System.EventHandler(this.cboPartido_SelectedIndexChanged);
            // 
            // nudJornada
            // 
            this.nudJornada.Location = new System.Drawing.Point(181, 23);
            this.nudJornada.Maximum = new decimal(new int[] {
            38,
            0,
            0,
            0});
            this.nudJornada.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudJornada.Name = "nudJornada";
            this.nudJornada.Size = new System.Drawing.Size(55, 22);
            this.nudJornada.TabIndex = 1;
            this.nudJornada.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudJornada.ValueChanged += new System.EventHandler(this.nudJornada_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(185, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 20);
            this.label1.Text = "Jornada:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Partido:";
            // 
            // txtGoles
            // 
            this.txtGoles.Location = new System.Drawing.Point(3, 194);
            this.txtGoles.Multiline = true;
            this.txtGoles.Name = "txtGoles";
            this.txtGoles.Size = new System.Drawing.Size(232, 45);
            this.txtGoles.TabIndex = 7;
            // 
            // cmdAñadir
            // 
            this.cmdAñadir.Location = new System.Drawing.Point(163, 245);
            this.cmdAñadir.Name = "cmdAñadir";
            this.cmdAñadir.Size = new System.Drawing.Size(72, 20);
            this.cmdAñadir.TabIndex = 8;
            this.cmdAñadir.Text = "añadir";
            this.cmdAñadir.Click += new System.EventHandler(this.cmdAñadir_Click);
            // 
            // cbCompleta
            // 
            this.cbCompleta.Location = new System.Drawing.Point(3, 245);
            this.cbCompleta.Name = "cbCompleta";
            this.cbCompleta.Size = new System.Drawing.Size(140, 20);
            this.cbCompleta.TabIndex = 9;
            this.cbCompleta.Text = "Jornada Completa";
            // 
            // listLocal
            // 
            this.listLocal.Location = new System.Drawing.Point(4, 74);
            this.listLocal.Name = "listLocal";
            this.listLocal.Size = new System.Drawing.Size(109, 114);
            this.listLocal.TabIndex = 13;
            // 
            // listVisitante
            // 
            this.listVisitante.Location = new System.Drawing.Point(126, 74);
            this.listVisitante.Name = "listVisitante";
            this.listVisitante.Size = new System.Drawing.Size(109, 114);
            this.listVisitante.TabIndex = 14;
            // 
            // cmdLocal
            // 
            this.cmdLocal.Location = new System.Drawing.Point(4, 48);
            this.cmdLocal.Name = "cmdLocal";
            this.cmdLocal.Size = new System.Drawing.Size(45, 20);
            this.cmdLocal.TabIndex = 15;
            this.cmdLocal.Text = "Gol";
            this.cmdLocal.Click += new System.EventHandler(this.cmdLocal_Click);
            // 
            // cmdVisitante
            // 
            this.cmdVisitante.Location = new System.Drawing.Point(190, 48);
            this.cmdVisitante.Name = "cmdVisitante";
            this.cmdVisitante.Size = new System.Drawing.Size(45, 20);
            this.cmdVisitante.TabIndex = 16;
            this.cmdVisitante.Text = "Gol";
            this.cmdVisitante.Click += new System.EventHandler(this.cmdVisitante_Click);
            // 
            // txtJugador
            // 
            this.txtJugador.Location = new System.Drawing.Point(55, 48);
            this.txtJugador.Name = "txtJugador";
            this.txtJugador.Size = new System.Drawing.Size(129, 21);
            this.txtJugador.TabIndex = 17;
            // 
            // lblMarcador
            // 
            this.lblMarcador.Location = new System.Drawing.Point(101, 0);
            this.lblMarcador.Name = "lblMarcador";
            this.lblMarcador.Size = new System.Drawing.Size(42, 21);
            this.lblMarcador.TabIndex = 21;
            this.lblMarcador.Text = "0-0";
            // 
            // frmMeterResultados
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblMarcador);
            this.Controls.Add(this.txtJugador);
            this.Controls.Add(this.cmdVisitante);
            this.Controls.Add(this.cmdLocal);
            this.Controls.Add(this.listVisitante);
            this.Controls.Add(this.listLocal);
            this.Controls.Add(this.cbCompleta);
            this.Controls.Add(this.cmdAñadir);
            this.Controls.Add(this.txtGoles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudJornada);
            this.Controls.Add(this.cboPartido);
            this.Menu = this.mainMenu1;
            this.Name = "frmMeterResultados";
            this.Text = "Introducir Resultados";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.ComboBox cboPartido;
        private System.Windows.Forms.NumericUpDown nudJornada;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtGoles;
        private System.Windows.Forms.Button cmdAñadir;
        private System.Windows.Forms.CheckBox cbCompleta;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.ListBox listLocal;
        private System.Windows.Forms.ListBox listVisitante;
        private System.Windows.Forms.Button cmdLocal;
        private System.Windows.Forms.Button cmdVisitante;
        private System.Windows.Forms.TextBox txtJugador;
        private System.Windows.Forms.TextBox lblMarcador;
    }
}
