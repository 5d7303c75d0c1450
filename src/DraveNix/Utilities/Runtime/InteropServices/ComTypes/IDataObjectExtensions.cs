using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DraveNix.Utilities.Runtime.InteropServices.ComTypes.OleIdl;
using DraveNix.Utilities.Runtime.InteropServices.Win32.Ole2;

namespace DraveNix.Utilities.Runtime.InteropServices.ComTypes
{
    /// <summary>
    /// IDataObjectの拡張メソッドです。
    /// </summary>
    public static class IDataObjectExtensions
    {
        /// <summary>
        /// Success HRESULT (severity bit clear) returned by EnumFormatEtc to ask the caller to use
        /// the formats registered for the object's class.
        /// </summary>
        private const int OLE_S_USEREG = 0x00040000;

        /// <summary>
        /// FORMATETC構造体に記述されるデータを取得します。
        /// </summary>
        /// <param name="dataObject">このメソッドを呼び出すインスタンス。</param>
        /// <param name="format">目的のデータの記述に使用する FORMATETC 構造体への参照。</param>
        /// <returns>
        /// dataObject の記述に対応するストレージ媒体を含む STGMEDIUM 構造体。
        /// 呼び出し元は、このメモリの適切な解放に責任を持ちます。
        /// </returns>
        /// <exception cref="COMException"><see cref="IDataObject.GetData"/>を参照。</exception>
        /// <remarks>
        /// このメソッドは<see cref="STGMEDIUM"/>を戻り値として返します。
        /// </remarks>
        public static STGMEDIUM GetData(this IDataObject dataObject, [In] ref FORMATETC format)
        {
            // The caller owns the returned medium and must release it, for example with
            // ReleaseStgMedium.
            dataObject.GetData(ref format, out var medium);
            return medium;
        }

        /// <summary>
        /// 指定されたFORMATETC構造体と論理的に同等な標準のFORMATETC構造体を取得します。
        /// </summary>
        /// <param name="dataObject">このメソッドを呼び出すインスタンス。</param>
        /// <param name="formatIn"><see cref="FORMATETC"/>構造体へのポインタ。</param>
        /// <returns>
        /// 標準の<see cref="FORMATETC"/>構造体を返します。
        /// 
        /// [戻り値]
        /// S_OK: 正常終了
        /// OLE_E_NOTRUNNING: OLEライブラリが初期化されていません。
        /// E_INVALIDARG: 不明な引数が存在しています。
        /// DATA_S_SAMEFORMATETC: 返された構造体はformatInと同じです。
        /// </returns>
        /// <exception cref="COMException">
        /// 引数が一つでも正しくないか、OLEライブラリが初期化されていない場合にはスローされます。
        /// 戻り値が DATA_S_SAMEFORMATETC の場合、正常終了として扱います。
        /// </exception>
        public static FORMATETC GetCanonicalFormatEtc(this IDataObject dataObject, [In] ref FORMATETC formatIn)
        {
            // Success codes such as DATA_S_SAMEFORMATETC pass through, so formatOut is returned
            // for them as well as for S_OK.
            var hr = dataObject.GetCanonicalFormatEtc(ref formatIn, out var formatOut);

            // Only failure HRESULTs are converted to exceptions; every success code is treated as
            // normal completion.
            if (HResult.Failed(hr))
                Marshal.ThrowExceptionForHR(hr);

            return formatOut;
        }

        /// <summary>
        /// 使用可能なデータフォーマットを列挙する<see cref="IEnumFORMATETC"/>オブジェクトインターフェイスを作成して返します。
        /// </summary>
        /// <param name="dataObject">このメソッドを呼び出すインスタンス</param>
        /// <param name="direction">DATADIR 列挙体から成る値。 フォーマットリストがサポートする方向 (DATADIR_GET または DATADIR_SET) を指定します。</param>
        /// <param name="useReg">OLE_S_USEREG が返された場合に、レジストリから列挙子を取得するかどうか。</param>
        /// <returns>IEnumFORMATETC インターフェイスへのポインタを返します。
        /// useReg の指定でレジストリを使用するとき、dataObject が IOleObject でない場合は null を返します。
        /// 
        /// [戻り値]
        /// S_OK: サポートしているフォーマットの一覧に対する列挙子を保存しました。
        /// OLE_S_USEREG: レジストリに登録されたフォーマットを使用するよう要求されました。
        /// OLE_E_NOTRUNNING: OLEライブラリが初期化されていません。
        /// E_INVALIDARG: 不明な引数
        /// E_OUTOFMEMORY: メモリの確保に失敗しました。
        /// </returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">
        /// ・OLEライブラリが初期化されていない<br />
        /// ・メモリ不足<br />
        /// ・不明な引数が渡された場合<br />
        /// その他は<see cref="IDataObject.EnumFormatEtc"/>に準拠します。
        /// </exception>
        public static IEnumFORMATETC EnumFormatEtc(this IDataObject dataObject, DATADIR direction, bool useReg)
        {
            try
            {
                return dataObject.EnumFormatEtc(direction);
            }
            catch (COMException e)
            {
                var hr = e.ErrorCode;
                // OLE_S_USEREG is a success code, but the managed EnumFormatEtc raises it as a
                // COMException, so it is caught here; any other code, or useReg false, is rethrown
                // unchanged.
                if (HResult.Succeeded(hr) && useReg && hr == OLE_S_USEREG)
                {
                    // The registry fallback needs the object's user class ID, which only
                    // IOleObject provides; other data objects give null instead of an exception.
                    if (dataObject is IOleObject oleObject)
                    {
                        var clsId = oleObject.GetUserClassID();
                        return Ole32Methods.OleRegEnumFormatEtc(clsId, direction);
                    }
                    else
                        return null;
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// データオブジェクトを監視するアドバイスシンクを確立します。
        /// </summary>
        /// <param name="dataObject">このメソッドを呼び出すインスタンス</param>
        /// <param name="pFormatetc">アドバイスの記述に使用する<see cref="FORMATETC"/>構造体へのポインタ</param>
        /// <param name="advf">アドバイスの通知を制御するフラグの組み合わせ。<see cref="ADVF"/>列挙体の値を論理和したものを指定します</param>
        /// <param name="adviseSink">アドバイス受信側のオブジェクト</param>
        /// <returns>接続を識別する DWORD 値。</returns>
        /// <exception cref="COMException">
        /// ・OLE_E_NOTRUNNING: OLE ライブラリが初期化されていません。<br />
        /// ・OLE_E_ADVISENOTSUPPORTED: 指定された書式、メディア、方向でのアドバイスはサポートされていません。<br />
        /// ・E_NOTIMPL: このオブジェクトはアドバイスをサポートしていません。<br />
        /// ・E_UNEXPECTED: 不明なエラーにより接続を確立できません。<br />
        /// ・E_OUTOFMEMORY: 要求を満たすための十分なメモリがありません。<br />
        /// ・E_INVALIDARG: pFormatetc に渡された構造体が正しくありません。<br />
        /// ・E_FAIL: 不明なエラーにより接続を確立できません。<br />
        /// </exception>
        public static int DAdvise(this IDataObject dataObject, [In] ref FORMATETC pFormatetc, ADVF advf, IAdviseSink adviseSink)
        {
            // The interface returns the HRESULT rather than throwing, so failures are raised here
            // to match the other helpers.
            var hr = dataObject.DAdvise(ref pFormatetc, advf, adviseSink, out var connection);

            if (HResult.Failed(hr))
                Marshal.ThrowExceptionForHR(hr);

            // Connection is the token to pass to DUnadvise later to remove this sink.
            return connection;
        }

        /// <summary>
        /// 現在のアドバイス接続を列挙します。
        /// </summary>
        /// <param name="dataObject">接続を列挙するオブジェクト。</param>
        /// <returns>
        /// 列挙子オブジェクトが存在する場合はそのオブジェクトを、そうでない場合はNULLを返します。
        ///
        /// [戻り値]
        /// S_OK 正常終了
        /// OLE_E_ADVISENOTSUPPORTED 通知をサポートしていません。
        /// </returns>
        /// <exception cref="COMException">
        /// <list type="bullet">
        /// <item><description>OLEライブラリが初期化されていないか、内部エラーに遭遇したためです。<see cref="HResult.OLE_E_NOTRUNNING"/></description></item>
        /// <item><description>そのメソッドが通知をサポートしていません。<see cref="HResult.OLE_E_ADVISENOTSUPPORTED"/></description></item>
        /// <item><description>トランスファー・データ・オブジェクトは接続を現在サポートしていません。<see cref="HResult.E_NOTIMPL"/></description></item>
        /// </list>
        /// </exception>
        public static IEnumSTATDATA EnumDAdvise(this IDataObject dataObject)
        {
            // A success code with a null enumerator is returned as null rather than raising an
            // error.
            var hr = dataObject.EnumDAdvise(out var enumerator);

            if (HResult.Failed(hr))
                Marshal.ThrowExceptionForHR(hr);

            return enumerator;
        }
    }
}
