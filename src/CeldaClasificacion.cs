/*
 * Draws one standings row onto a Graphics surface and tests whether a point falls inside it. The
 * caller fills the public strings and bandera, then calls pintar. The first text row shows the
 * position and name. The second row shows the flag and then right-aligned numeric columns, between
 * white lines at the cell's top and bottom edges.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Premier_League_Pocket_10
{
    class CeldaClasificacion
    {
        private int posX;
        private int posY;
        private int lenX;
        private int lenY;
        /// <summary>
        /// Copied from Global.res at construction; scales the pen width and every x offset.
        /// </summary>
        private int res;
        public Image bandera;
        private Font font;
        private SolidBrush brocha;
        private ImageAttributes transparent;
        public string pos = "";
        public string nombre = "";
        public string puntos = "";
        public string jugados = "";
        public string victorias = "";
        public string empates = "";
        public string derrotas = "";
        public string golesFavor = "";
        public string golesContra = "";
        StringFormat sfCentrado = new StringFormat();
        StringFormat sfDerecha = new StringFormat();
        StringFormat sfIzquierda = new StringFormat();
        

        public CeldaClasificacion(int posX, int posY, int lenX, int lenY)
        {
            res = Global.res;
            this.posX = posX;
            this.posY = posY;
            this.lenX = lenX;
            this.lenY = lenY;

            
            sfCentrado.Alignment = StringAlignment.Center;
            sfDerecha.Alignment = StringAlignment.Far;
            sfIzquierda.Alignment = StringAlignment.Near;
            

            font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
            brocha = new SolidBrush(Color.White);
            // No color key is set, so images keep their own colors and black is not made
            // transparent.
            transparent = new ImageAttributes();
            

        }
        public void pintar(Graphics g)
        {
            Color colorTexto = Color.White;
            // The brush is recreated in white on every paint, replacing any earlier one; the pen
            // is created here and disposed at the end of the method.
            brocha.Dispose();
            brocha = new SolidBrush(colorTexto);
            Pen pen = new Pen(colorTexto, res);
            g.DrawLine(pen, posX, posY, posX + lenX, posY);
            g.DrawLine(pen, posX, posY + lenY, posX + lenX, posY + lenY);
            int y1 = posY + lenY / 8;
            int y2 = posY + 4 * (lenY / 8);

            
            g.DrawString(pos+":", font, brocha, 18*res, y1, sfDerecha);
            g.DrawString(nombre, font, brocha, 20 * res, y1, sfIzquierda);
            
            // bandera is drawn without a null check, so it must be set before pintar is called.
            g.DrawImage(bandera, new Rectangle(20 * res, y2, 18 * res, 18 * res), 0, 0, bandera.Width, bandera.Height, GraphicsUnit.Pixel, transparent);
                
              
            // Each value's right edge sits at a fixed column; with res 2, puntos ends at x 210 and
            // golesContra at x 470.
            g.DrawString(puntos, font, brocha, 105 * res, y2, sfDerecha);
            g.DrawString(jugados, font, brocha, 126 * res, y2, sfDerecha);
            g.DrawString(victorias, font, brocha, 147 * res, y2, sfDerecha);
            g.DrawString(empates, font, brocha, 168 * res, y2, sfDerecha);
            g.DrawString(derrotas, font, brocha, 189 * res, y2, sfDerecha);
            g.DrawString(golesFavor, font, brocha, 213 * res, y2, sfDerecha);
            g.DrawString(golesContra, font, brocha, 235 * res, y2, sfDerecha);
            pen.Dispose();
            
           

        } 

        /// <summary>
        /// Strict comparisons, so a point lying exactly on any edge of the cell is not counted as
        /// inside.
        /// </summary>
        public bool tocada(int x, int y)
        {
            if (x > posX && x < posX + lenX && y > posY && y < posY + lenY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
