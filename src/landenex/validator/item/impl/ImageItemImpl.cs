/*
 * Holds an image item's fit and size, alongside the value and formulas it inherits from
 * TextItemImpl.
 */
namespace landenex.validator.item.impl
{
    /// <summary>
    /// 画像アイテム。大きさは EMU で持つ。
    /// </summary>
    public class ImageItemImpl : TextItemImpl
    {
        /// <summary>
        /// Starts as the zero value of Def.ImageFit until setImageFit stores one.
        /// </summary>
        private Def.ImageFit imageFit;
        private long width;
        private long height;

        public void setImageFit(Def.ImageFit imageFit)
        {
            this.imageFit = imageFit;
        }

        public void setWidth(long width)
        {
            this.width = width;
        }

        public void setHeight(long height)
        {
            this.height = height;
        }
    }
}
