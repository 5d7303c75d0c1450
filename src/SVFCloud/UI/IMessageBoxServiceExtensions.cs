/*
 * Shorthands over IMessageBoxService.Show: Alert shows an OK box and Confirm a Yes/No box, each
 * with an optional title and an Information icon by default. Each returns true only when Show
 * reports OK or Yes respectively; any other result, such as No, gives false.
 */
namespace SVFCloud.UI
{
    public static class IMessageBoxServiceExtensions
    {
        public static bool Alert(this IMessageBoxService messageBox,
                                 object owner, string message,
                                 string title = null,
                                 MessageBoxIconType icon = MessageBoxIconType.Information)
        {
            return messageBox.Show(owner, message, title,
                       MessageBoxButtonsType.OK, icon) ==
                   MessageBoxButtonType.OK;
        }

        public static bool Confirm(this IMessageBoxService messageBox,
                                   object owner, string message,
                                   string title = null,
                                   MessageBoxIconType icon = MessageBoxIconType.Information)
        {
            return messageBox.Show(owner, message, title,
                       MessageBoxButtonsType.YesNo, icon) ==
                   MessageBoxButtonType.Yes;
        }

    }
}
