/*
 * Provides a base dialog with OK and Cancel buttons whose clicks run the overridable OnOK and
 * OnCancel, which set the form's DialogResult. Subclasses report validation problems through
 * SetError, which shows the message on the ErrorProvider and also records it per control, so
 * AreErrors can tell whether any control still has a non-empty message.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace NETCommon.UI.Forms
{
	/// <summary>
	/// This is a base dialog form. Has OK and Cancel buttons.
	/// </summary>
	public class BaseDialogForm : BaseForm
	{
		private System.Windows.Forms.ErrorProvider error;
		protected System.Windows.Forms.Button btnCancel;
		protected System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Holds the latest message for each control, so a later null or empty message replaces an
		/// earlier error, and that is how an error is cleared.
		/// </summary>
		private Dictionary<Control, string> errorDict = new Dictionary<Control, string>();
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// error
			// 
			this.error.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.error.ContainerControl = this;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(272, 289);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(353, 289);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// BaseDialogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(440, 324);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseDialogForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public BaseDialogForm()
		{
			InitializeComponent();

			// Enter clicks OK and Escape clicks Cancel.
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			// Cancel closes the dialog with a Cancel result even if an override of OnCancel sets
			// nothing.
			this.btnCancel.DialogResult = DialogResult.Cancel;

			// OK has no DialogResult of its own, so the dialog stays open unless OnOK sets one,
			// which lets an override validate first.
			this.btnOK.Click += (sender, e) => OnOK();

			this.btnCancel.Click += (sender, e) => OnCancel();
		}

		/// <summary>
		/// Handle OK button click
		/// </summary>
		protected virtual void OnOK()
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Handle Cancel button click
		/// </summary>
		protected virtual void OnCancel()
		{
			this.DialogResult = DialogResult.Cancel;
		}
		
		/// <summary>
		/// Assing data in the error provider
		/// </summary>
		/// <param name="control">assosiated control</param>
		/// <param name="errorText">text</param>
		protected virtual void SetError(Control control, string errorText)
		{
			error.SetError(control,errorText);
			errorDict[control] = errorText;
		}

		/// <summary>
		/// Return true if the form has error
		/// </summary>
		protected virtual bool AreErrors
		{
			get
			{	
				// Stops at the first non-empty message; with no recorded controls the result is
				// false.
				foreach(string err in errorDict.Values)
				{
					if(err != null && err !="")
					{
						return true;
					}
				}

				return false;
			}
		}
	}
}
