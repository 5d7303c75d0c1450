namespace landenex.validator.item.impl
{
    /// <summary>
    /// レコードアイテム。名前だけを持つ。
    /// </summary>
    public class RecordItemImpl : ItemImpl
    {
    }
}
