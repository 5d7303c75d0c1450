namespace SVFCloud.Excel.TagEditor
{
    /// <summary>
    /// The values a <see cref="StringListConverter{T}"/> offers in its drop-down list.
    /// </summary>
    public interface IStringArray
    {
        string[] Values { get; }
    }
}
