/*
 * Joins the selection strings of its items with commas and skips null or empty ones; a null or
 * empty Items list gives an empty string.
 */
using System.Collections.Generic;
using System.Linq;

namespace SVFCloud.Word.Models.Selections
{
    public class SelectionCollectionItem : SelectionItem
    {
        public IList<ISelectionItem> Items { get; set; }

        public override string ToSelection()
        {
            if (Items == null)
            {
                return string.Empty;
            }
            return Items
                .Select(item => item.ToSelection())
                .Where(selection => !string.IsNullOrEmpty(selection))
                .DefaultIfEmpty(string.Empty)
                .Aggregate((acc, succ) => acc + "," + succ);
        }
    }
}
