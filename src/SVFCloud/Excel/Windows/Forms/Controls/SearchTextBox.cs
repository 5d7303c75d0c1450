/*
 * Text box with an icon that follows its text: a search icon while the text is empty and a clear
 * icon once it holds text, and clicking the icon clears the text. InitializeComponent creates the
 * image list and hooks TextChanged and IconClick. Each text change runs UpdateIcon, which picks a
 * key and hands it to SetIconKey to look up the image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Excel.Windows.Forms.Controls
{
    public partial class SearchTextBox : IconTextBox
    {
        #region Constants

        /// <summary>
        /// Keys of the images in iconList; SetIconKey looks images up by these, so they must match
        /// the keys used in the constructor's Add calls.
        /// </summary>
        private const string IconKeyDefault = "Default";
        private const string IconKeyClear = "Clear";

        #endregion

        #region Fields

        /// <summary>
        /// Null until the first SetIconKey call, so that first call always sets Icon.
        /// </summary>
        private string iconKey;
        private bool ignoreFormAccept;

        #endregion

        #region Properties

        #region Public Properties

        /// <summary>
        /// The icon comes from the text, so the base icon settings are hidden from the designer and
        /// the property grid.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Image Icon
        {
            get { return base.Icon; }
            set { base.Icon = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(ContentAlignment.MiddleRight)]
        public new ContentAlignment IconAlign
        {
            get { return base.IconAlign; }
            set { base.IconAlign = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new BorderStyle IconBorderStyle
        {
            get { return base.IconBorderStyle; }
            set { base.IconBorderStyle = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new PictureBoxSizeMode IconSizeMode
        {
            get { return base.IconSizeMode; }
            set { base.IconSizeMode = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Padding IconMargin
        {
            get { return base.IconMargin; }
            set { base.IconMargin = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Image InitialIcon
        {
            get { return base.InitialIcon; }
            set { base.InitialIcon = value; }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Image ErrorIcon
        {
            get { return base.ErrorIcon; }
            set { base.ErrorIcon = value; }
        }

        [Category("Behavior")]
        [DefaultValue(true)]
        public bool IgnoreFormAccept
        {
            get { return ignoreFormAccept; }
            set
            {
                // The extension runs only when the value changes. The field starts false, so the
                // constructor's true is the first value applied.
                if (ignoreFormAccept != value)
                {
                    ControlExtensions.IgnoreFormAccept(this, value);
                    ignoreFormAccept = value;
                }
            }
        }

        #endregion

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public SearchTextBox()
        {
            // Runs first, because it creates iconList, which the Add calls below fill.
            InitializeComponent();

            IgnoreFormAccept = true;

            // The images must be in the list before UpdateIcon, or the key lookup finds no image.
            iconList.Images.Add(IconKeyDefault, Properties.Resources.ICON_ITEM_SEARCH_20);
            iconList.Images.Add(IconKeyClear, Properties.Resources.ICON_MAINMENU_DELETE_20G);

            // Sets the starting icon from the text, which at this point gives the search icon.
            UpdateIcon();
        }

        #endregion

        #region Methods

        #region Protected Methods

        protected void SetIconKey(string key)
        {
            // Skips reassigning Icon when the key is unchanged, e.g. on each keystroke after the
            // first character.
            if (key == iconKey)
                return;

            iconKey = key;
            Icon = iconList.Images[key];
        }

        protected void UpdateIcon()
        {
            // Example: "" or null gives "Default"; "abc" gives "Clear".
            SetIconKey(string.IsNullOrEmpty(Text) ? IconKeyDefault : IconKeyClear);
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// The icon is rebuilt from the text each time, so the designer does not write it out.
        /// </summary>
        protected override bool ShouldSerializeIcon()
        {
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // components holds iconList, so disposing it releases the images.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region Event Handlers

        private void this_TextChanged(object sender, EventArgs e)
        {
            UpdateIcon();
        }

        private void this_IconClick(object sender, EventArgs e)
        {
            // With the text emptied, UpdateIcon selects the search icon again.
            Clear();
        }

        #endregion
    }
}
