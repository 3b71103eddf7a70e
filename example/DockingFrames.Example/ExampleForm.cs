/*
 * Builds the example window in its constructor and keeps only the DockManager and the status label
 * as fields. Commands are made through CreateButton, which registers each one in the manager, and
 * then go onto tool bars and drop-down menus as instances. The frames get a default place before
 * they are added to the manager. Report writes each message to both the status line and standard
 * output. The layout is saved to and loaded from one XML file, and a theme change replaces the
 * manager's static default renderer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DockingFrames.CommandManager;

namespace DockingFrames.Example {
    /// <summary>
    /// The example window: a DockManager with four DockingAreas, a MenuBar, the tool bars
    /// "Standard" and "Format", the ToolFrame "Commands" and a UserFrame with three pages. It only
    /// joins the library's classes; the status line and standard output tell what they report.
    /// </summary>
    public class ExampleForm : Form {
        /// <summary>
        /// A relative path, so the file lands in the current working directory; the reports print
        /// the full path to show where.
        /// </summary>
        private const string LAYOUT = "dockingframes-layout.xml";

        private DockManager _manager;
        private Label _status;

        public ExampleForm() {
            Text = "DockingFrames example";
            Size = new Size( 900, 600 );

            _status = new Label();
            _status.Dock = DockStyle.Bottom;
            _status.BorderStyle = BorderStyle.Fixed3D;
            _manager = new DockManager();
            _manager.OwnerForm = this;
            _manager.HideFloatsChanged += delegate { Report( "HideFloats: " + _manager.HideFloats ); };

            // CreateArea assigns _manager to each area, so the manager must be created before this
            // line.
            DockingArea top = CreateArea( DockStyle.Top, "top" );
            DockingArea bottom = CreateArea( DockStyle.Bottom, "bottom" );
            DockingArea left = CreateArea( DockStyle.Left, "left" );
            DockingArea right = CreateArea( DockStyle.Right, "right" );
            // The last control added is docked first, so the status line and the top and bottom
            // areas take the whole width.
            Controls.AddRange( new Control[] { left, right, top, bottom, _status } );

            // commands
            ButtonCommand newcmd = CreateButton( "New", Keys.Control | Keys.N, Color.White );
            // CreateButton has already hooked Clicked, so savecmd, loadcmd and exitcmd each report
            // the click and then run their own action.
            ButtonCommand opencmd = CreateButton( "Open", Keys.Control | Keys.O, Color.Gold );
            ButtonCommand savecmd = CreateButton( "Save layout", Keys.Control | Keys.S, Color.RoyalBlue );
            savecmd.Click += delegate { SaveLayout(); };
            ButtonCommand loadcmd = CreateButton( "Load layout", Keys.None, Color.SteelBlue );
            loadcmd.Click += delegate { LoadLayout(); };
            ButtonCommand exitcmd = CreateButton( "Exit", Keys.None, Color.DarkRed );
            exitcmd.Click += delegate { Close(); };

            // Built by hand rather than through CreateButton, so it needs the explicit add at the
            // end of the block.
            SplitCommand print = new SplitCommand();
            print.Name = print.Text = print.ToolTip = "Print";
            print.Image = CreateImage( Color.Gray );
            print.Shortcut = Keys.Control | Keys.P;
            print.Click += Clicked;
            // The sub-commands come from CreateButton, so they join _manager.Commands before
            // "Print" itself, and the command list shows them ahead of it.
            print.Commands.Add( CreateButton( "Print preview", Keys.None, Color.Silver ) );
            print.Commands.Add( CreateButton( "Page setup", Keys.None, Color.DarkGray ) );
            _manager.Commands.Add( print );

            GroupCommand zoom = new GroupCommand();
            zoom.Name = zoom.Text = zoom.ToolTip = "Zoom";
            zoom.Image = CreateImage( Color.Green );
            zoom.Commands.Add( CreateButton( "Zoom 50%", Keys.None, Color.LightGreen ) );
            zoom.Commands.Add( CreateButton( "Zoom 100%", Keys.None, Color.LimeGreen ) );
            zoom.Commands.Add( CreateButton( "Zoom 200%", Keys.None, Color.DarkGreen ) );
            _manager.Commands.Add( zoom );

            ButtonCommand bold = CreateButton( "Bold", Keys.Control | Keys.B, Color.Black );
            bold.IsToggle = true;
            // Clicked was subscribed first, so the report runs before this handler flips Checked.
            bold.Click += delegate { bold.Checked = !bold.Checked; };

            // the tool bar "Standard"
            ToolBar standard = new ToolBar();
            standard.Text = "Standard";
            standard.Guid = "standard";
            // The label's command never passes through CreateButton, so it is not in the manager's
            // commands or in the command list.
            ToolBarLabel label = new ToolBarLabel();
            label.Command.Text = "Label";
            label.Appearance = Appearance.Text;
            // The same commands get further instances in the File menu, so one command can back
            // several controls.
            standard.ToolBarControls.AddRange( new ToolBarControl[] {
                newcmd.CreateInstance(), opencmd.CreateInstance(), savecmd.CreateInstance(),
                new ToolBarSeparator(), print.CreateInstance(), zoom.CreateInstance(),
                new ToolBarSpace(), label, bold.CreateInstance() } );

            // the tool bar "Format", on two lines
            ToolBar format = new ToolBar();
            format.Text = "Format";
            format.Guid = "format";
            format.Lines = 2;
            ToolBarFontComboBox fontcombo = new ToolBarFontComboBox();
            fontcombo.Size = new Size( 140, 22 );
            fontcombo.SelectedIndexChanged += delegate { Report( "font: " + fontcombo.SelectedFont.Name ); };
            ToolBarComboBox sizecombo = new ToolBarComboBox();
            sizecombo.Size = new Size( 140, 22 );
            sizecombo.DropDownStyle = ComboBoxStyle.DropDownList;
            sizecombo.Items.AddRange( new object[] { "8", "10", "12", "14", "18", "24" } );
            sizecombo.SelectedIndexChanged += delegate { Report( "size: " + sizecombo.Text ); };
            ToolBarTextBox textbox = new ToolBarTextBox();
            textbox.Size = new Size( 100, 22 );
            textbox.TextChanged += delegate { Report( "text: " + textbox.Text ); };
            ToolBarAlignmentChooser alignment = new ToolBarAlignmentChooser();
            alignment.ValueChanged += delegate { Report( "alignment: " + alignment.Value ); };
            format.ToolBarControls.AddRange( new ToolBarControl[] { fontcombo, sizecombo, textbox, alignment } );
            string[] names = { "Italic", "Underline", "Align left", "Center", "Align right", "Justify",
                "Bullets", "Numbering", "Indent", "Outdent", "Text colour", "Highlight" };
            for( int i = 0; i < names.Length; i++ )
                format.ToolBarControls.Add( CreateButton( names[i], Keys.None, Color.FromArgb( 40 + 17 * i, 90, 200 - 12 * i ) ).CreateInstance() );

            // the tool frame "Commands"
            ToolFrame tools = new ToolFrame();
            tools.Text = "Commands";
            tools.Guid = "commands";
            tools.Size = new Size( 180, 300 );
            CommandListBox commandlist = new CommandListBox();
            commandlist.Dock = DockStyle.Fill;
            commandlist.AllowDrop = true;
            tools.Controls.Add( commandlist );

            // the user frame with its pages
            UserFrame pages = new UserFrame();
            pages.Text = "Pages";
            pages.Guid = "pages";
            UserFramePage fontspage = new UserFramePage( "Fonts" );
            FontComboBox fontbox = new FontComboBox();
            fontbox.Dock = DockStyle.Top;
            // The handler runs on every handle creation, so a recreated handle fills the list
            // again.
            fontbox.HandleCreated += delegate { fontbox.ListInstalledFonts(); };
            fontbox.SelectedIndexChanged += delegate { Report( "page font: " + fontbox.SelectedFont.Name ); };
            fontspage.Controls.Add( fontbox );
            UserFramePage notespage = new UserFramePage( "Notes" );
            ListBox<string> notes = new ListBox<string>();
            notes.Dock = DockStyle.Fill;
            notes.AllowDrop = true;
            notes.Items.Add( "first line" );
            notes.Items.Add( "second line" );
            notes.Items.Add( "third line" );
            notes.Items.Add( "fourth line" );
            notespage.Controls.Add( notes );
            // The separator is added last, so it is docked first and takes the top edge; the
            // filling list gets the rest.
            notespage.Controls.Add( CreateSeparatorLabel( "Notes" ) );
            UserFramePage aboutpage = new UserFramePage( "About" );
            Label about = new Label();
            about.Dock = DockStyle.Fill;
            about.Text = "DockingFrames example: every part of this window is a class of the library.";
            aboutpage.Controls.Add( about );
            aboutpage.Controls.Add( CreateSeparatorLabel( "About" ) );
            foreach( UserFramePage page in new UserFramePage[] { fontspage, notespage, aboutpage } ) {
                // The local copy binds each handler to its own page, whatever scope the compiler
                // gives the loop variable.
                UserFramePage shown = page;
                shown.VisibleChanged += delegate {
                    // VisibleChanged also fires when a page is hidden; only the page that becomes
                    // visible is reported.
                    if( shown.Visible )
                        Report( "page selected: " + shown.Caption );
                };
                pages.Pages.Add( shown );
            }

            // the menu bar
            MenuBar menubar = new MenuBar();
            menubar.Text = "Menu";
            menubar.Guid = "menu";
            // A drop-down button nested as an item of the File menu.
            ToolBarDropDownButton recent = CreateMenu( "Recent",
                CreateButton( "notes.txt", Keys.None, Color.Wheat ).CreateInstance(),
                CreateButton( "report.txt", Keys.None, Color.Tan ).CreateInstance() );
            menubar.ToolBarControls.Add( CreateMenu( "File", newcmd.CreateInstance(), opencmd.CreateInstance(),
                new ToolBarSeparator(), recent, savecmd.CreateInstance(), loadcmd.CreateInstance(),
                exitcmd.CreateInstance() ) );
            menubar.ToolBarControls.Add( CreateMenu( "View", CreateViewButton( standard ), CreateViewButton( format ),
                CreateViewButton( tools ), CreateViewButton( pages ) ) );
            ButtonCommand silver = CreateButton( "Silver", Keys.None, Color.Silver );
            ButtonCommand luna = CreateButton( "Luna", Keys.None, Color.CornflowerBlue );
            // Both theme items are toggles and only Silver starts checked; SetTheme then checks
            // the chosen one and unchecks the other.
            silver.IsToggle = luna.IsToggle = silver.Checked = true;
            silver.Click += delegate { SetTheme( new SilverColorTable(), silver, luna ); };
            luna.Click += delegate { SetTheme( new LunaColorTable(), luna, silver ); };
            menubar.ToolBarControls.Add( CreateMenu( "Theme", silver.CreateInstance(), luna.CreateInstance() ) );

            // This runs after every CreateButton call, so the list also holds the view, theme and
            // recent-file commands. A command created after this line would be missing.
            foreach( Command command in _manager.Commands )
                commandlist.Items.Add( command );

            // docking: each frame is given its place before it is added to the manager
            _manager.SetDefaultDock( menubar, new Point( 0, 0 ), top );
            _manager.SetDefaultDock( standard, new Point( 0, 30 ), top );
            // Standard and Format share y 30, with Format 320 to the right.
            _manager.SetDefaultDock( format, new Point( 320, 30 ), top );
            _manager.SetDefaultDock( tools, new Point( 0, 0 ), left );
            _manager.SetDefaultDock( pages, new Point( 0, 0 ), right );
            foreach( DockingFrame frame in new DockingFrame[] { menubar, standard, format, tools, pages } ) {
                // The handlers are attached before the frame is added, so any place change made
                // while it is added is reported too.
                frame.LocationChanged += ReportPlace;
                frame.FloatLocationChanged += ReportPlace;
                _manager.DockingFrames.Add( frame );
            }
            Report( "ready" );
        }

        /// <summary>
        /// The area only gets its manager here; the constructor adds it to the form.
        /// </summary>
        private DockingArea CreateArea( DockStyle dock, string guid ) {
            DockingArea area = new DockingArea();
            area.Dock = dock;
            area.Guid = guid;
            area.DockManager = _manager;
            return area;
        }

        private static Image CreateImage( Color color ) {
            // Paints a filled 12 by 12 square at (2, 2) with a black outline; an 11 by 11 outline
            // covers pixels 2 to 13, the same edge as the fill.
            Bitmap image = new Bitmap( 16, 16 );
            using( Graphics gr = Graphics.FromImage( image ) ) {
                gr.FillRectangle( new SolidBrush( color ), 2, 2, 12, 12 );
                gr.DrawRectangle( Pens.Black, 2, 2, 11, 11 );
            }
            return image;
        }

        private ButtonCommand CreateButton( string text, Keys shortcut, Color color ) {
            ButtonCommand command = new ButtonCommand();
            // Name, text and tool tip are the same string, and the callers attach their own Click
            // handlers after this one.
            command.Name = command.Text = command.ToolTip = text;
            command.Shortcut = shortcut;
            command.Image = CreateImage( color );
            command.Click += Clicked;
            // Registering here is what puts every button command into the command list.
            _manager.Commands.Add( command );
            return command;
        }

        private static ToolBarDropDownButton CreateMenu( string text, params ToolBarControl[] items ) {
            ToolBarDropDownButton menu = new ToolBarDropDownButton();
            menu.Command.Text = text;
            menu.ToolBarControls.AddRange( items );
            return menu;
        }

        /// <summary>
        /// A toggle item that hides or shows <paramref name="frame"/> and is checked while it shows.
        /// </summary>
        private ToolBarControl CreateViewButton( DockingFrame frame ) {
            ButtonCommand command = CreateButton( frame.Text, Keys.None, Color.Orange );
            command.IsToggle = command.Checked = true;
            // Click reads Checked before anything changes it. A checked item sets Visible false,
            // then the VisibleChanged handler below sets Checked false.
            command.Click += delegate { frame.Visible = !command.Checked; };
            frame.VisibleChanged += delegate {
                // Keeps the item in sync however the frame's visibility changes, not only through
                // this item.
                command.Checked = frame.Visible;
                // While the window itself is not shown yet, the frames only follow it.
                if( Visible )
                    Report( frame.Text + ( frame.Visible ? " shown" : " hidden" ) );
            };
            return command.CreateInstance();
        }

        private static SeparatorLabel CreateSeparatorLabel( string text ) {
            SeparatorLabel label = new SeparatorLabel();
            label.Dock = DockStyle.Top;
            label.Height = 24;
            label.Text = text;
            return label;
        }

        private void SetTheme( Office2003ColorTable table, ButtonCommand chosen, ButtonCommand other ) {
            // DefaultRenderer is static, so the form and every frame are refreshed afterwards to
            // repaint with it.
            DockManager.DefaultRenderer = new Office2003Renderer( table );
            chosen.Checked = true;
            other.Checked = false;
            Refresh();
            foreach( DockingFrame frame in _manager.DockingFrames )
                frame.Refresh();
        }

        private void SaveLayout() {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // XmlWriter.Create with a path creates or overwrites the file; the bool from
            // SaveDockInfos picks the message.
            using( XmlWriter writer = XmlWriter.Create( LAYOUT, settings ) ) {
                Report( _manager.SaveDockInfos( writer ) ? "layout saved to " + Path.GetFullPath( LAYOUT ) : "layout not saved" );
            }
        }

        private void LoadLayout() {
            // Checked first, so a missing file gives a message instead of the exception
            // XmlReader.Create would throw.
            if( !File.Exists( LAYOUT ) ) {
                Report( "no " + LAYOUT + " to load" );
                return;
            }
            using( XmlReader reader = XmlReader.Create( LAYOUT ) ) {
                Report( _manager.LoadDockInfos( reader ) ? "layout loaded from " + Path.GetFullPath( LAYOUT ) : "layout not loaded" );
            }
        }

        private void Clicked( object sender, EventArgs e ) {
            // Shared by every command; the cast requires each sender to be a LabelCommand or
            // derived from it.
            Report( "command: " + ( (LabelCommand)sender ).Text );
        }

        private void ReportPlace( object sender, EventArgs e ) {
            DockingFrame frame = (DockingFrame)sender;
            // Floating is tested first; a docked frame whose parent is no DockingArea is not
            // reported.
            DockingArea area = frame.Parent as DockingArea;
            if( frame.IsFloating )
                Report( frame.Text + " floats at " + frame.FloatingForm.Location );
            else if( area != null )
                Report( frame.Text + " docked " + area.Guid + " at " + frame.Location );
        }

        private void Report( string text ) {
            // The status line keeps only the latest message, while standard output keeps them all.
            _status.Text = text;
            Console.WriteLine( text );
        }
    }
}
