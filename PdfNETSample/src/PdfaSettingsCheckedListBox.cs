/*
 * Shows the boolean properties of a PDF/A converter's font, colour and other option objects as
 * checkboxes, and writes the checked states back. ShowProperties builds one Prop for each property
 * that carries a DisplayNameAttribute, pairing its descriptor with the option object it belongs
 * to. Prop.Value reads and writes through that pair. SaveProperties must run after ShowProperties
 * on the same list, because it treats every item as a Prop.
 */
using System;
using System.Windows.Forms;
using PdfNET.Pdfa;
using System.ComponentModel;

namespace PdfNETSample
{
	class PdfaSettingsCheckedListBox : CheckedListBox
	{
		public PdfaSettingsCheckedListBox()
		{
		}

		public void ShowProperties( PdfAConverterOptions options )
		{
			// Clearing first means a repeated call replaces the list instead of adding duplicate
			// entries.
			this.Items.Clear();

			// walk through converter options classes
			Type[] classes = new Type[] { typeof( FontOptions ), typeof( ColorOptions ), typeof( OtherOptions ) };
			for( int i = 0; i < classes.Length; i++ )
			{
				Type type = classes[i];

				// enumerate properties
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties( type );
				foreach( PropertyDescriptor pd in props )
				{
					foreach ( Attribute attr in pd.Attributes )
					{
						// select properties with display name attributes
						if( attr.GetType() == typeof( DisplayNameAttribute ) )
						{
							string name = ( (DisplayNameAttribute) attr ).DisplayName;
							object instance = null;

							if( type == typeof( FontOptions ) )
								instance = options.FontOptions;
							else if( type == typeof( ColorOptions ) )
								instance = options.ColorOptions;
							else if( type == typeof( OtherOptions ) )
								instance = options.OtherOptions;

							Prop p = new Prop( name, pd, instance );

							// The check box starts at the property's current value, and Prop.Value
							// casts that value to bool, so every listed property must be boolean.
							this.Items.Add( p, p.Value );
						}
					}
				}
			}

			this.CheckOnClick = true;
		}

		public void SaveProperties()
		{
			for( int i = 0; i < this.Items.Count; i++ )
			{
				Prop p = this.Items[i] as Prop;
				p.Value = this.GetItemChecked( i );
			}
		}
	}

	class Prop
	{
		public PropertyDescriptor PropDescr { get; set; }
		public object ObjectInstance { get; set; }

		public string DisplayName { get; private set; }

		public Prop( string displayName, PropertyDescriptor pd, object instance )
		{
			PropDescr = pd;
			ObjectInstance = instance;
			DisplayName = displayName;
		}

		public bool Value
		{
			get
			{
				return (bool)PropDescr.GetValue( this.ObjectInstance );
			}

			set
			{
				PropDescr.SetValue( this.ObjectInstance, value );
			}
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
