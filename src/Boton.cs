/*
 * Implements an image button that reacts to pointer down, move and up at screen coordinates and
 * draws a normal or pressed image, or animation frames, depending on its activo flag. The hit area
 * starts at posX/posY and is as large as the normal image divided by Global.invres. For the
 * default and check types, down and move set activo while the pointer is inside and clear it
 * outside, and up fires BotonUp inside. A swich type ignores down and move and flips activo on
 * each release inside. Callers pass their input events to down, move and up, and call draw when
 * painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Premier_League_Pocket_10
{
    public class Boton
    {
        /// <summary>
        /// Image drawn when the button is not active. Its pixel size sets lenX/lenY and the source
        /// rectangle of every draw, including the pressed image and the animation frames.
        /// </summary>
        private Image normal;

        private Image pulsado;

        /// <summary>
        /// Pressed or on state that draw reads. It is set by the input methods, by pulsar and
        /// desPulsar, or directly, because it is public.
        /// </summary>
        public bool activo;

        private int posX;

        private int posY;

        private int lenX;

        private int lenY;

        /// <summary>
        /// Colour key set in the constructor, so pixels of that one colour are skipped when any
        /// image of this button is drawn.
        /// </summary>
        private ImageAttributes transparent;

        private TipoBoton tipoBoton;

        public event EventHandler BotonDown;

        public event EventHandler BotonMove;

        public event EventHandler BotonUp;
        
        /// <summary>
        /// Frames drawn instead of normal while animar is true, chosen by posAnimacion. Callers
        /// must fill this array and animacionPulsado themselves.
        /// </summary>
        public Image[] animacion;

        public Image[] animacionPulsado;

        /// <summary>
        /// Index into both animation arrays. A null array or an out-of-range index makes draw fall
        /// back to the static images.
        /// </summary>
        public int posAnimacion;

        public bool animar;

        public Boton(string pathNormal, string pathPulsado, int X, int Y, TipoBoton tipoBoton)
        {
            this.normal = new Bitmap(pathNormal);
            this.pulsado = new Bitmap(pathPulsado);
            this.activo = false;
            this.posX = X;
            this.posY = Y;
            // Integer division truncates. For example, a 101 px wide image with Global.invres 2
            // gives lenX 50.
            this.lenX = this.normal.Width / Global.invres;
            this.lenY = this.normal.Height / Global.invres;
            this.tipoBoton = tipoBoton;
            this.transparent = new ImageAttributes();
            this.transparent.SetColorKey(Color.FromArgb(166, 18, 18), Color.FromArgb(166, 18, 18));
        }

        public void down(int x, int y)
        {
            // swich buttons ignore down; their state changes only on release.
            if (!this.tipoBoton.Equals(TipoBoton.swich))
            {
                // The comparisons are strict, so a point exactly on the left or top edge (x ==
                // posX) counts as outside.
                if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
                {
                    this.activo = true;
                    if (this.BotonDown != null)
                    {
                        // The sender is this button and the event args are null, so handlers must
                        // not read EventArgs.
                        this.BotonDown(this, null);
                    }
                }
                else
                {
                    // A down outside the rectangle clears activo even for a check button, so
                    // pressing elsewhere unchecks it.
                    this.activo = false;
                }
            }
        }

        public void move(int x, int y)
        {
            if (!this.tipoBoton.Equals(TipoBoton.swich))
            {
                // The state is rechecked on every move, so sliding off releases the pressed look
                // and sliding back restores it. BotonMove fires on each move inside.
                if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
                {
                    this.activo = true;
                    if (this.BotonMove != null)
                    {
                        this.BotonMove(this, null);
                    }
                }
                else
                {
                    this.activo = false;
                }
            }
        }

        public void up(int x, int y)
        {
            if (!this.tipoBoton.Equals(TipoBoton.swich))
            {
                if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
                {
                    // BotonUp fires before the release below, so handlers still see activo true
                    // when down or move set it.
                    if (this.BotonUp != null)
                    {
                        this.BotonUp(this, null);
                    }
                    // A check button stays active after release; the other non-swich types return
                    // to normal.
                    if (!this.tipoBoton.Equals(TipoBoton.check))
                    {
                        this.activo = false;
                    }
                }
                else
                {
                    // A release outside clears the state without raising BotonUp, which cancels
                    // the press.
                    this.activo = false;
                }
            }
            else
            {
                if (x > this.posX && x < this.posX + this.lenX && y > this.posY && y < this.posY + this.lenY)
                {
                    // The toggle runs before BotonUp, so handlers read the new state. A release
                    // outside leaves a swich unchanged.
                    this.activo = !this.activo;
                    if (this.BotonUp != null)
                    {
                        this.BotonUp(this, null);
                    }
                }
            }
        }

        public void desPulsar()
        {
            this.activo = false;
        }

        public void pulsar()
        {
            this.activo = true;
        }

        public void draw(Graphics g)
        {
            if (!this.animar)
            {
                if (this.activo)
                {
                    // The source size comes from normal even for pulsado, so the pressed image
                    // must match its dimensions or it is cropped or padded.
                    g.DrawImage(this.pulsado, new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                }
                else
                {
                    g.DrawImage(this.normal, new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                }
            }
            else
            {
                // Indexing a null array or an index past the end throws. The catch below then
                // draws the static image for the current state.
                try
                {
                    if (this.activo)
                    {
                        g.DrawImage(this.animacionPulsado[this.posAnimacion], new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                    }
                    else
                    {
                        g.DrawImage(this.animacion[this.posAnimacion], new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                    }
                }
                catch
                {
                    if (this.activo)
                    {
                        g.DrawImage(this.pulsado, new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                    }
                    else
                    {
                        g.DrawImage(this.normal, new Rectangle(this.posX, this.posY, this.lenX, this.lenY), 0, 0, this.normal.Width, this.normal.Height, GraphicsUnit.Pixel, this.transparent);
                    }
                }
            }
        }
    }
}
