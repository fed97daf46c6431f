/*
 * Draws a tiled image behind a DataGridView's normal background. On every background paint, the
 * stored image is repeated across an off-screen bitmap large enough to cover the grid. The tiles
 * are offset by the control's location on its parent. The clipped part of that bitmap is then
 * copied onto the grid through a color matrix that scales alpha by a private opacity field.
 */
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    public class CustomDataGridView : DataGridView
    {
        private System.Drawing.Image backImage = null;
        /// <summary>
        /// Alpha multiplier fed into Matrix33; it is only ever set to 1 here, so tiles are drawn
        /// fully opaque.
        /// </summary>
        private float opacity = 1;

        private IContainer components = null;


        public System.Drawing.Image BackImage
        {
            get
            {
                return backImage;
            }
            set
            {
                backImage = value;
            }
        }

        public CustomDataGridView()
        {
            InitializeComponent();
            opacity = 1;
        }

        protected override void PaintBackground(
            System.Drawing.Graphics graphics,
            System.Drawing.Rectangle clipBounds,
            System.Drawing.Rectangle gridBounds)
        {
            // The standard background is painted first so the tiles land on top of it; with no
            // image set the method stops after this step.
            base.PaintBackground(graphics, clipBounds, gridBounds);

            System.Drawing.Bitmap bg;

            int numX;
            int numY;

            int xx;
            int yy;

            System.Drawing.Rectangle dest;


            if (backImage == null)
            {
                return;
            }

            ColorMatrix matrix = new ColorMatrix();

            // The diagonal keeps red, green and blue unchanged, so only alpha is scaled by the
            // opacity value.
            matrix.Matrix00 = 1;
            matrix.Matrix11 = 1;
            matrix.Matrix22 = 1;
            matrix.Matrix33 = opacity;
            matrix.Matrix44 = 1;

            ImageAttributes att = new ImageAttributes();

            att.SetColorMatrix(matrix);

            // Ceiling division counts the tiles needed to reach the grid's far edge measured from
            // the parent's origin; e.g. Location.X 10, gridBounds.X 0, width 250 and a 100-pixel
            // image give (10+0+250+99)/100 = 3 tiles.
            numX = (
                this.Location.X
                + gridBounds.X
                + gridBounds.Width
                + backImage.Width - 1)
                / backImage.Width;

            numY = (
                this.Location.Y
                + gridBounds.Y
                + gridBounds.Height
                + backImage.Height - 1)
                / backImage.Height;

            // The bitmap is rebuilt on every background paint and sized in whole tiles, so it can
            // be larger than the grid.
            bg = new System.Drawing.Bitmap(
                backImage.Width * numX,
                backImage.Height * numY);

            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bg))
            {
                for (yy = 0; yy < numY; yy++)
                {
                    for (xx = 0; xx < numX; xx++)
                    {
                        // Shifting each tile left and up by the control's location aligns the
                        // pattern with the parent's origin; parts falling outside the bitmap are
                        // clipped.
                        dest = new System.Drawing.Rectangle(
                            -this.Location.X + xx * backImage.Size.Width,
                            -this.Location.Y + yy * backImage.Size.Height,
                            backImage.Size.Width,
                            backImage.Size.Height);

                        g.DrawImage(
                            backImage,
                            dest,
                            0,
                            0,
                            backImage.Size.Width,
                            backImage.Size.Height,
                            System.Drawing.GraphicsUnit.Pixel,
                            att);
                    }
                }
            }

            // Only the clip rectangle is copied, using bitmap coordinates equal to grid
            // coordinates, and the alpha matrix is applied again on this draw.
            graphics.DrawImage(
                bg,
                clipBounds,
                clipBounds.X,
                clipBounds.Y,
                clipBounds.Width,
                clipBounds.Height,
                System.Drawing.GraphicsUnit.Pixel,
                att);

            // 描画ごとに作成したビットマップと属性を解放する
            bg.Dispose();
            att.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
