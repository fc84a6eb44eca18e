/*
 * Stand-in for the outside PdfNET library: PDF/A conversion options as plain bool properties with
 * display names. It converts nothing; the sample only shows and saves the options.
 */
using System.ComponentModel;

namespace PdfNET.Pdfa
{
    public class PdfAConverterOptions
    {
        public PdfAConverterOptions()
        {
            FontOptions = new FontOptions();
            ColorOptions = new ColorOptions();
            OtherOptions = new OtherOptions();
        }

        public FontOptions FontOptions { get; private set; }

        public ColorOptions ColorOptions { get; private set; }

        public OtherOptions OtherOptions { get; private set; }
    }

    public class FontOptions
    {
        public FontOptions()
        {
            EmbedFonts = true;
        }

        [DisplayName("Embed all fonts")]
        public bool EmbedFonts { get; set; }

        [DisplayName("Subset embedded fonts")]
        public bool SubsetFonts { get; set; }
    }

    public class ColorOptions
    {
        [DisplayName("Convert colours to the output intent")]
        public bool ConvertColors { get; set; }

        [DisplayName("Add an sRGB output intent")]
        public bool AddOutputIntent { get; set; }
    }

    public class OtherOptions
    {
        public OtherOptions()
        {
            RemoveJavaScript = true;
        }

        [DisplayName("Flatten transparency")]
        public bool FlattenTransparency { get; set; }

        [DisplayName("Remove JavaScript")]
        public bool RemoveJavaScript { get; set; }
    }
}
