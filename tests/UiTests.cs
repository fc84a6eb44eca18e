/*
 * Tests the UI library by painting controls and forms into bitmaps and checking sampled pixels,
 * and by pressing buttons, the tray menu and file dialogs. Blocking calls such as ShowDialog are
 * handled by calling OnNextDialog first. It starts a timer that waits for the modal form and then
 * acts on it. Render and Corner paint straight into a Graphics, so most drawing checks work
 * without showing the control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using NETCommon.UI;
using NETCommon.UI.Controls;
using NETCommon.UI.Forms;
using NETCommon.UI.Utils;
using Xunit;
using static Tests.TestHelper;

namespace Tests
{
    public class UiTests
    {
        /// <summary>
        /// Turns hover on in its constructor, so painting takes the hover path that the last check
        /// in the gradient test samples.
        /// </summary>
        class HoverControl : GradientControl
        {
            public HoverControl() { HoverEnabled = true; Hover = true; }
        }

        /// <summary>
        /// Sizes the bitmap to the control and paints it by calling DrawControl with the client
        /// rectangle. The caller gets the bitmap and never disposes it here.
        /// </summary>
        static Bitmap Render(GradientControl control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                control.DrawControl(new PaintEventArgs(g, control.ClientRectangle));
            }
            return bitmap;
        }

        [Fact]
        public void GradientControlDrawsGradientBorderAndImage()
        {
            GradientControl control = new GradientControl { Size = new Size(100, 40), StartColor = Color.Black, EndColor = Color.White, GradientMode = LinearGradientMode.Horizontal };
            Bitmap bitmap = Render(control);
            // A black-to-white horizontal gradient should give near black at x=2 (R<20) and near
            // white at x=97 (R>235).
            Assert.True(bitmap.GetPixel(2, 20).R < 20 && bitmap.GetPixel(97, 20).R > 235);
            control.StartColor = control.EndColor = Color.Red;
            control.BorderWidth = 2;
            control.BorderColor = Color.Blue;
            control.Image = new Bitmap(10, 10);
            using (Graphics g = Graphics.FromImage(control.Image)) g.Clear(Color.Lime);
            bitmap = Render(control);
            // With a 2 px border, x=0 is border blue. The 10×10 lime image is left-aligned by
            // default, so it covers x=10, and x=85 is the plain red fill.
            Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(0, 20).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(10, 20).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(85, 20).ToArgb());
            control.ImageAlign = ImageAlignEnum.Right;
            bitmap = Render(control);
            // Right alignment moves the image, so x=10 is red fill and x=85 is lime.
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(10, 20).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), bitmap.GetPixel(85, 20).ToArgb());
            control.BorderWidth = 8;
            // Even with an 8 px border, the right-aligned image must still cover x=85.
            Assert.Equal(Color.Lime.ToArgb(), Render(control).GetPixel(85, 20).ToArgb());
            Assert.InRange(Render(new HoverControl { Size = new Size(20, 20) }).GetPixel(1, 1).R, 200, 211);
        }

        [Fact]
        public void ButtonClickValidatesTheFormFirst()
        {
            using (Form form = new Form())
            {
                bool valid = false;
                int clicks = 0;
                TextBox box = new TextBox();
                // The box cancels its own validation until valid is set. The button should then
                // fail to raise Click.
                box.Validating += (s, e) => e.Cancel = !valid;
                NETCommon.UI.Controls.Button button = new NETCommon.UI.Controls.Button { DialogResult = DialogResult.OK, Top = 40 };
                button.Click += (s, e) => clicks++;
                form.Controls.Add(box);
                form.Controls.Add(button);
                form.AcceptButton = button;
                form.Show();
                // The box is invalid here, so no click is counted. Switching CausesValidation off
                // counts one click. Setting valid to true counts the second, which gives 2.
                button.PerformClick();
                Assert.Equal(0, clicks);
                button.CausesValidation = false;
                button.PerformClick();
                button.CausesValidation = true;
                valid = true;
                button.PerformClick();
                Assert.Equal(2, clicks);
            }
            using (Form dialog = new Form())
            {
                NETCommon.UI.Controls.Button yes = new NETCommon.UI.Controls.Button { DialogResult = DialogResult.Yes };
                dialog.Controls.Add(yes);
                // Registered before ShowDialog, which blocks. The form is closed if clicking Yes
                // didn't set its result, so the test can't hang.
                OnNextDialog(form => { yes.PerformClick(); if (form.DialogResult != DialogResult.Yes) form.Close(); });
                Assert.Equal(DialogResult.Yes, dialog.ShowDialog());
            }
        }

        [Fact]
        public void RoundRectangleUsesGivenOrDefaultRadius()
        {
            Rectangle r = new Rectangle(0, 0, 100, 60);
            // A radius of 40 cuts the point (4,4) out of the corner. The default radius keeps
            // (4,4) inside but leaves (1,1) outside.
            Assert.False(NETCommon.UI.Controls.TouchScreen.Utils.CreateRoundRect(r, 40).IsVisible(4, 4));
            Region region = NETCommon.UI.Controls.TouchScreen.Utils.CreateRoundRect(r);
            Assert.True(region.IsVisible(4, 4) && region.IsVisible(50, 30));
            Assert.False(region.IsVisible(1, 1));
            // The path's bounds should match the source rectangle exactly.
            Assert.Equal(new RectangleF(0, 0, 100, 60), NETCommon.UI.Controls.TouchScreen.Utils.CreateRoundPath(r).GetBounds());
            using (Graphics g = Graphics.FromImage(new Bitmap(1, 1)))
            {
                Assert.False(NETCommon.UI.Controls.TouchScreen.Utils.CreateRoundRect(new Rectangle(10, 10, 100, 60), 20).IsEmpty(g));
            }
        }

        /// <summary>
        /// Records the order in which BaseForm calls its frame-size load and save hooks.
        /// </summary>
        class FrameForm : BaseForm
        {
            public List<string> Calls = new List<string>();
            public FrameForm(bool gradient) { DrawGradientBackground = gradient; }
            protected override void OnLoadFrameSize() { Calls.Add("load"); }
            protected override void OnSaveFrameSize() { Calls.Add("save"); }
            public Color Corner() { return UiTests.Corner(this, OnPaintBackground); }
        }

        /// <summary>
        /// Paints only the form's background into a bitmap of the form's size. It then samples the
        /// pixel 2 px inside the bottom-right corner, where a gradient should be at its end colour.
        /// </summary>
        static Color Corner(Form form, System.Action<PaintEventArgs> paintBackground)
        {
            using (Bitmap bitmap = new Bitmap(form.Width, form.Height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                paintBackground(new PaintEventArgs(g, new Rectangle(0, 0, form.Width, form.Height)));
                return bitmap.GetPixel(form.Width - 2, form.Height - 2);
            }
        }

        [Fact]
        public void BaseFormCallsFrameHooksAndPaintsGradient()
        {
            FrameForm form = new FrameForm(false);
            form.Show();
            form.Close();
            // Show must trigger the load hook and Close the save hook, in that order.
            Assert.Equal(new[] { "load", "save" }, form.Calls);
            // With the gradient off, the corner is the plain BackColor. With it on, for either
            // form type, the corner is near white (R>240).
            Assert.Equal(form.BackColor.ToArgb(), form.Corner().ToArgb());
            Assert.True(new FrameForm(true).Corner().R > 240);
            Assert.True(new DialogForm(true).Corner().R > 240);
        }

        /// <summary>
        /// Exposes the protected OK and Cancel buttons and the error state of BaseDialogForm to the
        /// test.
        /// </summary>
        class DialogForm : BaseDialogForm
        {
            public DialogForm(bool gradient = false) { DrawGradientBackground = gradient; }
            public Color Corner() { return UiTests.Corner(this, OnPaintBackground); }
            public void Ok() { btnOK.PerformClick(); }
            public void Cancel() { btnCancel.PerformClick(); }
            /// <summary>
            /// Sets the error text on btnOK and reads back AreErrors. Empty text is expected to
            /// clear the error.
            /// </summary>
            public bool Errors(string text) { SetError(btnOK, text); return AreErrors; }
        }

        [Fact]
        public void BaseDialogFormOkCancelAndErrors()
        {
            using (DialogForm form = new DialogForm())
            {
                form.Show();
                form.Ok();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                form.Cancel();
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
                Assert.True(form.Errors("wrong"));
                Assert.False(form.Errors(""));
            }
        }

        [Fact]
        public void TrayIconHidesOnMinimiseAndOpenShowsTheForm()
        {
            using (Form form = new Form())
            using (TrayIcon tray = new TrayIcon { Form = form, Text = "tip", Icon = SystemIcons.Application })
            {
                bool hiddenBefore = false;
                // Records whether the form was already hidden when the tray raised
                // BeforeDisplayed.
                tray.BeforeDisplayed += (s, e) => hiddenBefore = !form.Visible;
                form.Show();
                form.WindowState = FormWindowState.Minimized;
                // DoEvents pumps messages so the minimise is handled while the test polls.
                WaitUntil(() => { Application.DoEvents(); return !form.Visible; });
                // The first menu item should raise BeforeDisplayed while the form is still hidden,
                // and then restore the form to Normal.
                tray.ContextMenuStrip.Items[0].PerformClick();
                Assert.True(hiddenBefore);
                WaitUntil(() => { Application.DoEvents(); return form.Visible && form.WindowState == FormWindowState.Normal; });
            }
        }

        /// <summary>
        /// Polls every 200 ms for a form whose Modal is true. The Windows Forms timer ticks on the
        /// UI thread, so it also runs inside the message loop of a blocking ShowDialog. The timer
        /// is disposed before act runs, so act is called only once.
        /// </summary>
        public static void OnNextDialog(System.Action<Form> act)
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Dispose();
                        act(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void FileFolderSelectionGivesEmptyOnCancel()
        {
            // Each call is set up just before the dialog opens. Closing the modal form counts as a
            // cancel and should give "" or an empty array.
            OnNextDialog(form => form.Close());
            Assert.Equal("", FileFolderSelection.GetOpenFileName());
            OnNextDialog(form => form.Close());
            Assert.Empty(FileFolderSelection.GetOpenFileNames(null, null, null, true));
            OnNextDialog(form => form.Close());
            Assert.Equal("", FileFolderSelection.GetSaveFileName("PDF|*.pdf"));
            OnNextDialog(form => form.Close());
            Assert.Equal("", FileFolderSelection.SelectFolder());
        }

        [Fact]
        public void FileFolderSelectionGivesTheChosenFile()
        {
            string folder = NewFolder();
            string file = NewFile(folder, "a.pdf");
            // Pressing the accept button takes the preset file name in the given folder, so the
            // full path comes back.
            OnNextDialog(form => form.AcceptButton.PerformClick());
            Assert.Equal(file, FileFolderSelection.GetOpenFileName("PDF|*.pdf", folder, "a.pdf"));
            OnNextDialog(form => form.AcceptButton.PerformClick());
            Assert.Equal(Path.Combine(folder, "b.pdf"), FileFolderSelection.GetSaveFileName(null, folder, "b.pdf"));
        }
    }
}
