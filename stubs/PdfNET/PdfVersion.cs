/*
 * Stand-in for the outside PdfNET library: the PDF versions in the order of PdfVersionComboBox's items.
 */
namespace PdfNET
{
    public enum PdfVersion
    {
        Pdf14 = 0,
        Pdf15 = 1,
        Pdf16 = 2,
        Pdf17 = 3,
        PdfA1a = 4,
        PdfA1b = 5
    }
}
