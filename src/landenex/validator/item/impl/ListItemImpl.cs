namespace landenex.validator.item.impl
{
    /// <summary>
    /// リストアイテム。名前だけを持つ。
    /// </summary>
    public class ListItemImpl : ItemImpl
    {
    }
}
