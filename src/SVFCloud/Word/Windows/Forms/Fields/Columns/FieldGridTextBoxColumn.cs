/*
 * Text box column for the field grids that is resizable by default and takes its string form from
 * DataGridViewExtensions.ToString.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    [DataGridViewColumnDesignTimeVisible(false)]
    public class FieldGridTextBoxColumn : DataGridViewTextBoxColumn
    {
        #region Properties

        #region Public Properties

        [DefaultValue(DataGridViewTriState.True)]
        public new DataGridViewTriState Resizable
        {
            get { return base.Resizable; }
            set { base.Resizable = value; }
        }

        #endregion

        #endregion

        #region Constructors

        public FieldGridTextBoxColumn()
        {
            Initialize();
        }

        public FieldGridTextBoxColumn(IContainer container)
        {
            container.Add(this);
            Initialize();
        }

        private void Initialize()
        {
            // Setting True matches the DefaultValue attribute, so the designer sees it as
            // unchanged and does not serialize it.
            Resizable = DataGridViewTriState.True;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            return DataGridViewExtensions.ToString(this);
        }

        #endregion
    }
}
