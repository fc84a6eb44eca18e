/*
 * Base window that can paint its background through a GradientControl, which serves only as a
 * drawing helper and is never added to the form's controls. The gradient stays off until a
 * subclass sets DrawGradientBackground. After that, OnPaintBackground and OnSizeChanged both pass
 * the form's surface to the helper and keep its bounds matched to the form size. Load and close
 * call two empty virtual hooks, so a subclass can restore and save the window size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NETCommon.UI.Controls;

namespace NETCommon.UI.Forms
{
    public class BaseForm : Form
    {
        private GradientControl draw;
        private bool gradient;
        private IContainer components;

        public BaseForm()
        {
            InitializeComponent();
            // The helper is sized to the whole form and stays hidden. Its colors run from the
            // system control color to WhiteSmoke.
            draw = new GradientControl();
            draw.Left = draw.Top = 0;
            draw.Width = Width;
            draw.Height = Height;
            draw.Visible = false;
            draw.StartColor = SystemColors.Control;
            draw.EndColor = Color.WhiteSmoke;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so a restored size is already in place when Load handlers
            // run.
            OnLoadFrameSize();
            base.OnLoad(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (draw != null && gradient)
            {
                draw.Left = draw.Top = 0;
                draw.Width = Width;
                draw.Height = Height;
                // Paints at once on a graphics object covering the whole form, instead of waiting
                // for the next paint message.
                using (Graphics g = CreateGraphics())
                {
                    PaintEventArgs pe = new PaintEventArgs(g, new Rectangle(0, 0, Width, Height));
                    draw.DrawControlBackground(pe);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call fills BackColor first, so the gradient is drawn over it.
            base.OnPaintBackground(e);
            if (draw != null && gradient)
            {
                draw.Width = Width;
                draw.Height = Height;
                draw.DrawControlBackground(e);
            }
        }
        protected override void OnClosed(EventArgs e)
        {
            // Runs before base.OnClosed, so the size is saved before Closed handlers run.
            OnSaveFrameSize();
            base.OnClosed(e);
        }
        protected virtual void OnLoadFrameSize()
        {
        }
        protected virtual void OnSaveFrameSize()
        {
        }
        protected virtual bool DrawGradientBackground
        {
            get { return gradient; }
            set { gradient = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(398, 233);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BaseForm";
            this.ResumeLayout(false);

        }
    }
}
