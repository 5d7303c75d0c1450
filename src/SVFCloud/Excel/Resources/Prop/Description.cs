namespace SVFCloud.Excel.Resources.Prop {
    
    /// <summary>
    ///   The resources named after this class (SVFCloud.Excel.Resources.Prop.Description) hold the
    ///   property description texts of the tag editor, looked up through LocalizedDescriptionAttribute.
    /// </summary>
    public class Description {
        
        internal Description() {
        }
    }
}
