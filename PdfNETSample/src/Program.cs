/*
 * Starts the sample: shows the settings window for a new set of PDF/A converter options and, on
 * OK, writes the chosen version and each option with its state to standard output, one a line.
 */
using System;
using System.Windows.Forms;
using PdfNET.Pdfa;

namespace PdfNETSample
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			PdfAConverterOptions options = new PdfAConverterOptions();
			using( PdfaSettingsForm form = new PdfaSettingsForm( options ) )
			{
				if( form.ShowDialog() != DialogResult.OK )
					return;

				Console.WriteLine( "PdfVersion: {0}", form.PdfVersion );
				foreach( Prop p in form.SettingsListBox.Items )
					Console.WriteLine( "{0}: {1}", p.DisplayName, p.Value );
			}
		}
	}
}
