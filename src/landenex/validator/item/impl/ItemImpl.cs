namespace landenex.validator.item.impl
{
    /// <summary>
    /// 帳票アイテムの基底クラス。
    /// The public one-argument "set…" methods of the subclasses are the targets that
    /// ItemMethodShortcutTable binds attributes to; each name may stand only once per class.
    /// </summary>
    public abstract class ItemImpl
    {
        private string name;

        public string getName()
        {
            return name;
        }

        public void setName(string name)
        {
            this.name = name;
        }
    }
}
