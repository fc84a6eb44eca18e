/*
 * Tests the PDF sample: a full run of Main with the dialog driven through the callback passed to
 * UiTests.OnNextDialog, Cancel leaving the options untouched, PdfVersionComboBox's mapping between
 * positions and versions, and the options list showing and saving checks.
 */
using System;
using System.IO;
using PdfNET;
using PdfNET.Pdfa;
using PdfNETSample;
using Xunit;

namespace Tests
{
    public class SampleTests
    {
        [Fact]
        public void OkWritesTheChosenVersionAndOptions()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            UiTests.OnNextDialog(dialog =>
            {
                PdfaSettingsForm form = (PdfaSettingsForm)dialog;
                // Index 3 is Pdf17 in the enum's order.
                form.VersionComboBox.SelectedIndex = 3;
                // The items follow the font, colour and other options in turn, so index 0 is
                // "Embed all fonts" and index 2 is "Convert colours to the output intent".
                form.SettingsListBox.SetItemChecked(0, false);
                form.SettingsListBox.SetItemChecked(2, true);
                form.AcceptButton.PerformClick();
            });
            try
            {
                // The assembly's entry point is invoked so that Program.Main runs as it would at
                // startup. Console.Out is restored in the finally block even if Main throws.
                typeof(PdfaSettingsForm).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                Console.SetOut(console);
            }
            // The untouched defaults stay as they were, such as "Remove JavaScript: True"; the
            // expected text ends each line with "\n".
            Assert.Equal("PdfVersion: Pdf17\nEmbed all fonts: False\nSubset embedded fonts: False\nConvert colours to the output intent: True\n"
                + "Add an sRGB output intent: False\nFlatten transparency: False\nRemove JavaScript: True\n", output.ToString());
        }

        [Fact]
        public void CancelSavesNothing()
        {
            PdfAConverterOptions options = new PdfAConverterOptions();
            using (PdfaSettingsForm form = new PdfaSettingsForm(options))
            {
                UiTests.OnNextDialog(dialog =>
                {
                    form.SettingsListBox.SetItemChecked(0, false);
                    // The unchecking happens before Cancel, so the default EmbedFonts = true must
                    // survive.
                    form.CancelButton.PerformClick();
                });
                Assert.Equal(System.Windows.Forms.DialogResult.Cancel, form.ShowDialog());
            }
            Assert.True(options.FontOptions.EmbedFonts);
        }

        [Fact]
        public void PdfVersionMapsListPositions()
        {
            PdfVersionComboBox box = new PdfVersionComboBox();
            Assert.Equal(6, box.Items.Count);
            Assert.Equal("PDF 1.4", box.Text);
            box.PdfVersion = PdfVersion.PdfA1b;
            Assert.Equal("PDF/A-1b (ISO 19005)", box.SelectedItem);
            // Casting 6, a value beyond the last item, leaves the box on PdfA1b.
            box.PdfVersion = (PdfVersion)6;
            Assert.Equal(PdfVersion.PdfA1b, box.PdfVersion);
            box.SelectedIndex = -1;
            // No selection reads back as Pdf14.
            Assert.Equal(PdfVersion.Pdf14, box.PdfVersion);
        }

        [Fact]
        public void SettingsListShowsAndSavesOptions()
        {
            PdfAConverterOptions options = new PdfAConverterOptions();
            PdfaSettingsCheckedListBox list = new PdfaSettingsCheckedListBox();
            list.ShowProperties(options);
            // A second ShowProperties call must not add the items again, so there are still 6.
            list.ShowProperties(options);
            Assert.Equal(6, list.Items.Count);
            Assert.Equal("Embed all fonts", list.Items[0].ToString());
            // Only the options that default to true are checked: EmbedFonts at 0 and
            // RemoveJavaScript at 5.
            Assert.Equal(new[] { 0, 5 }, new[] { list.CheckedIndices[0], list.CheckedIndices[1] });
            Assert.Equal(2, list.CheckedIndices.Count);
            list.SetItemChecked(3, true);
            list.SetItemChecked(5, false);
            // Index 3 is AddOutputIntent and index 5 is RemoveJavaScript; the unchanged EmbedFonts
            // stays true.
            list.SaveProperties();
            Assert.True(options.ColorOptions.AddOutputIntent);
            Assert.False(options.OtherOptions.RemoveJavaScript);
            Assert.True(options.FontOptions.EmbedFonts);
        }
    }
}
