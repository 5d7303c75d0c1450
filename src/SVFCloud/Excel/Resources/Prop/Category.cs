namespace SVFCloud.Excel.Resources.Prop {
    
    /// <summary>
    ///   The resources named after this class (SVFCloud.Excel.Resources.Prop.Category) hold the
    ///   property category texts of the tag editor, looked up through LocalizedCategoryAttribute.
    /// </summary>
    public class Category {
        
        internal Category() {
        }
    }
}
