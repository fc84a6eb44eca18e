/*
 * A custom-painted control: the background is a linear gradient with an optional border, and the
 * foreground is an optional image plus aligned text. OnPaintBackground and OnPaint call
 * DrawBackground and DrawContent, while RedrawControl paints both at once through CreateGraphics,
 * outside the paint cycle. Each public appearance setter calls Invalidate, so changes are
 * repainted. The hover colours replace the normal pair while the mouse rests on an enabled control
 * that has HoverEnabled set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NETCommon.UI.Controls
{
    public class GradientControl : Control
    {
        #region Properties

        private Color startColor = Color.Gray;
        [DefaultValue(typeof(Color), "Color.Gray")]
        [Category("Gradient Caption Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Color StartColor
        {
            get { return startColor; }
            set
            {
                startColor = value;
                Invalidate();
            }
        }

        private Color endColor = Color.LightGray;
        [Category("Gradient Caption Properties")]
        [DefaultValue(typeof(Color), "Color.LightGray")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Color EndColor
        {
            get { return endColor; }
            set
            {
                endColor = value;
                Invalidate();
            }
        }
        
        private LinearGradientMode gradientMode = LinearGradientMode.ForwardDiagonal;
        [DefaultValue(typeof(LinearGradientMode), "LinearGradientMode.ForwardDiagonal")]
        [Category("Gradient Caption Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual LinearGradientMode GradientMode
        {
            get { return gradientMode; }
            set
            {
                gradientMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hover colours apply only while the control is enabled, so a disabled control keeps its
        /// normal gradient.
        /// </summary>
        private Color GetStartColor()
        {
            if (Hover && Enabled)
            {
                return startHoverColor;
            }
            else
            {
                return startColor;
            }
        }

        private Color GetEndColor()
        {
            if (Hover && Enabled)
            {
                return endHoverColor;
            }
            else
            {
                return endColor;
            }
        }

        #endregion

        #region New Members

        private StringAlignment horizontalAlign;
         [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Gradient Caption Properties")]
        [DefaultValue(typeof(StringAlignment), "StringAlignment.Near")]
        public virtual StringAlignment HorizontalAlign
        {
            get { return horizontalAlign; }
            set
            {
                horizontalAlign = value;
                Invalidate();
            }
        }

        private StringAlignment verticalAlign = StringAlignment.Center;
        [Category("Gradient Caption Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof(StringAlignment), "StringAlignment.Center")]
        public virtual StringAlignment VerticalAlign
        {
            get { return verticalAlign; }
            set
            {
                verticalAlign = value;
                Invalidate();
            }
        }

        private Image image;
        private ImageAlignEnum imageAlign;

        [Category("Gradient Caption Properties")]
        [DefaultValue(typeof(ImageAlignEnum), "ImageAlign.Left")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
         public virtual ImageAlignEnum ImageAlign
        {
            get { return imageAlign; }
            set
            {
                imageAlign = value;
                Invalidate();
            }
        }

        [Category("Gradient Caption Properties")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
         public virtual Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Invalidate();
            }
        }

        private int borderWidth = 0;
        [Category("Gradient Caption Properties")]
        [DefaultValue(0)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual int BorderWidth
        {
            get { return borderWidth; }
            set
            {
                borderWidth = value;
                Invalidate();
            }

        }
        private Color borderColor = Color.Gray;

        [Category("Gradient Caption Properties")]
        [DefaultValue(typeof(Color), "Color.Gray")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value;
                Invalidate();
            }

        }

        /// <summary>
        /// Fills the full client rectangle; LinearGradientBrush rejects an empty rectangle, which
        /// is why OnSizeChanged checks the size before redrawing.
        /// </summary>
        protected void DrawBackground(PaintEventArgs e)
        {

            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            LinearGradientBrush backgroundBrush = new LinearGradientBrush(rect, GetStartColor(), GetEndColor(), this.GradientMode);

            e.Graphics.FillRectangle(backgroundBrush, rect);
            backgroundBrush.Dispose();

            if (BorderWidth > 0)
            {
                // The pen is centred on the rectangle's edges, which lie on the control's bounds,
                // so part of each side's width falls outside the client area.
                Pen borderPen = new Pen(BorderColor,BorderWidth);
                borderPen.LineJoin = LineJoin.Miter;
                e.Graphics.DrawRectangle(borderPen, rect);
                borderPen.Dispose();
            }
        }
        protected void DrawContent(PaintEventArgs e)
        {
            RectangleF rect = new RectangleF(0, 0, this.Width, this.Height);
            // Keeps the text inside the border: a 75 x 23 control with BorderWidth 2 gives a text
            // area of (2, 2, 71, 19).
            rect.Inflate(-BorderWidth, -BorderWidth);


            if (image != null)
            {
                // The image is centred vertically, so a 16-pixel image in a 23-pixel control gets
                // y = 3; by default it sits 5 pixels from the left edge.
                int x = 5;
                int y = (this.Height - image.Height) / 2;

                switch (ImageAlign)
                {
                    // Left moves the text area right by the image width plus 10: with a 16-wide
                    // image and the area above, X becomes 28 and Width becomes 45.
                    case ImageAlignEnum.Left:
                        rect.X += image.Width + 10;
                        rect.Width -= image.Width + 10;
                        break;
                    // Right narrows the text area by the same amount and places the image 5 pixels
                    // past its new right edge, at 2 + 45 + 5 = 52. Any other value leaves the text
                    // area whole and the image at x = 5.
                    case ImageAlignEnum.Right:
                        rect.Width -= image.Width + 10;
                        x = (int)rect.Right + 5;
                        break;
                }
                e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
            }
                       
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = this.HorizontalAlign;
            stringFormat.LineAlignment = this.VerticalAlign;
            SolidBrush textBrush = new SolidBrush(GetForeColor());
            e.Graphics.DrawString(Text, this.Font, textBrush, rect, stringFormat);
            textBrush.Dispose();
            stringFormat.Dispose();
         }

        private Color GetForeColor()
        {
            // A disabled control draws its text in the system grey text colour, whatever ForeColor
            // is set to.
            if (!Enabled)
            {
                return SystemColors.GrayText;
            }
            else
            {
                return ForeColor;
            }
        }

        public void DrawControl(PaintEventArgs e)
        {

            DrawBackground(e);
            DrawContent(e);
         }

        /// <summary>
        /// Paints on a Graphics from CreateGraphics instead of waiting for the next Paint event;
        /// the next normal paint draws over it.
        /// </summary>
        public void RedrawControl()
        {
            using (Graphics GR = this.CreateGraphics())
            {
                PaintEventArgs e = new PaintEventArgs(GR, new Rectangle(0, 0, this.Width, this.Height));
                DrawControl(e);
            }
        }

        /// <summary>
        /// Draws only the gradient and border, without image or text.
        /// </summary>
        public void DrawControlBackground(PaintEventArgs e)
        {
            DrawBackground(e);
        }
       
        #endregion

        #region Events Handlers

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            DrawBackground(pevent);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawContent(e);
        }


        private bool hoverEnabled;
        private bool hover;
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // MouseHover is raised only after the mouse rests briefly on the control, and the
            // repaint happens only on the change from not hovering to hovering.
            if (hoverEnabled)
            {
                if (!hover)
                {
                    Invalidate();
                }
                hover = true;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hoverEnabled)
            {
                // Leaving always clears hover and repaints, even if the hover look was never
                // shown.
                hover = false;
                Invalidate();
            }
        }
        
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // DrawContent paints the text, so a change needs a repaint.
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Redraws at once on resize, but skips an empty size, for which the gradient brush
            // cannot be built.
            if (Width > 0 && Height > 0)
            {
                RedrawControl();
            }
        }



        private Color startHoverColor = Color.LightGray;
        /// <summary>
        /// Unlike the public appearance properties, the hover colour and flag setters do not call
        /// Invalidate, so a new value shows only at the next paint.
        /// </summary>
        protected virtual Color StartHoverColor
        {
            get { return startHoverColor; }
            set
            {
                startHoverColor = value;
            }
        }

        private Color endHoverColor = Color.Silver;
        protected virtual Color EndHoverColor
        {
            get { return endHoverColor; }
            set
            {
                endHoverColor = value;
            }
        }

       
        protected virtual bool HoverEnabled
        {
            get { return hoverEnabled; }
            set
            {
                hoverEnabled = value;
            }
        }

        /// <summary>
        /// Button clears this on mouse down and on focus loss; setting it does not repaint.
        /// </summary>
        protected virtual bool Hover
        {
            get { return hover; }
            set { hover = value; }
        }

        #endregion
    }
}
