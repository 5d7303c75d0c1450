/*
 * Holds the settings of one barcode item on top of the value and formulas it inherits from
 * TextItemImpl. Each public one-argument setter stores one value unchanged into its field, which
 * makes the setters the attribute binding targets described on ItemImpl. None of them checks
 * ranges or combinations, so linear and QR settings can be set on the same item whatever its
 * symbology.
 */
using landenex.validator.landenex;

namespace landenex.validator.item.impl
{
    /// <summary>
    /// バーコードアイテム。大きさと要素の幅は EMU で持つ。
    /// </summary>
    public class BarcodeItemImpl : TextItemImpl
    {
        /// <summary>
        /// The symbol attribute is matched without regard to case, so "qr_model2" gives QR_MODEL2.
        /// </summary>
        public enum BarcodeSymbology
        {
            /// <summary>
            /// EAN8 is the first member and so has the value 0, which is the symbology an item
            /// keeps until setBarcodeSymbology runs. Because the symbol attribute is matched
            /// without regard to case, member names must also differ by more than case.
            /// </summary>
            EAN8,
            EAN13,
            CODABAR,
            CODE39,
            ITF,
            QR_MODEL2
        }

        /// <summary>
        /// L is the value 0, so an item whose level is never set reports L.
        /// </summary>
        public enum QRErrorCorrectionLevel
        {
            L,
            M,
            Q,
            H
        }

        /// <summary>
        /// EAN/UPC add-on: none, two digits or five digits.
        /// </summary>
        public enum LinearEanUpcAddonType
        {
            /// <summary>
            /// NONE is the value 0 and is therefore the add-on an item starts with.
            /// </summary>
            NONE,
            ADDON2,
            ADDON5
        }

        private BarcodeSymbology barcodeSymbology;
        private bool readablePrimaryPrint;
        private bool linearDesignMode;
        private bool qrDesignMode;
        /// <summary>
        /// The narrow and wide widths are separate longs, and nothing here keeps the wide one
        /// larger than the narrow one.
        /// </summary>
        private long linearNarrowWidth;
        private long linearWideWidth;
        private LinearEanUpcAddonType linearEanUpcAddonType;
        private bool linearAppendCheckDigit;
        private QRErrorCorrectionLevel qrErrorCorrectionLevel;
        private int qrVersion;
        private long qrCellSize;
        private bool barcodeUseFunction;
        private long width;
        private long height;
        /// <summary>
        /// Null until setFillColor runs; the other fields start at 0, false or the first member of
        /// their enum.
        /// </summary>
        private NexColor fillColor;

        public void setBarcodeSymbology(BarcodeSymbology barcodeSymbology)
        {
            this.barcodeSymbology = barcodeSymbology;
        }

        public void setReadablePrimaryPrint(bool readablePrimaryPrint)
        {
            this.readablePrimaryPrint = readablePrimaryPrint;
        }

        public void setLinearDesignMode(bool linearDesignMode)
        {
            this.linearDesignMode = linearDesignMode;
        }

        public void setQRDesignMode(bool qrDesignMode)
        {
            this.qrDesignMode = qrDesignMode;
        }

        public void setLinearNarrowWidth(long linearNarrowWidth)
        {
            this.linearNarrowWidth = linearNarrowWidth;
        }

        public void setLinearWideWidth(long linearWideWidth)
        {
            this.linearWideWidth = linearWideWidth;
        }

        public void setLinearEanUpcAddonType(LinearEanUpcAddonType linearEanUpcAddonType)
        {
            this.linearEanUpcAddonType = linearEanUpcAddonType;
        }

        public void setLinearAppendCheckDigit(bool linearAppendCheckDigit)
        {
            this.linearAppendCheckDigit = linearAppendCheckDigit;
        }

        public void setQRErrorCorrectionLevel(QRErrorCorrectionLevel qrErrorCorrectionLevel)
        {
            this.qrErrorCorrectionLevel = qrErrorCorrectionLevel;
        }

        /// <summary>
        /// The version is stored as given with no check, so an item that is never given a version
        /// keeps 0.
        /// </summary>
        public void setQRVersion(int qrVersion)
        {
            this.qrVersion = qrVersion;
        }

        public void setQRCellSize(long qrCellSize)
        {
            this.qrCellSize = qrCellSize;
        }

        public void setBarcodeUseFunction(bool barcodeUseFunction)
        {
            this.barcodeUseFunction = barcodeUseFunction;
        }

        public void setWidth(long width)
        {
            this.width = width;
        }

        public void setHeight(long height)
        {
            this.height = height;
        }

        public void setFillColor(NexColor fillColor)
        {
            this.fillColor = fillColor;
        }
    }
}
