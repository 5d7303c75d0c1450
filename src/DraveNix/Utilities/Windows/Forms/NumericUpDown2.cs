/*
 * Numeric up-down that can push typed text into Value as the user types, and can show more
 * decimals than DecimalPlaces when the value has them. With RealTime on, each text change is
 * parsed while IgnoreUpdateNumberText holds back text rewrites. RestoreNumberText brings the text
 * back in line after the spin buttons are used and when focus is lost. GetNumberText formats with
 * MaxDecimalPlaces and then trims trailing zeros back toward the DecimalPlaces width.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace DraveNix.Utilities.Windows.Forms
{
    public class NumericUpDown2 : AutoScaleNumericUpDown
    {
        #region プロパティ

        /// <summary>
        /// 入力したテキストを即時に Value に反映させるかどうか？
        /// </summary>
        [DataWinFormsCategory]
        [Description("入力したテキストを即時に Value に反映させるかどうか？")]
        [DefaultValue(false)]
        public bool RealTime { get; set; }

        /// <summary>
        /// Value が変化しても Text を更新しない。
        /// </summary>
        protected bool IgnoreUpdateNumberText { get; set; }

        /// <summary>
        /// 少数部の最大桁数
        /// DecimalPlaces 以下の値を指定した場合、DecimalPlaces と同じ値になる。
        /// </summary>
        [DataWinFormsCategory]
        [Description("少数部の最大桁数\r\nDecimalPlaces 以下の値を指定した場合、DecimalPlaces と同じ値になる。")]
        [DefaultValue(-1)]
        public int MaxDecimalPlaces { get; set; } = -1;

        #endregion

        #region オーバーライド

        public override void UpButton()
        {
            base.UpButton();
            if(RealTime)
            {
                // 即時反映が有効な場合、Text を Value に合わせる
                // 小数点以下に入力中の場合や TextAlign.Left の場合に必要
                RestoreNumberText();
            }
        }

        public override void DownButton()
        {
            base.DownButton();
            if(RealTime)
            {
                // 即時反映が有効な場合、Text を Value に合わせる
                // 小数点以下に入力中の場合や TextAlign.Left の場合に必要
                RestoreNumberText();
            }
        }

        protected override void UpdateNumberText()
        {
            // While ParseEditTextOnly is parsing, the text the user is typing is not rewritten
            // from Value.
            if(IgnoreUpdateNumberText == false)
            {
                base.UpdateNumberText();
            }
        }
        
        protected override string GetNumberText(decimal value)
        {
            // Hexadecimal display ignores both decimal settings.
            if(Hexadecimal)
            {
                return base.GetNumberText(value);
            }

            // The default -1, or any value not above DecimalPlaces, simply formats with
            // DecimalPlaces.
            if(MaxDecimalPlaces <= DecimalPlaces)
            {
                return GetNumberText(value, DecimalPlaces);
            }

            // 桁下げしたものを作る
            var narrowed = GetNumberText(value, DecimalPlaces);

            // 値を大きくした場合に有効な桁をすべて表示する。

            // 有効な桁をすべて表示した値を作る
            var wide = GetNumberText(value, MaxDecimalPlaces);

            // Trailing zeros are trimmed only down to the width of the DecimalPlaces form. In
            // en-US with DecimalPlaces 2 and MaxDecimalPlaces 4, 1.5 gives 1.5000 trimmed to 1.50,
            // 1.234 gives 1.2340 trimmed to 1.234, and 1.2345 stays as it is. With DecimalPlaces 0
            // and MaxDecimalPlaces 2, the value 3 goes 3.00, 3.0, 3., and the separator is then
            // dropped to give 3.
            var cultureInfo = CultureInfo.CurrentCulture;
            // 数字やカンマに変換される文字
            var zero = cultureInfo.NumberFormat.NativeDigits[0];

            // 桁下げした場合と、大きくした場合の文字数の差の分だけ
            // 上限桁数から省略する
            while(wide.Length > narrowed.Length)
            {
                if(wide.EndsWith(zero))
                {
                    // 数字の場合
                    wide = wide.Substring(0, wide.Length - zero.Length);
                }
                else
                {
                    // 数字ではない。

                    // 小数点文字
                    var sep = cultureInfo.NumberFormat.NumberDecimalSeparator;
                    if(wide.EndsWith(sep))
                    {
                        // 小数点文字なら削る。
                        // これ以上はないので終了する。
                        wide = wide.Substring(0, wide.Length - sep.Length);
                    }
                    // 小数点文字でもない場合は、何か知らんものが混ざっている
                    // ので削減せずに終了する。
                    break;
                }
            }

            return wide;
        }

        /// <summary>
        /// テキストを Value と整合性のあるものにする。
        /// </summary>
        protected void RestoreNumberText()
        {
            decimal value;
            decimal constrained;
            // The text is rewritten when it fails to parse, when the parsed number fails
            // TryConstrain, or when it differs from the formatted Value, e.g. a trailing separator
            // left over from typing.
            if(TryParseText(Text, out value) == false ||
                TryConstrain(value, out constrained) == false ||
                Text != GetNumberText(Value))
            {
                UpdateNumberText();
            }
        }
        #endregion

        #region 非公開メソッド

        /// <summary>
        /// 指定された小数点以下の桁数が表示されるの文字列を取得する。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimalPlaces"></param>
        /// <returns></returns>
        private string GetNumberText(decimal value, int decimalPlaces)
        {
            // N adds group separators and F does not; a negative count leaves the format without a
            // precision, so the culture's default number of decimal digits applies.
            var format = ThousandsSeparator ? "N" : "F";

            var cultureInfo = CultureInfo.CurrentCulture;

            if(decimalPlaces >= 0)
            {
                format += decimalPlaces.ToString(cultureInfo);
            }

            return value.ToString(format, cultureInfo);
        }

        #endregion

        #region イベントメソッド

        /// <summary>
        /// 実行中のユーザーによる操作があったとき、テキストの値を解析するが、Value プロパティは更新しない。
        /// </summary>
        protected void ParseEditTextOnly()
        {
            // This runs only while RealTime is on and the user has edited. ParseEditText updates
            // Value from the text, the flag stops any text refresh during that call, and finally
            // clears the flag even if parsing throws.
            if(RealTime && UserEdit)
            {
                IgnoreUpdateNumberText = true;
                try
                {
                    ParseEditText();
                }
                finally
                {
                    IgnoreUpdateNumberText = false;
                }
            }
        }

        protected override void OnTextBoxTextChanged(object source, EventArgs e)
        {
            base.OnTextBoxTextChanged(source, e);

            // Running after the base handler means every keystroke is parsed into Value when
            // RealTime is on.
            ParseEditTextOnly();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            // This brings the text back in line with Value, e.g. after real-time editing left it
            // in a partial form.
            base.OnLostFocus(e);

            // 値を更新する。
            RestoreNumberText();
        }

        #endregion
    }
}
