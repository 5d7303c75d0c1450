/*
 * Combines several selection items into one comma-separated selection string.
 */
namespace SVFCloud.Excel.Models.Selections
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SelectionCollectionItem : SelectionItem
    {
        public IList<ISelectionItem> Items { get; set; }

        public override string ToSelection()
        {
            if (Items == null) return String.Empty;
            // Blank results are dropped before joining. DefaultIfEmpty gives Aggregate one
            // element, so an empty or all-blank list yields String.Empty; items giving "a.b", ""
            // and "c" produce "a.b,c".
            return Items.Select(item => item.ToSelection())
                    .Where(selection => !String.IsNullOrEmpty(selection))
                    .DefaultIfEmpty(String.Empty)
                    .Aggregate((acc, succ) => acc + ',' + succ);
        }
    }
}
