/*
 * Paints one text-only row: white separator lines, an optional white background, and three strings
 * aligned left, right and centre, in white text by default. There is no image, so the left string
 * starts at 10*res instead of leaving room for a flag. Offsets scale with Global.res, copied at
 * construction, and tocada hit-tests a point against the row.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Premier_League_Pocket_10
{
    public class CeldaPichichi
    {
        private int posX;

        private int posY;

        private int lenX;

        private int lenY;

        /// <summary>
        /// Scale factor read once from Global.res, so rows keep their size if Global.res changes
        /// later.
        /// </summary>
        private int res;

        public bool pintarFondo;

        public string textoI = "";

        public string textoD = "";

        public string textoC = "";

        private StringFormat sfCentrado = new StringFormat();

        private StringFormat sfDerecha = new StringFormat();

        private StringFormat sfIzquierda = new StringFormat();

        private Font font;

        private SolidBrush brocha;

        private Pen lapiz;

        private ImageAttributes transparent;

        public CeldaPichichi(int posX, int posY, int lenX, int lenY)
        {
            this.posX = posX;
            this.posY = posY;
            this.lenX = lenX;
            this.lenY = lenY;
            this.res = Global.res;
            this.sfCentrado.Alignment = StringAlignment.Center;
            this.sfDerecha.Alignment = StringAlignment.Far;
            this.sfIzquierda.Alignment = StringAlignment.Near;
            this.font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Regular);
            // The default text colour is white, so on a white background set by pintarFondo,
            // setTextColor must change it or the text is invisible.
            this.brocha = new SolidBrush(Color.White);
            this.lapiz = new Pen(Color.White, this.res);
            this.transparent = new ImageAttributes();
            this.transparent.SetColorKey(Color.FromArgb(166, 18, 18), Color.FromArgb(166, 18, 18));
        }

        public void setTextColor(Color color)
        {
            this.brocha.Dispose();
            // The previous brush is disposed before it is replaced, so each call frees the brush
            // it replaces.
            this.brocha = new SolidBrush(color);
        }

        public void pintar(Graphics g)
        {
            g.DrawLine(this.lapiz, this.posX, this.posY, this.posX + this.lenX, this.posY);
            g.DrawLine(this.lapiz, this.posX, this.posY + this.lenY, this.posX + this.lenX, this.posY + this.lenY);
            if (this.pintarFondo)
            {
                using (SolidBrush fondo = new SolidBrush(Color.White))
                {
                    // The fill starts one pixel below the top line and is lenY - res tall, so the
                    // bottom line stays visible.
                    g.FillRectangle(fondo, this.posX, this.posY + 1, this.lenX, this.lenY - this.res);
                }
            }
            // With posY 0 and lenY 40, the text starts at y 10; integer division truncates odd
            // heights.
            int realY = this.posY + this.lenY / 4;
            g.DrawString(this.textoI, this.font, this.brocha, 10 * this.res, realY, this.sfIzquierda);
            g.DrawString(this.textoD, this.font, this.brocha, this.lenX - 10 * this.res, realY, this.sfDerecha);
            g.DrawString(this.textoC, this.font, this.brocha, this.lenX / 2, realY, this.sfCentrado);
        }

        public bool tocada(int x, int y)
        {
            bool rtn = false;
            // Strict bounds mean a point on an edge is not a touch.
            if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
            {
                rtn = true;
            }
            return rtn;
        }
    }
}
