/*
 * Lists the system's installed fonts in a drop-down list and draws each font's name in that font.
 * ListInstalledFonts starts a thread-pool worker that builds one 11-point regular Font per family.
 * The worker marshals the list back to the UI thread, where HandleList replaces the items and
 * selects the preferred name. The combo box owns the Font items: Reset, called on reload and on
 * disposal, disposes them before clearing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Collections.Generic;
using System.ComponentModel;
namespace DockingFrames {
    /// <summary>
    /// The draw mode and drop-down style are fixed by the constructor, and their setters below
    /// ignore new values.
    /// </summary>
    [ToolboxItem(true)]
    public class FontComboBox : ComboBox {
        private delegate void ListDelegate( List<Font> fonts );
        private delegate void VoidDelegate();
        private string preferred = "Arial";

        public FontComboBox() {
            base.DrawMode = DrawMode.OwnerDrawVariable;
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void Dispose( bool disposing ) {
            Reset();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Each Font item is measured as its own name in its own face, so rows differ in height;
        /// sizes are truncated to whole pixels. Other items fall back to the base measuring.
        /// </summary>
        protected override void OnMeasureItem( MeasureItemEventArgs e ) {
            if( e.Index >= 0 ) {
                Font font;
                if( (font = Items[e.Index] as Font) != null ) {
                    SizeF size = e.Graphics.MeasureString( font.Name, font );
                    e.ItemHeight = (int)size.Height;
                    e.ItemWidth = (int)size.Width;
                    return;
                }
            }
            base.OnMeasureItem( e );
        }

        /// <summary>
        /// Paints the row white, then adds a half-transparent highlight and a border for a selected
        /// row in the list, but not for the edit part. paintbounds is one pixel narrower, and one
        /// pixel shorter for the border only, because DrawRectangle draws its right and bottom
        /// edges at X+Width and Y+Height.
        /// </summary>
        protected override void OnDrawItem( DrawItemEventArgs e ) {
            if( e.Index >= 0 ) {
                Font font;
                if( (font = Items[e.Index] as Font) != null ) {
                    Rectangle paintbounds = e.Bounds;
                    paintbounds.Width -= 1;
                    e.Graphics.FillRectangle( Brushes.White, e.Bounds );
                    if( (e.State & DrawItemState.Selected) != 0 && (e.State & DrawItemState.ComboBoxEdit) == 0 ) {
                        using( SolidBrush brush = new SolidBrush( Color.FromArgb( 128, SystemColors.Highlight ) ) )
                            e.Graphics.FillRectangle( brush, e.Bounds );

                        paintbounds.Height -= 1;
                        e.Graphics.DrawRectangle( SystemPens.Highlight, paintbounds );
                        paintbounds.Height += 1;
                    }
                    e.Graphics.DrawString( font.Name, font, Brushes.Black, paintbounds );
                    return;
                }
            }
            base.OnDrawItem( e );
        }

        private void SelectPreferred() {
            for( int i = 0; i < Items.Count; i++ ) {
                Font font;
                if( (font = Items[i] as Font) != null && font.Name == preferred ) {
                    SelectedIndex = i;
                    return;
                }
            }

            // Without a match, the first item is chosen. With no items, Math.Min gives -1, which
            // clears the selection.
            SelectedIndex = Math.Min( Items.Count - 1, 0 );
        }

        /// <summary>
        /// Starts an asynchronous listing of the
        /// current set of installed fonts on the system
        /// </summary>
        public void ListInstalledFonts() {
            // Returns at once; the listing runs on a thread-pool thread through the delegate's
            // BeginInvoke.
            new VoidDelegate( ListInstalledFontsCore ).BeginInvoke( null, null );
        }

        private void ListInstalledFontsCore() {
            List<Font> fonts = new List<Font>();
            using( InstalledFontCollection fontCollection = new InstalledFontCollection() ) {
                foreach( FontFamily family in fontCollection.Families ) {
                    const FontStyle style = FontStyle.Regular;
                    if( family.IsStyleAvailable( style ) ) {
                        // Each font is created at 11 points, and the combo box takes ownership of
                        // it once it is added as an item.
                        fonts.Add( new Font( family, 11, style ) );
                    }
                }
            }

            // Without a handle, Invoke cannot marshal to the UI thread, so the list is dropped and
            // the fonts it holds are disposed.
            if( IsHandleCreated )
                Invoke( new ListDelegate( HandleList ), fonts );
            else
                foreach( Font font in fonts )
                    font.Dispose();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke; the old fonts are disposed before the new ones are
        /// added.
        /// </summary>
        private void HandleList( List<Font> fonts ) {
            if( IsDisposed )
                return;

            Reset();
            Items.AddRange( fonts.ToArray() );
            SelectPreferred();
        }

        /// <summary>
        /// Clears the items of this control
        /// </summary>
        public void Reset() {
            // Fonts are disposed before clearing, so references taken earlier, such as
            // SelectedFont, must not be used afterwards.
            for( int i = 0; i < Items.Count; i++ ) {
                Font font;
                if( (font = Items[i] as Font) != null )
                    font.Dispose();
            }

            Items.Clear();
        }

        /// <summary>
        /// Always set to <see cref="DrawMode.OwnerDrawVariable"/>
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public new DrawMode DrawMode {
            get {
                return base.DrawMode;
            }
            // Ignores every value; the owner-drawn variable mode set in the constructor is what
            // allows per-font item sizes.
            set {
            }
        }

        /// <summary>
        /// Always set to <see cref="ComboBoxStyle.DropDownList"/>
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public new ComboBoxStyle DropDownStyle {
            get {
                return base.DropDownStyle;
            }
            set {
            }
        }

        /// <summary>
        /// Gets a collection of all installed fonts
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new ComboBox.ObjectCollection Items {
            // Hidden from serialization because the items are Font objects loaded at runtime.
            get {
                return base.Items;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public new string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the name of the preferred font that will
        /// be the default selected item if it is not null
        /// and when <see cref="ListInstalledFonts"/> is called
        /// </summary>
        [DefaultValue("Arial")]
        public string PreferredFontName {
            get {
                return preferred;
            }
            // A new name is applied at once to the items already loaded; a name with no match
            // selects the first item.
            set {
                if( value == preferred )
                    return;

                preferred = value;
                SelectPreferred();
            }
        }

        /// <summary>
        /// Gets the current selected font.
        /// </summary>
        public Font SelectedFont {
            // Null when nothing is selected.
            get { return SelectedItem as Font; }
        }
    }
}
