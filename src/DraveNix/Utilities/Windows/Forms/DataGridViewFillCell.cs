/*
 * Plain text box cell whose ToString reports its type name with column and row indexes.
 */
using System.Windows.Forms;

namespace DraveNix.Utilities.Windows.Forms
{
	public class DataGridViewFillCell : DataGridViewTextBoxCell
	{
		public override string ToString()
		{
			return DataGridViewExtensions.ToString(this);
		}
	}
}
