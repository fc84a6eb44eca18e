using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;

namespace NETCommon.UI
{
	#region Class TrayIcon

	/// <summary>
	/// Make tray icon with the same functionality as MainForm
	/// </summary>
	public class TrayIcon : Component
	{
		private NotifyIcon nif;
		private Form frm;

		private void FormSizeChangedHandler(object sender, EventArgs e)
		{
			if(frm == null)
			{
				return ;
			}

			if(frm.WindowState == FormWindowState.Minimized)
			{
				frm.Visible = false;
			}
		}

		private void ProcessClick()
		{
			if(frm == null)
			{
				return ;
			}

			OnBeforeDisplayed(EventArgs.Empty);

			if(frm.Visible)
			{
				frm.Activate();
				frm.Refresh();
				return;
			}
				
			// Showing a form that is still minimised raises SizeChanged, which must not hide it again.
			frm.SizeChanged -= FormSizeChangedHandler;
			frm.Visible = true;
			frm.SizeChanged += FormSizeChangedHandler;
			frm.WindowState = FormWindowState.Normal;
			frm.Activate();
			frm.Refresh();
		}

		public TrayIcon()
		{
			this.nif = new NotifyIcon();
			this.nif.MouseDoubleClick += (sender, e) => { ProcessClick(); };

			this.nif.Visible = true;
            this.nif.ContextMenuStrip = new ContextMenuStrip();
			
            this.nif.ContextMenuStrip.Items.Add("Open",null, (sender,e) => { ProcessClick(); });
		}

		protected override void Dispose(bool disposing) 
		{ 
			// Call base class's Dispose() for disposing unmanaged resource.
			base.Dispose(disposing);

			try
			{
				if(this.nif != null)
				{
					this.nif.Visible = false;
					this.nif.Dispose();
				}
			}
			catch{}
			finally
			{
				this.nif = null;
			}
		} 

		/// <summary>
		/// Set the app main form.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Windows.Forms.Form Form
		{ 
			set 
			{ 
				this.frm = value;

				if(this.frm != null )
				{
					this.frm.SizeChanged += new EventHandler(FormSizeChangedHandler);
				}
			}
			get
			{
				return this.frm;
			}
		}

		/// <summary>
		/// Notify icon text to display
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public String Text
		{
			get
			{
				return this.nif.Text;
			}
			set
			{
				this.nif.Text = value;
			}
		}

		/// <summary>
		/// Notify icon.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Icon Icon
		{
			get
			{
				return this.nif.Icon;
			}
			set
			{
				this.nif.Icon = value;
			}
		}

		/// <summary>
		/// Context menu.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Windows.Forms.ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return this.nif.ContextMenuStrip;
			}
			set
			{
				this.nif.ContextMenuStrip = value;
			}
		}

		/// <summary>
		/// Triggered before left icon click
		/// </summary>
		public event EventHandler<EventArgs> BeforeDisplayed;

		/// <summary>
		/// Protected - make generic event handling
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeforeDisplayed(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> handler = BeforeDisplayed;
				
				if (handler != null)
				{
					handler(this, e);
				}
			}
			catch{}
		}
	}
	#endregion
}
