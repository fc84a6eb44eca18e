/*
 * A gradient-drawn button that also implements IButtonControl, so a form can use it as its accept
 * or cancel button. A click validates the parent form's children when asked, sets the owning
 * form's DialogResult, and only then raises Click; PerformClick takes the same path. Pressing the
 * mouse clears the hover look, and a dotted rectangle marks focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace NETCommon.UI.Controls
{
    public class Button: GradientControl, IButtonControl
    {
        #region IButtonControl Members

        private DialogResult dialogResult = DialogResult.None;
        public DialogResult DialogResult
        {
            get
            {
                return dialogResult;
            }
            set
            {
                dialogResult = value;
            }
        }

        private bool isDefaultButton = false;
        public void NotifyDefault(bool value)
        {
            isDefaultButton = value;
            this.Invalidate();
        }

        public void PerformClick()
        {
            this.OnClick(new EventArgs());
        }

        protected override void OnClick(EventArgs e)
        {
            bool doIt = true;
            // Validation runs only when the direct parent is a Form, while FindForm below searches
            // up through containers. If any child fails validation, the click is swallowed and
            // Click is not raised.
            if (this.Parent is Form && this.CausesValidation)
            {
                doIt = (this.Parent as Form).ValidateChildren();
            }
            if (doIt)
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    // With the default None, a form shown modally stays open; any other value
                    // closes it.
                    form.DialogResult = dialogResult;
                }
                base.OnClick(e);
            }
        }

        #endregion

        public override int BorderWidth
        {
            get
            {
                return base.BorderWidth;
            }
            set
            {
                base.BorderWidth = value;
            }
        }

        public Button()
        {
            this.BorderWidth = 2;
            this.HoverEnabled = true;
            this.Cursor = Cursors.Hand;
            this.BorderColor = SystemColors.ButtonShadow;
            this.StartColor = SystemColors.ButtonFace;
            this.EndColor = Color.WhiteSmoke;
            this.HorizontalAlign = StringAlignment.Center;
            this.Size = new Size(75, 23);
            this.Text = "Button";
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Repaints at once through RedrawControl, so a pressed button loses its hover colours
            // without waiting for a paint.
            if (this.Hover)
            {
                this.Hover = false;
                this.RedrawControl();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Hover = false;
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);
            if (this.Focused)
            {
                // For the default 75 x 23 size, inflating by -2 gives (2, 2, 71, 19), and trimming
                // one pixel gives 70 x 18, so the dotted line spans pixels 2 to 72 across and 2 to
                // 20 down.
                Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
                rect.Inflate(-2, -2);
                rect.Width = rect.Width - 1;
                rect.Height = rect.Height - 1;
                Pen pen = new Pen(Color.Black);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                pevent.Graphics.DrawRectangle(pen, rect);
                pen.Dispose();
            }
        }

        /// <summary>
        /// The default matches the constructor's text, so the designer does not serialize an
        /// unchanged caption.
        /// </summary>
        [DefaultValue("Button")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }
    }
}
