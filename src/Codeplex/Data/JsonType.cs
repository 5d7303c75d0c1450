namespace Codeplex.Data
{
    /// <summary>
    /// ToValue and ParseValue rely on these member names; renaming one changes the type attribute
    /// text.
    /// </summary>
    internal enum JsonType
    {
        String, // 「"」で始まり「"」で終わるシーケンス
        Number, // 「-」「+」「.」数字「e」のいずれかで始まり、それらのいずれかで終わるシーケンス
        Boolean,// 「true」もしくは「false」で表される値
        Object, // 「{」で始まり「}」で終わるシーケンス
        Array,  // 「[」で始まり「]」で終わるシーケンス
        Null,   // 「null」のみのシーケンス
    }
}
