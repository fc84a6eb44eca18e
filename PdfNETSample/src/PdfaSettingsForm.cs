/*
 * The sample's window: the PDF version drop-down and the PDF/A options list above the OK and
 * Cancel buttons of BaseDialogForm. OK saves the checks into the options; Cancel saves nothing.
 */
using NETCommon.UI.Forms;
using PdfNET;
using PdfNET.Pdfa;

namespace PdfNETSample
{
	class PdfaSettingsForm : BaseDialogForm
	{
		internal PdfVersionComboBox VersionComboBox;
		internal PdfaSettingsCheckedListBox SettingsListBox;

		public PdfaSettingsForm( PdfAConverterOptions options )
		{
			this.VersionComboBox = new PdfVersionComboBox();
			this.VersionComboBox.SetBounds( 12, 12, 416, 21 );
			this.SettingsListBox = new PdfaSettingsCheckedListBox();
			this.SettingsListBox.SetBounds( 12, 42, 416, 236 );
			this.Controls.Add( this.VersionComboBox );
			this.Controls.Add( this.SettingsListBox );
			this.Text = "PDF settings";

			this.SettingsListBox.ShowProperties( options );
		}

		public PdfVersion PdfVersion
		{
			get { return this.VersionComboBox.PdfVersion; }
		}

		protected override void OnOK()
		{
			this.SettingsListBox.SaveProperties();
			base.OnOK();
		}
	}
}
