/*
 * Lets the user pick an output PDF version from a drop-down list and maps the selected list
 * position directly onto the PdfVersion enum in both directions. When nothing is selected or the
 * mapping fails, it reports PDF 1.4.
 */
using System.Windows.Forms;
using System.ComponentModel;
using PdfNET;

namespace PdfNETSample
{
	/// <summary>
	/// Represents a Windows ComboBox that allows to select PDF version.
	/// </summary>
	class PdfVersionComboBox : ComboBox
	{
		/// <summary>
		/// Initializes a new instance of the PdfVersionComboBox.
		/// </summary>
		public PdfVersionComboBox()
		{
			InitializeComponent();
			this.PdfVersion = PdfVersion.Pdf14;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}

#region Methods

		/// <summary>
		/// Initializes component.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Items.AddRange( new object[] {
				"PDF 1.4",
				"PDF 1.5",
				"PDF 1.6",
				"PDF 1.7",
				"PDF/A-1a (ISO 19005)",
				"PDF/A-1b (ISO 19005)"
			} );

			this.ResumeLayout( false );

			// select PDF 1.4 by default
			this.SelectedIndex = 0;
		}

#endregion

#region Properties

		/// <summary>
		/// Gets or sets value that indicates selected PDF version.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public PdfVersion PdfVersion
		{
			get
			{
				try
				{
					if (this.SelectedIndex != -1 && this.Items.Count > 0)
					{
						// The index is cast as is, so an item's position must equal its enum
						// value; for example, index 2 yields the value 2.
						return (PdfVersion)this.SelectedIndex;
					}
					else
					{
						return PdfVersion.Pdf14;
					}
				}
				catch
				{
					return PdfVersion.Pdf14;
				}
			}

			set
			{
				try
				{
					// A value outside the item range throws here, and the exception is swallowed,
					// so the current selection stays as it was.
					this.SelectedIndex = (int)value;
				}
				catch {}
			}
		}

#endregion
	}
}
