/*
 * Base check box column for the field grids that can register itself with a designer container.
 * The protected constructor also takes a cell template and accepts a null container, while the
 * public container constructor adds to it unconditionally.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using DraveNix.Utilities.Linq;
using DraveNix.Utilities.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms.Fields.Columns
{
    [DataGridViewColumnDesignTimeVisible(false)]
    public class FieldGridCheckBoxColumn : DataGridViewReadOnlyCheckBoxColumn
    {
        #region Constructors

        public FieldGridCheckBoxColumn()
        {
        }

        public FieldGridCheckBoxColumn(IContainer container)
        {
            container.Add(this);
        }

        protected FieldGridCheckBoxColumn(IContainer container, DataGridViewReadOnlyCheckBoxCell cellTemplate)
            : base(cellTemplate)
        {
            if (container != null)
                container.Add(this);
        }

        #endregion
    }
}
