using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DockingFrames.CommandManager;

namespace DockingFrames.Design{
	/// <summary>
	/// Editor for the <code>Commands</code> of a <code>ToolBarInfo</code>, shows a dialog in which the user
	/// ticks which of the commands of the owning <code>DockManager</code> belong to the info.
	/// </summary>
	public class CommandCollectionAssociator : UITypeEditor{
		
		/// <inheritDoc/>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ){
			return UITypeEditorEditStyle.Modal;
		}
		
		/// <inheritDoc/>
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value ){
			ToolBarInfo info = context == null ? null : context.Instance as ToolBarInfo;
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService) provider.GetService( typeof( IWindowsFormsEditorService ) );
			if( info == null || info.Owner == null || service == null )
				return value;
			
			List<Command> list = (List<Command>) value;
			using( Form dialog = new Form() ){
				dialog.Text = "Commands";
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ShowInTaskbar = false;
				dialog.ClientSize = new Size( 240, 280 );
				
				CheckedListBox box = new CheckedListBox();
				box.CheckOnClick = true;
				box.DisplayMember = "Name";
				box.SetBounds( 8, 8, 224, 232 );
				foreach( Command command in info.Owner.Commands )
					box.Items.Add( command, list.Contains( command ) );
				
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.SetBounds( 76, 248, 75, 23 );
				
				Button cancel = new Button();
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				cancel.SetBounds( 157, 248, 75, 23 );
				
				dialog.Controls.AddRange( new Control[]{ box, ok, cancel } );
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				
				// The ticked commands are put into the list in the order of the manager.
				if( service.ShowDialog( dialog ) == DialogResult.OK ){
					list.Clear();
					foreach( Command command in info.Owner.Commands ){
						if( box.CheckedItems.Contains( command ) )
							list.Add( command );
					}
				}
			}
			return value;
		}
	}
}
