/*
 * Draws one cell of a list onto a Graphics surface and tests whether a point falls inside it. The
 * cell has white lines at its top and bottom edges, up to two images on its first row and four
 * text strings across two rows. Callers set the public images and texts, then call pintar whenever
 * the surface is painted.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Premier_League_Pocket_10
{
    public class Celda
    {
        private int posX;
        private int posY;
        private int lenX;
        private int lenY;
        /// <summary>
        /// Scale factor copied from Global.res once, at construction, so later changes to
        /// Global.res do not affect this cell.
        /// </summary>
        private int res;
        public Image imagen1I;
        public Image imagen1D;
        private Font font;
        private SolidBrush brocha;
        private Pen lapiz;
        private ImageAttributes transparent;
        public string texto1C = "";
        public string texto2I = "";
        public string texto2D = "";
        public string texto2C = "";
        StringFormat sfCentrado = new StringFormat();
        StringFormat sfDerecha = new StringFormat();
        StringFormat sfIzquierda = new StringFormat();

        public Celda(int posX, int posY, int lenX, int lenY)
        {
            res = Global.res;
            this.posX = posX;
            this.posY = posY;
            this.lenX = lenX;
            this.lenY = lenY;

            
            sfCentrado.Alignment = StringAlignment.Center;
            sfDerecha.Alignment = StringAlignment.Far;
            sfIzquierda.Alignment = StringAlignment.Near;
            

            font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
            brocha = new SolidBrush(Color.White);
            lapiz = new Pen(Color.White, res);
            // Pure black pixels in the images are drawn as transparent when these attributes are
            // used.
            transparent = new ImageAttributes();
            transparent.SetColorKey(Color.Black, Color.Black);
            
        }

        public void setTextColor(Color color)
        {
            // The old brush is disposed before it is replaced, so its native resources are
            // released.
            brocha.Dispose();
            brocha = new SolidBrush(color);
        }   
        public void pintar(Graphics g)
        {
            g.DrawLine(lapiz, posX, posY, posX + lenX, posY);
            g.DrawLine(lapiz, posX, posY + lenY, posX + lenX, posY + lenY);
            // Integer division: with lenY 40 and res 2, y1 = posY + 5 - 4 = posY + 1 and y2 = posY
            // + 20. The x positions below are measured from the surface's left edge, not from
            // posX.
            int y1 = posY + lenY / 8-2*res;
            int y2 = posY + 4 * (lenY / 8);

            if (imagen1I != null)
            {
                g.DrawImage(imagen1I, new Rectangle(10 * res, y1, 17 * res, 17 * res), 0, 0, imagen1I.Width, imagen1I.Height, GraphicsUnit.Pixel, transparent);
            }
            if (imagen1D != null)
            {
                g.DrawImage(imagen1D, new Rectangle(lenX - 31 * res, y1, 17 * res, 17 * res), 0, 0, imagen1D.Width, imagen1D.Height, GraphicsUnit.Pixel, transparent);
            }
            g.DrawString(texto1C, font, brocha, lenX/2, y1, sfCentrado);
            g.DrawString(texto2I, font, brocha, 10*res, y2, sfIzquierda);
            g.DrawString(texto2D, font, brocha, lenX-10*res, y2, sfDerecha);
            g.DrawString(texto2C, font, brocha, lenX / 2, y2, sfCentrado);
           
        }

        /// <summary>
        /// Edges are excluded: for posX 0 and lenX 240, both x = 0 and x = 240 give false.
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
