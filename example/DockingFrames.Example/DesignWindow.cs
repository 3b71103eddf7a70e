using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DockingFrames.CommandManager;

namespace DockingFrames.Example {
    /// <summary>
    /// The <c>--design</c> start: DesignSurfaces stand in for the Forms designer and load the
    /// library's designers. A surface with a Form root gets a DockManager, two DockingAreas, a
    /// ToolBar, a UserFrame with one page, a LabelCommand, a GroupCommand and a ToolBarInfo; a surface
    /// with a UserFrame root (its designer works only as a root) gets one page with a button. The window
    /// shows a surface's View, a list of its components (Mono's surface has no tray for components
    /// that are no controls), a button for each verb of the selected component's designer and a
    /// PropertyGrid on the primary selection; standard output reports each component added or
    /// removed and each selection change.
    /// </summary>
    public class DesignWindow : Form {
        private TabControl _tabs;
        private List<DesignSurface> _surfaces = new List<DesignSurface>();
        private ComboBox _components;
        private FlowLayoutPanel _verbs;
        private PropertyGrid _grid;

        public DesignWindow() {
            Text = "DockingFrames designers";
            Size = new System.Drawing.Size( 1000, 700 );

            _tabs = new TabControl();
            _tabs.Dock = DockStyle.Fill;
            _tabs.SelectedIndexChanged += delegate { ShowSelection(); };
            _components = new ComboBox();
            _components.Dock = DockStyle.Top;
            _components.DropDownStyle = ComboBoxStyle.DropDownList;
            _components.DropDown += delegate { ShowSelection(); };
            _components.SelectionChangeCommitted += delegate {
                Selection.SetSelectedComponents( new object[] { _components.SelectedItem } );
            };
            _grid = new PropertyGrid();
            _grid.Dock = DockStyle.Fill;
            _verbs = new FlowLayoutPanel();
            _verbs.Dock = DockStyle.Top;
            _verbs.AutoSize = true;
            Panel side = new Panel();
            side.Dock = DockStyle.Right;
            side.Width = 320;
            side.Controls.AddRange( new Control[] { _grid, _verbs, _components } );
            Controls.AddRange( new Control[] { _tabs, side } );

            IDesignerHost host = AddSurface( typeof( Form ) );
            Form form = (Form)host.RootComponent;
            form.Text = "Form";
            form.Size = new System.Drawing.Size( 600, 450 );
            DockManager manager = (DockManager)Create( host, typeof( DockManager ), null );
            DockingArea area = (DockingArea)Create( host, typeof( DockingArea ), form );
            Create( host, typeof( DockingArea ), form );
            Create( host, typeof( ToolBar ), null );
            UserFrame frame = (UserFrame)Create( host, typeof( UserFrame ), area );
            Create( host, typeof( UserFramePage ), frame );
            manager.Commands.Add( (Command)Create( host, typeof( LabelCommand ), null ) );
            manager.Commands.Add( (Command)Create( host, typeof( GroupCommand ), null ) );
            manager.ToolBarInfos.Add( (ToolBarInfo)Create( host, typeof( ToolBarInfo ), null ) );

            host = AddSurface( typeof( UserFrame ) );
            frame = (UserFrame)host.RootComponent;
            frame.Size = new System.Drawing.Size( 300, 200 );
            UserFramePage page = (UserFramePage)Create( host, typeof( UserFramePage ), frame );
            Create( host, typeof( Button ), page );
            ShowSelection();
        }

        private DesignSurface Surface {
            get { return _surfaces[_tabs.SelectedIndex]; }
        }

        private ISelectionService Selection {
            get { return (ISelectionService)Surface.GetService( typeof( ISelectionService ) ); }
        }

        /// <summary>
        /// Loads a new surface with a root of type <paramref name="root"/>, shows its View in a tab
        /// and listens to its changes and selection.
        /// </summary>
        private IDesignerHost AddSurface( Type root ) {
            DesignSurface surface = CreateSurface( root );
            _surfaces.Add( surface );
            TabPage tab = new TabPage( root.Name );
            Control view = (Control)surface.View;
            view.Dock = DockStyle.Fill;
            tab.Controls.Add( view );
            _tabs.TabPages.Add( tab );

            IComponentChangeService changes = (IComponentChangeService)surface.GetService( typeof( IComponentChangeService ) );
            changes.ComponentAdded += delegate( object sender, ComponentEventArgs e ) { Report( "added", e.Component ); };
            changes.ComponentRemoving += delegate( object sender, ComponentEventArgs e ) { Report( "removing", e.Component ); };
            ISelectionService selection = (ISelectionService)surface.GetService( typeof( ISelectionService ) );
            selection.SelectionChanged += delegate {
                Report( "selected", selection.PrimarySelection );
                if( _tabs.SelectedIndex == _surfaces.IndexOf( surface ) )
                    ShowSelection();
            };
            return (IDesignerHost)surface.GetService( typeof( IDesignerHost ) );
        }

        /// <summary>
        /// Creates a surface with the host's services and loads a root of type
        /// <paramref name="root"/> into it.
        /// </summary>
        public static DesignSurface CreateSurface( Type root ) {
            ServiceContainer services = new ServiceContainer();
            services.AddService( typeof( INameCreationService ), new NameCreation() );
            DesignSurface surface = new DesignSurface( services );
            surface.BeginLoad( root );

            // Mono's selection frames (the UISelectionService its DocumentDesigner adds) cast every
            // selected component to Control: the host passes them only selections of controls. The
            // designers of other components, such as the tool bar's items, draw their own frames.
            Type type = typeof( DocumentDesigner ).Assembly.GetType( "System.Windows.Forms.Design.IUISelectionService" );
            object frames = type == null ? null : surface.GetService( type );
            if( frames != null ) {
                ISelectionService selection = (ISelectionService)surface.GetService( typeof( ISelectionService ) );
                EventHandler show = (EventHandler)Delegate.CreateDelegate( typeof( EventHandler ), frames, "OnSelectionChanged" );
                selection.SelectionChanged -= show;
                selection.SelectionChanged += delegate( object sender, EventArgs e ) {
                    foreach( object component in selection.GetSelectedComponents() )
                        if( !( component is Control ) )
                            return;
                    show( sender, e );
                };
            }
            return surface;
        }

        /// <summary>
        /// Creates a component as the designer does on a drop from the toolbox: the host creates
        /// it, the drop target takes a control into <paramref name="parent"/>, then its designer
        /// initializes the new component.
        /// </summary>
        public static IComponent Create( IDesignerHost host, Type type, Control parent ) {
            IComponent component = host.CreateComponent( type );
            if( parent != null )
                parent.Controls.Add( (Control)component );
            IComponentInitializer initializer = host.GetDesigner( component ) as IComponentInitializer;
            try {
                if( initializer != null )
                    initializer.InitializeNewComponent( null );
            } catch( NotImplementedException ) {
                // Mono's ControlDesigner has no InitializeNewComponent; in .NET it parents the
                // control, which the host did above.
            }
            return component;
        }

        /// <summary>
        /// Shows the selection of the current surface: the list of its components, the verbs of
        /// the primary selection's designer and its properties.
        /// </summary>
        private void ShowSelection() {
            IDesignerHost host = (IDesignerHost)Surface.GetService( typeof( IDesignerHost ) );
            object selected = Selection.PrimarySelection;
            _components.Items.Clear();
            foreach( IComponent component in host.Container.Components )
                _components.Items.Add( component );
            _components.SelectedItem = selected;
            _grid.SelectedObject = selected;

            _verbs.Controls.Clear();
            IDesigner designer = selected is IComponent ? host.GetDesigner( (IComponent)selected ) : null;
            if( designer != null && designer.Verbs != null ) {
                foreach( DesignerVerb verb in designer.Verbs ) {
                    Button button = new Button();
                    button.AutoSize = true;
                    button.Text = verb.Text;
                    DesignerVerb invoked = verb;
                    button.Click += delegate { invoked.Invoke(); };
                    _verbs.Controls.Add( button );
                }
            }
        }

        private static void Report( string text, object component ) {
            IComponent c = component as IComponent;
            string name = c != null && c.Site != null ? c.Site.Name : null;
            Console.WriteLine( text + ": " + ( component == null ? "nothing" : component.GetType().Name + " " + name ) );
        }

        /// <summary>
        /// The host's names of new components: the type name with a small first letter and the
        /// first free number, such as "toolBarButton1".
        /// </summary>
        private class NameCreation : INameCreationService {
            public string CreateName( IContainer container, Type dataType ) {
                string name = char.ToLower( dataType.Name[0] ) + dataType.Name.Substring( 1 );
                int i = 1;
                while( container.Components[name + i] != null )
                    i++;
                return name + i;
            }

            public bool IsValidName( string name ) {
                return !string.IsNullOrEmpty( name );
            }

            public void ValidateName( string name ) {
                if( !IsValidName( name ) )
                    throw new ArgumentException( "invalid name: " + name );
            }
        }
    }
}
