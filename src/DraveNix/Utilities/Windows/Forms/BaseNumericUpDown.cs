/*
 * Extends NumericUpDown so that typed text is parsed, clamped to Minimum and Maximum, and rounded
 * to the displayed precision before it becomes Value. Values set during designer initialization
 * are corrected once EndInit runs. UpdateEditText parses pending user input first, then rewrites
 * the text when the value changed or the text is neither empty nor a lone minus sign.
 * ParseEditText, TryParseText, TryConstrain and GetNumberText form an overridable parse, constrain
 * and format path.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;



namespace DraveNix.Utilities.Windows.Forms
{
    [DesignerCategory("Code")]
    public class BaseNumericUpDown :
        NumericUpDown, ISupportInitialize
    {
        /// <summary>
        /// True between BeginInit and EndInit; UpdateEditText skips all work meanwhile.
        /// </summary>
        protected bool Initializing { get; private set; }

        /// <summary>
        /// Set by OnValueChanged and cleared by UpdateEditText, so the text is rewritten after a
        /// value change even when the box is empty or shows only a minus sign.
        /// </summary>
        protected bool CurrentValueChanged { get; set; }


        #region NumericUpDown

        /// <summary>
        /// Passes through to the base property; redeclared to give the designer a default of 0.
        /// </summary>
        [DefaultValue(typeof(decimal), "0")]
        public new decimal Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }


        public virtual void BeginInit()
        {
            Initializing = true;
            base.BeginInit();
        }

        public virtual void EndInit()
        {
            // The flag is cleared before Value is corrected so that the resulting text update is
            // not skipped.
            Initializing = false;

            // フォーム等からの値の初期化では値のチェックをしない。
            // そのため、Value プロパティが参照された際にチェックをし、補正を行う。
            decimal value;
            if (!TryConstrain(Value, out value))
                Value = value;

            base.EndInit();
        }


        public override void UpButton()
        {
            // Pending typed text is parsed first, so the step starts from what the user typed
            // rather than the last committed value.
            if (UserEdit) ParseEditText();

            base.UpButton();
        }

        public override void DownButton()
        {
            if (UserEdit) ParseEditText();

            base.DownButton();
        }


        protected override void UpdateEditText()
        {
            if (Initializing) return;

            if (UserEdit) ParseEditText();

            if (CurrentValueChanged ||
                (!string.IsNullOrEmpty(Text) && Text != "-"))
            {
                CurrentValueChanged = false;
                UpdateNumberText();
            }
        }

        protected override void ValidateEditText()
        {
            ParseEditText();

            UpdateEditText();
        }


        protected virtual void UpdateNumberText()
        {
            // ChangingText marks this text change as internal, so it is not taken as a user edit.
            ChangingText = true;
            Text = GetNumberText(Value);
        }

        /// <summary>
        /// Unparsable text leaves Value unchanged, exceptions from the Value setter are swallowed,
        /// and UserEdit is cleared in every case.
        /// </summary>
        protected virtual void ParseEditText()
        {
            try
            {
                decimal value;
                if (TryParseEditText(Text, out value))
                    Value = value;
            }
            catch
            {
                // NOP
            }
            finally
            {
                UserEdit = false;
            }
        }


        /// <summary>
        /// Returns true for any parsable text, even when the value had to be clamped or rounded;
        /// the corrected value is returned either way.
        /// </summary>
        protected bool TryParseEditText(string text, out decimal value)
        {
            if (TryParseText(text, out value))
            {
                TryConstrain(value, out value);
                return true;
            }

            return false;
        }


        /// <summary>
        /// In hexadecimal mode text such as FF becomes 255; otherwise the current culture is used.
        /// Any parse exception yields false with value 0.
        /// </summary>
        protected virtual bool TryParseText(string text, out decimal value)
        {
            value = 0.0M;

            try
            {
                if (string.IsNullOrEmpty(text) || text == "-")
                    return false;

                if (Hexadecimal)
                {
                    value = Convert.ToDecimal(Convert.ToInt32(text, 16));
                }
                else
                {
                    value = decimal.Parse(text, CultureInfo.CurrentCulture);
                }

                return true;
            }
            catch
            {
                // NOP
            }

            return false;
        }


        /// <summary>
        /// 引数の値を最大値、最小値及び正しい小数点以下桁数の値の範囲に丸める。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="resultValue">丸めた結果</param>
        /// <returns>入力値がいずれかの値に丸められた場合は false</returns>
        protected virtual bool TryConstrain(decimal value, out decimal resultValue)
        {
            bool result = true;

            resultValue = value;

            if (resultValue < Minimum)
            {
                result = false;
                resultValue = Minimum;
            }

            if (resultValue > Maximum)
            {
                result = false;
                resultValue = Maximum;
            }

            decimal roundValue;
            // The clamped value is formatted as it would be displayed and then parsed back. With
            // DecimalPlaces 2, 1.234 becomes 1.23; in hexadecimal mode, 2.7 is truncated to 2 by
            // the long cast. If the text cannot be parsed back, the clamped value stands.
            if (TryParseText(GetNumberText(resultValue), out roundValue))
            {
                // 表示値に丸めたもので数値チェックした結果、小数点以下の桁数が異なる場合は丸める。
                if (roundValue != resultValue ||
                    roundValue.GetDecimalPlaces() != resultValue.GetDecimalPlaces())
                {
                    result = false;
                    resultValue = roundValue;
                }
            }

            return result;
        }


        protected virtual string GetNumberText(decimal value)
        {
            if (Hexadecimal)
            {
                return ((long)value).ToString("X", CultureInfo.InvariantCulture);
            }
            else
            {
                // With ThousandsSeparator on and DecimalPlaces 2, the format is N2 and 1234.5
                // becomes 1,234.50 under an English culture; without it, F2 gives 1234.50.
                return value.ToString(
                    (ThousandsSeparator ? "N" : "F") + DecimalPlaces.ToString(CultureInfo.CurrentCulture),
                    CultureInfo.CurrentCulture);
            }
        }


        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);

            CurrentValueChanged = true;
        }

        #endregion NumericUpDown
    }
}
