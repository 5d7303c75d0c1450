/*
 * Base type for objects that render themselves as selection text.
 */
namespace SVFCloud.Excel.Models.Selections
{
    using System;

    public abstract class SelectionItem : ISelectionItem
    {
        public abstract String ToSelection();
    }
}
