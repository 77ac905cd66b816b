using System.Drawing;
using System.Drawing.Imaging;

namespace Premier_League_Pocket_10
{
    public class CeldaEvento
    {
        private int posX;

        private int posY;

        private int lenX;

        private int lenY;

        /// <summary>
        /// Scale factor copied once from Global.res, so later changes to Global.res do not resize
        /// this cell.
        /// </summary>
        private int res;

        public Image icono;

        public string L1_textoI = "";

        public string L1_textoD = "";

        public string L1_textoC = "";

        public string L2_textoI = "";

        public string L2_textoD = "";

        public string L2_textoC = "";

        private StringFormat sfCentrado = new StringFormat();

        private StringFormat sfDerecha = new StringFormat();

        private StringFormat sfIzquierda = new StringFormat();

        /// <summary>
        /// Font for the second line's strings. fontG is the larger one used for the first line.
        /// </summary>
        private Font fontP;

        private Font fontG;

        private Font fontP2;

        private SolidBrush brocha;

        private Pen lapiz;

        private ImageAttributes transparent;

        public CeldaEvento(int posX, int posY, int lenX, int lenY)
        {
            this.res = Global.res;
            this.posX = posX;
            this.posY = posY;
            this.lenX = lenX;
            this.lenY = lenY;
            this.sfCentrado.Alignment = StringAlignment.Center;
            this.sfDerecha.Alignment = StringAlignment.Far;
            this.sfIzquierda.Alignment = StringAlignment.Near;
            this.fontG = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Regular);
            this.fontP = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Regular);
            this.fontP2 = new Font(FontFamily.GenericSansSerif, 5f, FontStyle.Regular);
            // The text defaults to white here, unlike the team and language rows, which start with
            // black text.
            this.brocha = new SolidBrush(Color.White);
            this.lapiz = new Pen(Color.White, this.res);
            this.transparent = new ImageAttributes();
            this.transparent.SetColorKey(Color.FromArgb(166, 18, 18), Color.FromArgb(166, 18, 18));
        }

        public void setTextColor(Color color)
        {
            // The previous brush is disposed before it is replaced, so repeated calls release each
            // GDI brush.
            this.brocha.Dispose();
            this.brocha = new SolidBrush(color);
        }

        public void pintar(Graphics g)
        {
            g.DrawLine(this.lapiz, this.posX, this.posY, this.posX + this.lenX, this.posY);
            g.DrawLine(this.lapiz, this.posX, this.posY + this.lenY, this.posX + this.lenX, this.posY + this.lenY);
            int realY = this.posY - 1 + this.lenY / 8;
            int realY2 = this.posY + 5 * (this.lenY / 8);
            if (this.icono != null)
            {
                g.DrawImage(this.icono, new Rectangle(this.res, realY, 25 * this.res, 25 * this.res), 0, 0, this.icono.Width, this.icono.Height, GraphicsUnit.Pixel, this.transparent);
            }
            // The text starts at 30*res to clear the icon.
            g.DrawString(this.L1_textoI, this.fontG, this.brocha, 30 * this.res, realY, this.sfIzquierda);
            g.DrawString(this.L1_textoD, this.fontG, this.brocha, this.lenX - 5 * this.res, realY, this.sfDerecha);
            // The centred strings sit 10*res right of the middle to balance the icon on the left.
            g.DrawString(this.L1_textoC, this.fontG, this.brocha, this.lenX / 2 + 10 * this.res, realY, this.sfCentrado);
            g.DrawString(this.L2_textoI, fontP, this.brocha, 30 * this.res, realY2, this.sfIzquierda);
            g.DrawString(this.L2_textoD, fontP, this.brocha, this.lenX - 5 * this.res, realY2, this.sfDerecha);
            g.DrawString(this.L2_textoC, fontP, this.brocha, this.lenX / 2 + 10 * this.res, realY2, this.sfCentrado);
        }

        public bool tocada(int x, int y)
        {
            bool rtn = false;
            // The bounds are strict, so edge pixels are not hits.
            if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
            {
                rtn = true;
            }
            return rtn;
        }
    }
}
