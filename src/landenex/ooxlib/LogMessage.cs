using System;
using System.Linq;

namespace landenex.ooxlib
{

    /**
     * ログID一覧です。
     *
     */
    public enum LogMessage
    {
        /**
         * 例外発生
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10000")]
        [LogMessages.Message("Exception occured.{}")]
        LOG10000,
        /**
         * Partとリレーションシップを関連付けた
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10010")]
        [LogMessages.Message("{} corresponds to {}.")]
        LOG10010,
        /**
         * 例外発生
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10020")]
        [LogMessages.Message("Exception occured. PartName is '{}'.")]
        LOG10020,
        /**
         * Integer.parseInt()で例外発生
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10030")]
        [LogMessages.Message("NumberFormatException  occured. Id is '{}'.")]
        LOG10030,
        /**
         * Part({})のインスタンス化に成功した。
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10050")]
        [LogMessages.Message("Part is added as '{}'.")]
        LOG10050,
        /**
         * Partの変更通知
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10060")]
        [LogMessages.Message("Name of {} is changed.")]
        LOG10060,
        /**
         * パッケージのロード完了
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10070")]
        [LogMessages.Message("Package is created as '{}'.")]
        LOG10070,
        /**
         * パッケージのロード時間
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10080")]
        [LogMessages.Message("Package loading time is {} ms.")]
        LOG10080,
        /**
         * パートの関連付けが検出された
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10090")]
        [LogMessages.Message("Related information：Id='{}', Source='{}', Target='{}', Type='{}'")]
        LOG10090,
        /**
         * ハイパーリンクが検出された
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10100")]
        [LogMessages.Message("'Hyperlink' is found.")]
        LOG10100,
        /**
         * 外部リソース
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10110")]
        [LogMessages.Message("'External' is found. Type is '{}'.")]
        LOG10110,
        /**
         * 例外発生
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10120")]
        [LogMessages.Message("Exception occured at loading part. Process the part as binary part.")]
        LOG10120,
        /**
         * パートの関連付けが検出された
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10130")]
        [LogMessages.Message("Related information：Id='{}', Source='{}', Target='{}'")]
        LOG10130,
        /**
         * パートの関連付けが検出された
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10140")]
        [LogMessages.Message("'External' is found.: Target='{}', Type='{}'")]
        LOG10140,
        /**
         * パートが検出された
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10150")]
        [LogMessages.Message("Part is detected: /{}")]
        LOG10150,
        /**
         * 重複するパートを検出したため、処理をキャンセルした
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10160")]
        [LogMessages.Message("Saving is cancelled because of duplicated part: '{}'")]
        LOG10160,
        /**
         * ファイルパス
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10170")]
        [LogMessages.Message("File path : '{}'")]
        LOG10170,
        /**
         * findType()失敗
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10180")]
        [LogMessages.Message("'{}' is not found.")]
        LOG10180,
        /**
         * findType()成功
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10190")]
        [LogMessages.Message("'{}' is used.")]
        LOG10190,
        /**
         * MceXmlFilter開始
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10200")]
        [LogMessages.Message("MceXmlFilter startDocument()")]
        LOG10200,
        /**
         * uri, localName
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10210")]
        [LogMessages.Message("uri='{}', localName='{}',qName='{}' are passed.")]
        LOG10210,
        /**
         * スプレッドシートパッケージであることを検出した
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10220")]
        [LogMessages.Message("Spreadhseet package is detected.")]
        LOG10220,
        /**
         * 拡張子を探索中
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10240")]
        [LogMessages.Message("Searching extension '{}'.")]
        LOG10240,
        /**
         * find(String)失敗した。
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10260")]
        [LogMessages.Message("Content type '{}' is not found.")]
        LOG10260,
        /**
         * Part#marshal()を開始する
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10270")]
        [LogMessages.Message("Marshalling '{}'.")]
        LOG10270,
        /**
         * OLE複合ドキュメントであることを検出した。
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10290")]
        [LogMessages.Message("This is OLE composite type document.")]
        LOG10290,
        /**
         * ラッパーパートへのショートカットパスを取得。
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10300")]
        [LogMessages.Message("Setting short cut pass for WorkbookPart.")]
        LOG10300,
        /**
         * ソースパートが存在しない
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10310")]
        [LogMessages.Message("'{}' has no source relations.")]
        LOG10310,
        /**
         * 適当なクラスが見つからない。
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10320")]
        [LogMessages.Message("Class '{}' is not found. Content type is '{}'.")]
        LOG10320,
        /**
         * 適当なクラスが見つからない。
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10325")]
        [LogMessages.Message("Class '{}' is not found.")]
        LOG10325,
        /**
         * findClass(String id)失敗
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10330")]
        [LogMessages.Message("'{}' is passed.")]
        LOG10330,
        /**
         * findClass(String id)失敗
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10340")]
        [LogMessages.Message("'{}' is passed. Content type is '{}'.")]
        LOG10340,
        /**
         * InputStreamの読み込みを開始する。
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10350")]
        [LogMessages.Message("Start reading from inputstream.")]
        LOG10350,
        /**
         * OLE処理を終了する
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10360")]
        [LogMessages.Message("Finished.")]
        LOG10360,
        /**
         * パートストレージがnullである
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10370")]
        [LogMessages.Message("Part storage is not found.")]
        LOG10370,
        /**
         * パートストレージに該当するパートがない
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10380")]
        [LogMessages.Message("'{}' is not found in part storage.")]
        LOG10380,
        /**
         * パートを保存する
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10390")]
        [LogMessages.Message("Saving to '{}'.")]
        LOG10390,
        /**
         * パートを保存することに成功した
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10400")]
        [LogMessages.Message("Succeed to save '{}'.")]
        LOG10400,
        /**
         * コンテントタイプが見つからない
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10410")]
        [LogMessages.Message("MIME type or extension not found.")]
        LOG10410,
        /**
         * パートストレージなし
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10430")]
        [LogMessages.Message("Package has no part storage. ()")]
        LOG10430,
        /**
         * パートストレージになし
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10450")]
        [LogMessages.Message("'{}' is missing from part storage.")]
        LOG10450,
        /**
         * Part#unmarshal()を開始する
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10460")]
        [LogMessages.Message("Unmarshalling '{}'")]
        LOG10460,
        /**
         * Part#marshal()を開始する
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10470")]
        [LogMessages.Message("Marshalling '{}'")]
        LOG10470,
        /**
         * パートを保存する
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10480")]
        [LogMessages.Message("'{}' is saved.")]
        LOG10480,
        /**
         * ソースパートに対して関連付けを行う
         */
        [LogMessages.Level(LogLevel.TRACE)]
        [LogMessages.Id("10500")]
        [LogMessages.Message("Relate '{}' with the source.")]
        LOG10500,
        /**
         * css/tableID/maxTableIDを検出
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10510")]
        [LogMessages.Message("Table '{}' is found. The maxTableID is '{}'.")]
        LOG10510,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10520")]
        [LogMessages.Message("{}Part[2] {} [{}] ")]
        LOG10520,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10530")]
        [LogMessages.Message("'{}' is null.")]
        LOG10530,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10540")]
        [LogMessages.Message("{}JaxbElement[2]: {} is included.")]
        LOG10540,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10550")]
        [LogMessages.Message("{}{} constructor returned null.")]
        LOG10550,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10560")]
        [LogMessages.Message("{}parentPart2 == null")]
        LOG10560,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10570")]
        [LogMessages.Message("\n=========\n{}For Relationship Id={} Source is {}, Target is {}, Type is ")]
        LOG10570,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10590")]
        [LogMessages.Message("{}Part[1] {} [{}] ")]
        LOG10590,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10600")]
        [LogMessages.Message(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>")]
        LOG10600,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10610")]
        [LogMessages.Message("Part is an instance of PrinterSettingsPart.")]
        LOG10610,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10620")]
        [LogMessages.Message("devMode = {}")]
        LOG10620,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10630")]
        [LogMessages.Message("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<")]
        LOG10630,
        /**
         * 関連付け情報なし
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10650")]
        [LogMessages.Message("{} has not related information.")]
        LOG10650,
        /**
         * ContentType ないねん
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("10660")]
        [LogMessages.Message("Content type is null. The type must be set before used.")]
        LOG10660,
        /**
         * Target URIはnull
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10670")]
        [LogMessages.Message("Target URI is null.")]
        LOG10670,
        /**
         * Target URIが絶対URI
         */
        [LogMessages.Level(LogLevel.ERROR)]
        [LogMessages.Id("10680")]
        [LogMessages.Message("Target URI '{}' is absolute path.")]
        LOG10680,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("10690")]
        [LogMessages.Message("{}HYPERLINK resource {} of type {}")]
        LOG10690,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("11000")]
        [LogMessages.Message("Cryptography restrictions removal not needed.")]
        LOG11000,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("11010")]
        [LogMessages.Message("Successfully removed cryptography restrictions.")]
        LOG11010,
        /**
         * デバッグ用
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("11020")]
        [LogMessages.Message("Failed to remove cryptography restrictions.")]
        LOG11020,
        /**
         * パートに対する関連付けの情報が見つかった
         */
        [LogMessages.Level(LogLevel.DEBUG)]
        [LogMessages.Id("20040")]
        [LogMessages.Message("{} [target={}] is External.")]
        LOG20040,
        /**
         * リビジョントラッキングされた文書
         */
        [LogMessages.Level(LogLevel.WARN)]
        [LogMessages.Id("20050")]
        [LogMessages.Message("Docx files in 97-2003 compatibility mode are not supported.")]
        LOG20050,

        /**
         * 未知のID
         */
        [LogMessages.Level(LogLevel.NONE)]
        [LogMessages.Id("")]
        [LogMessages.Message("")]
        UNKNOWN
    }
}
