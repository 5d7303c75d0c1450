using Microsoft.Office.Tools.Ribbon;

namespace SVFCloud.Word
{
    partial class MainRibbon
    {
        internal RibbonButton loginButton;
        internal RibbonButton logoutButton;
        internal RibbonButton selectObjectButton;
        internal RibbonButton selectFieldButton;
        internal RibbonButton addListButton;
        internal RibbonButton addTextButton;
        internal RibbonButton addNumberButton;
        internal RibbonButton addDateButton;
        internal RibbonButton addBooleanButton;
        internal RibbonButton addImageButton;
        internal RibbonMenu addBarcodeMenu;
        internal RibbonButton addBarcodeEan8Button;
        internal RibbonButton addBarcodeEan13Button;
        internal RibbonButton addBarcodeCodabarButton;
        internal RibbonButton addBarcodeCode39Button;
        internal RibbonButton addBarcodeItfButton;
        internal RibbonButton addBarcodQrButton;
        internal RibbonButton editItemButton;
        internal RibbonButton errorCheckButton;
        internal RibbonButton optionsButton;
        internal RibbonButton helpButton;
        internal RibbonButton versionButton;
    }
}
