/*
 * Drives the library's designers on a design surface made by the example's design window. Each
 * test makes a surface with a Form or a UserFrame as root and creates components through the host.
 * It then selects them, clicks them or runs designer verbs, and checks the components, the
 * selection and the container. Editing plays the part of the property grid, so a UITypeEditor can
 * run here with its dialog answered by a delegate. Host, Selection and Select fetch the services
 * the tests use, Bar builds the manager, area and bar several tests need, and Verb runs a designer
 * verb by its text.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DockingFrames;
using DockingFrames.CommandManager;
using Xunit;
using static DockingFrames.Example.DesignWindow;

namespace DockingFrames.Tests {
    /// <summary>
    /// The designers at work on a DesignSurface, with the example's <c>--design</c> start as their
    /// host.
    /// </summary>
    public class DesignerTests {
        /// <summary>An editing of one property as the PropertyGrid hands it to an editor.</summary>
        class Editing : ITypeDescriptorContext, IWindowsFormsEditorService {
            /// <summary>
            /// The component being edited; its site supplies the container and every service other
            /// than the editor service.
            /// </summary>
            public IComponent Owner;
            /// <summary>
            /// Called where the editor would show its dialog modally; the delegate reads or changes
            /// the dialog there and returns the result the editor goes on with.
            /// </summary>
            public Func<Form, DialogResult> Answer;
            public IContainer Container { get { return Owner.Site.Container; } }
            public object Instance { get { return Owner; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            /// <summary>
            /// Returning true allows every change the editor asks for.
            /// </summary>
            public bool OnComponentChanging() { return true; }
            /// <summary>
            /// Hands out this object for the editor service, so an editor's ShowDialog ends up in
            /// Answer; every other request goes to the owner's site on the design surface.
            /// </summary>
            public object GetService( Type type ) { return type == typeof( IWindowsFormsEditorService ) ? this : Owner.Site.GetService( type ); }
            public void CloseDropDown() { }
            /// <summary>
            /// No drop-down is shown, so only an editor that works through ShowDialog can be
            /// observed here.
            /// </summary>
            public void DropDownControl( Control control ) { }
            public DialogResult ShowDialog( Form dialog ) { return Answer( dialog ); }

            public object Edit( string property, object value ) {
                // Finds the named property on the owner and asks it for its UITypeEditor; a name
                // the owner lacks makes the indexer yield null and this line throw.
                UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties( Owner )[property].GetEditor( typeof( UITypeEditor ) );
                // This object is passed as both context and service provider, so the editor
                // reaches the editor service through GetService above.
                return editor.EditValue( this, this, value );
            }
        }

        static IDesignerHost Host( DesignSurface surface ) {
            return (IDesignerHost)surface.GetService( typeof( IDesignerHost ) );
        }

        static ISelectionService Selection( IDesignerHost host ) {
            return (ISelectionService)host.GetService( typeof( ISelectionService ) );
        }

        /// <summary>
        /// Replaces the whole selection with this one component; later checks rely on the designers
        /// reacting to it, such as the bar's new item button going away once the form is selected.
        /// </summary>
        static void Select( IDesignerHost host, object component ) {
            Selection( host ).SetSelectedComponents( new object[] { component } );
        }

        /// <summary>A manager, an area on the form and a bar, which the manager docks into the area.</summary>
        static ToolBar Bar( IDesignerHost host ) {
            // The manager comes first, so the area created next can take it; the bar, created with
            // no parent, is then expected to end up in that area.
            Create( host, typeof( DockManager ), null );
            Create( host, typeof( DockingArea ), (Form)host.RootComponent );
            return (ToolBar)Create( host, typeof( ToolBar ), null );
        }

        static void Verb( IDesignerHost host, IComponent component, string text ) {
            // Runs each verb whose text matches exactly; an unknown text runs nothing, and the
            // mistake only shows as a failed assertion later.
            foreach( DesignerVerb verb in host.GetDesigner( component ).Verbs )
                if( verb.Text == text )
                    verb.Invoke();
        }

        [Fact]
        public void J14_area_picks_a_free_edge_and_the_manager() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                IDesignerHost host = Host( surface );
                DockManager manager = (DockManager)Create( host, typeof( DockManager ), null );
                Form form = (Form)host.RootComponent;
                DockingArea top = (DockingArea)Create( host, typeof( DockingArea ), form );
                // The top edge is taken by the first area, so the second is expected at the
                // bottom, with the same manager and a different Guid.
                DockingArea next = (DockingArea)Create( host, typeof( DockingArea ), form );
                Assert.Equal( DockStyle.Top, top.Dock );
                Assert.Equal( DockStyle.Bottom, next.Dock );
                Assert.Same( manager, next.DockManager );
                Assert.NotEqual( top.Guid, next.Guid );
            }
        }

        [Fact]
        public void J14_new_item_button_of_the_selected_bar_adds_a_button() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                IDesignerHost host = Host( surface );
                ToolBar bar = Bar( host );
                // Being docked gives the bar a Guid and an area as its parent.
                Assert.False( string.IsNullOrEmpty( bar.Guid ) );
                Assert.IsType<DockingArea>( bar.Parent );
                Select( host, bar );
                // The bar has no items yet, so its one control is taken to be the new item button
                // the selected bar shows; clicking its center adds a button.
                ToolBarControl button = bar.ToolBarControls[0];
                Rig.Click( bar, Rig.Center( button.Bounds ) );
                Assert.Equal( 2, bar.ToolBarControls.Count );
                // The new button goes in front at index 0 and becomes the primary selection, while
                // the new item button moves to index 1.
                Assert.IsType<ToolBarButton>( bar.ToolBarControls[0] );
                Assert.Same( bar.ToolBarControls[0], Selection( host ).PrimarySelection );
                Assert.Same( button, bar.ToolBarControls[1] );
                // With the form selected, the new item button is dropped and only the added button
                // remains.
                Select( host, host.RootComponent );
                Assert.Single( bar.ToolBarControls );
            }
        }

        [Fact]
        public void J14_add_and_clear_verbs() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                IDesignerHost host = Host( surface );
                ToolBar bar = Bar( host );
                Select( host, bar );
                Verb( host, bar, "Add ToolBarSeparator" );
                ToolBarControl separator = bar.ToolBarControls[0];
                Assert.IsType<ToolBarSeparator>( separator );
                // The separator shares the host's container, so the verb made a designed component
                // and not a bare control.
                Assert.Same( host.Container, separator.Site.Container );
                Select( host, bar );
                // Clear removes the separator and takes away its site; the one control left is
                // taken to be the new item button of the bar, selected again above.
                Verb( host, bar, "Clear" );
                Assert.Single( bar.ToolBarControls );
                Assert.Null( separator.Site );
            }
        }

        [Fact]
        public void J14_clicking_an_item_selects_it_and_draws_its_frame() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                IDesignerHost host = Host( surface );
                ToolBar bar = Bar( host );
                Select( host, bar );
                Verb( host, bar, "Add ToolBarButton" );
                Verb( host, bar, "Add ToolBarButton" );
                ToolBarControl first = bar.ToolBarControls[0];
                // A click on the first of two buttons selects it instead of adding another.
                Rig.Click( bar, Rig.Center( first.Bounds ) );
                Assert.Same( first, Selection( host ).PrimarySelection );
                using( Bitmap image = new Bitmap( bar.Width, bar.Height ) ) {
                    // OnPaintAdornments is protected on ControlDesigner, so it is called by
                    // reflection on the bar's designer, drawing into a bitmap.
                    using( Graphics g = Graphics.FromImage( image ) )
                        typeof( ControlDesigner ).GetMethod( "OnPaintAdornments", BindingFlags.Instance | BindingFlags.NonPublic )
                            .Invoke( host.GetDesigner( bar ), new object[] { new PaintEventArgs( g, bar.ClientRectangle ) } );
                    // The selection frame is expected in black at the clicked item's top left
                    // corner.
                    Assert.Equal( Color.Black.ToArgb(), image.GetPixel( first.Bounds.Left, first.Bounds.Top ).ToArgb() );
                }
            }
        }

        [Fact]
        public void J14_add_tab_verb() {
            using( DesignSurface surface = CreateSurface( typeof( UserFrame ) ) ) {
                IDesignerHost host = Host( surface );
                UserFrame frame = (UserFrame)host.RootComponent;
                // One page exists before the verb, so the added page is second and is expected to
                // be captioned TabPage2 and sited in the host's container.
                Create( host, typeof( UserFramePage ), frame );
                Verb( host, frame, "Add Tab" );
                Assert.Equal( 2, frame.Pages.Count );
                Assert.Equal( "TabPage2", frame.Pages[1].Caption );
                Assert.Same( host.Container, frame.Pages[1].Site.Container );
            }
        }

        [Fact]
        public void J14_selecting_a_control_brings_its_page_forward() {
            using( DesignSurface surface = CreateSurface( typeof( UserFrame ) ) ) {
                IDesignerHost host = Host( surface );
                UserFrame frame = (UserFrame)host.RootComponent;
                UserFramePage first = (UserFramePage)Create( host, typeof( UserFramePage ), frame );
                UserFramePage second = (UserFramePage)Create( host, typeof( UserFramePage ), frame );
                IComponent button = Create( host, typeof( Button ), first );
                // The button's page is sent back first, so the assertion only holds if selecting
                // the button brings that page forward again.
                frame.SelectedPage = second;
                Select( host, button );
                Assert.Same( first, frame.SelectedPage );
            }
        }

        [Fact]
        public void J14_new_label_command_gets_its_name_and_an_image() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                LabelCommand command = (LabelCommand)Create( Host( surface ), typeof( LabelCommand ), null );
                // The new command takes its site name, labelCommand1, as its Text and is given an
                // image.
                Assert.Equal( "labelCommand1", command.Text );
                Assert.NotNull( command.Image );
            }
        }

        [Fact]
        public void J14_searcher_editor_offers_the_concrete_commands() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                Editing editing = new Editing();
                editing.Owner = Create( Host( surface ), typeof( DockManager ), null );
                ComboBox types = null;
                // The answer picks the combo box of types out of the dialog and cancels; the list
                // must offer the concrete GroupCommand and ButtonCommand but not the base Command.
                editing.Answer = delegate( Form dialog ) {
                    foreach( Control control in dialog.Controls )
                        if( control is ComboBox )
                            types = (ComboBox)control;
                    return DialogResult.Cancel;
                };
                editing.Edit( "Commands", ( (DockManager)editing.Owner ).Commands );
                Assert.True( types.Items.Contains( "GroupCommand" ) );
                Assert.True( types.Items.Contains( "ButtonCommand" ) );
                Assert.False( types.Items.Contains( "Command" ) );
            }
        }

        [Fact]
        public void J14_command_collection_associator_keeps_the_managers_order() {
            using( DesignSurface surface = CreateSurface( typeof( Form ) ) ) {
                // This manager is built outside the designer with first then second in its
                // Commands, while the bar info holds only second.
                DockManager manager = new DockManager();
                LabelCommand first = new LabelCommand(), second = new LabelCommand();
                manager.Commands.Add( first );
                manager.Commands.Add( second );
                ToolBarInfo info = (ToolBarInfo)Create( Host( surface ), typeof( ToolBarInfo ), null );
                manager.ToolBarInfos.Add( info );
                info.Commands.Add( second );
                Editing editing = new Editing();
                editing.Owner = info;
                editing.Answer = delegate( Form dialog ) {
                    // The dialog's first control is taken as a checklist of the manager's commands
                    // in its order: second, at index 1, comes checked, and first is checked here.
                    CheckedListBox box = (CheckedListBox)dialog.Controls[0];
                    Assert.True( box.GetItemChecked( 1 ) );
                    box.SetItemChecked( 0, true );
                    return DialogResult.OK;
                };
                editing.Edit( "Commands", info.Commands );
                // The result keeps the manager's order, first then second, not the order in which
                // the boxes were checked.
                Assert.Equal( new Command[] { first, second }, info.Commands );
            }
        }
    }
}
