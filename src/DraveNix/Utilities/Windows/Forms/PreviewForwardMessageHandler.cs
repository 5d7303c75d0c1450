namespace DraveNix.Utilities.Windows.Forms
{
    /// <summary>
    /// <see cref="MessageForwarder.PreviewForwardMessage"/> イベントを処理するメソッドです。
    /// </summary>
    public delegate void PreviewForwardMessageHandler(object sender, PreviewForwardMessageEventArgs e);
}
