/*
 * Shows a symbol's physical or raw value as a decimal number, either with a fixed count of decimal
 * places or in scientific notation, and parses edited text back into the control's value.
 * Initialize stores the notation and the number of decimal places. CheckTypeAndInit then picks the
 * receive and update handlers for the shown side and builds the number format from the current
 * culture's decimal separator. SetRxValue handlers redraw received symbols, while UpdateValue
 * handlers redraw the value held by the text box control. ParseNumValue stores edited text in the
 * control and reports the change, or redraws the last received symbol when parsing fails.
 */
using System;

using System.Windows.Forms;
using System.Globalization;

using Vector.CANalyzer.Panels.Common;



namespace Vector.CANoe.SymbolMonitor
{
    /// <summary>
    /// DoubleDisplay
    /// </summary>
    internal class DoubleDisplay : NumericDisplay
    {
        /// <summary>
        /// Built in CheckTypeAndInit only when the type check passes, carrying the culture's
        /// decimal separator and mDecPlaces; every parse and format in this class uses it, so it
        /// stays null until then.
        /// </summary>
        private NumberFormatInfo mFormat; /** < NumberFormatInfo */
        /// <summary>
        /// Either "E" or "F". With "F" the decimals come from mFormat.NumberDecimalDigits, so
        /// 3.14159 with two places shows as 3.14; "E" without a precision uses the default six
        /// digits, so the same value shows as 3.141590E+000.
        /// </summary>
        private string mFormatString; /** < FormatString */
        private bool mIsScience;/** < IsScience */
        /// <summary>
        /// Copied into mFormat.NumberDecimalDigits, so it must be set through Initialize before
        /// CheckTypeAndInit reads it.
        /// </summary>
        private int mDecPlaces; /** < DecPlaces */
        /// <summary>
        /// The current culture's decimal separator, captured once in CheckTypeAndInit; a later
        /// culture change does not affect this display.
        /// </summary>
        private string mDecSign;/** < DecimalSign */

        public DoubleDisplay()
        {
        }

        /// <summary>
        /// Checks the type and init.
        /// </summary>
        public override bool CheckTypeAndInit()
        {
            InitPhysDisplay(this.mTextBoxControl, mRuntimeSymbol);

            if (mDisplayPhysValue)
            {
                SetRxValue = new OnRxValueDelegate(SetRxValuePhys);
                UpdateRxValue = new OnUpdateValueDelegate(UpdateValuePhys);
            }
            else
            {
                SetRxValue = new OnRxValueDelegate(SetRxValueRaw);
                UpdateRxValue = new OnUpdateValueDelegate(UpdateValueRaw);
            }

            // Only FLOAT, SIGNED or ENUMERATION on the side being shown is accepted, and the
            // format is built only in that case.
            bool ret = mDisplayPhysValue && (SymbolDataTypes.FLOAT == mRuntimeSymbol.PhysValue.SymbolDataType ||
                SymbolDataTypes.SIGNED == mRuntimeSymbol.PhysValue.SymbolDataType || SymbolDataTypes.ENUMERATION == mRuntimeSymbol.PhysValue.SymbolDataType) ||
                !mDisplayPhysValue && (SymbolDataTypes.FLOAT == mRuntimeSymbol.RawValue.SymbolDataType ||
                SymbolDataTypes.SIGNED == mRuntimeSymbol.RawValue.SymbolDataType || SymbolDataTypes.ENUMERATION == mRuntimeSymbol.RawValue.SymbolDataType);
            if (ret)
            {
                mFormat = new NumberFormatInfo();

                // A fresh NumberFormatInfo keeps invariant defaults for everything except the
                // separator and decimal digits set here.
                mDecSign = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                mFormat.NumberDecimalSeparator = mDecSign;
                mFormat.NumberDecimalDigits = mDecPlaces;
                if (mIsScience)
                {
                    mFormatString = "E";
                }
                else
                {
                    mFormatString = "F";
                }
            }

            return ret;
        }

        /// <summary>
        /// Initializes the specified symbol.
        /// </summary>
        /// <param name="textCtrl"></param>
        /// <param name="box"></param>
        /// <param name="symbol">The symbol.</param>
        /// <param name="isScience">if set to <c>true</c> [is science].</param>
        /// <param name="decPlaces">The dec places.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <returns>
        /// 	<c>true</c> if the specified read only; otherwise, <c>false</c>.
        /// </returns>
        public bool Initialize(TextBoxControl textCtrl, TextBoxControl.TextBoxInternal box, Symbol symbol, bool isScience, int decPlaces, bool readOnly)
        {
            // CheckTypeAndInit reads both settings, so they are stored before handing over to the
            // base Initialize.
            mIsScience = isScience;
            mDecPlaces = decPlaces;
            return Initialize(textCtrl, box, symbol, readOnly);
        }

        /// <summary>
        /// Parses the num value.
        /// </summary>
        /// <param name="value">The value of the symbol, either physical or raw.</param>
        /// <param name="byteCount">The byte count.</param>
        /// <param name="bitCount">The bit count.</param>
        /// <param name="rawValue">The raw value.</param>
        protected override void ParseNumValue(SymbolValueDatas value, int byteCount, int bitCount, SymbolValueDatas rawValue)
        {
            double dValue = 0;
            try
            {
                // The text is rewritten with mDecSign and written back into the box before
                // parsing, so the parsed text and the visible text stay the same.
                mTextBox.Text = ChangeToDecimalSign(mTextBox.Text, mDecSign);

                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    dValue = Double.Parse(mTextBox.Text, mFormat);

                    mTextBoxControl.DoubleSymbolValue = dValue;
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {
                        // For unsigned integers, a decimal separator sends the text through
                        // double, and Convert.ToUInt64 rounds ties to even, so 3.7 becomes 4 and
                        // 2.5 becomes 2; a negative value throws and restores the display. Without
                        // a separator, UInt64.Parse keeps all 64 bits exact.
                        if (-1 != mTextBox.Text.IndexOf(mDecSign))
                        {
                            dValue = Double.Parse(mTextBox.Text, mFormat);

                            // In the default unchecked context the cast to Int64 keeps the bit
                            // pattern, so 18446744073709551615 is stored as -1.
                            mTextBoxControl.LongSymbolValue = (Int64)Convert.ToUInt64(dValue);
                        }
                        else
                        {
                            UInt64 ullValue = UInt64.Parse(mTextBox.Text);

                            mTextBoxControl.LongSymbolValue = (Int64)ullValue;
                        }
                    }
                    else
                    {
                        // Signed input always passes through double, so magnitudes beyond 2^53 can
                        // lose their lowest digits, and Convert.ToInt64 rounds ties to even,
                        // turning -2.5 into -2.
                        dValue = Double.Parse(mTextBox.Text, mFormat);

                        mTextBoxControl.LongSymbolValue = Convert.ToInt64(dValue);
                    }
                }

                if (mDisplayPhysValue)
                {
                    mTextBoxControl.TxValueChanged(SymbolValueTypes.PhysicalValue);
                }
                else
                {
                    mTextBoxControl.TxValueChanged(SymbolValueTypes.RawValue);
                }
            }
            catch
            {
                // Any parse or conversion failure discards the typed text and redraws the last
                // received symbol.
                SetRxValue(mLastSymbol);
            }
        }


        /// <summary>
        /// Sets the RX value.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        private void SetRxValuePhys(Symbol symbol)
        {
            SymbolValueDatas value = symbol.PhysValue;
            try
            {
                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    mTextBox.Text = value.SymbolCurrentValue.DoubleValue.ToString(mFormatString, mFormat);
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {

                        // Unsigned values wider than 52 bits skip the double conversion once they
                        // reach 1048576, so 2^60+1 appears exactly as 1152921504606846977, as
                        // plain digits without decimals. Smaller values still get the fixed or
                        // scientific format.
                        if (symbol.PhysValue.BitCount > 52 && (UInt64)value.SymbolCurrentValue.LongValue >= 1048576)
                        {
                            mTextBox.Text = ((UInt64)value.SymbolCurrentValue.LongValue).ToString();
                        }
                        else
                        {
                            mTextBox.Text = Convert.ToDouble((UInt64)(value.SymbolCurrentValue.LongValue)).ToString(mFormatString, mFormat);
                        }
                    }
                    else
                    {
                        // Signed integers are formatted like floats, so -5 with two places shows
                        // as -5.00.
                        mTextBox.Text = Convert.ToDouble(value.SymbolCurrentValue.LongValue).ToString(mFormatString, mFormat);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets the RX value.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        private void SetRxValueRaw(Symbol symbol)
        {
            // Works like SetRxValuePhys but on the raw side and without the exact path for wide
            // unsigned values, so every unsigned raw value passes through double.
            SymbolValueDatas value = symbol.RawValue;
            try
            {
                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    mTextBox.Text = value.SymbolCurrentValue.DoubleValue.ToString(mFormatString, mFormat);
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {
                        mTextBox.Text = Convert.ToDouble((UInt64)(value.SymbolCurrentValue.LongValue)).ToString(mFormatString, mFormat);
                    }
                    else
                    {
                        mTextBox.Text = Convert.ToDouble(value.SymbolCurrentValue.LongValue).ToString(mFormatString, mFormat);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Redraws from the value held by the text box control rather than from the received
        /// symbol. The symbol only supplies the data type and signedness that choose the branch,
        /// and a formatting failure leaves the old text.
        /// </summary>
        private void UpdateValuePhys(Symbol symbol)
        {
            SymbolValueDatas value = symbol.PhysValue;
            try
            {
                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    mTextBox.Text = mTextBoxControl.DoubleSymbolValue.ToString(mFormatString, mFormat);
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {
                        mTextBox.Text = Convert.ToDouble((UInt64)(mTextBoxControl.LongSymbolValue)).ToString(mFormatString, mFormat);
                    }
                    else
                    {
                        mTextBox.Text = Convert.ToDouble(mTextBoxControl.LongSymbolValue).ToString(mFormatString, mFormat);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Raw counterpart of UpdateValuePhys with the same formatting.
        /// </summary>
        private void UpdateValueRaw(Symbol symbol)
        {
            SymbolValueDatas value = symbol.RawValue;
            try
            {
                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    mTextBox.Text = mTextBoxControl.DoubleSymbolValue.ToString(mFormatString, mFormat);
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {
                        mTextBox.Text = Convert.ToDouble((UInt64)(mTextBoxControl.LongSymbolValue)).ToString(mFormatString, mFormat);
                    }
                    else
                    {
                        mTextBox.Text = Convert.ToDouble(mTextBoxControl.LongSymbolValue).ToString(mFormatString, mFormat);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// On Key Down.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // A cleared mKeyToHandle means an earlier step accepted the key, so each later check
            // runs only while it is still set. The order is digits, then sign, then E in
            // scientific mode, then the decimal separator.
            if (mKeyToHandle)
            {
                AcceptNumericKey(e.KeyCode, e.Shift, e.Control, e.Alt);

                if (mKeyToHandle)
                {
                    AcceptSignKey(e.KeyCode, e.Shift, e.Control, e.Alt);

                    if (mKeyToHandle)
                    {
                        if (mIsScience)
                        {
                            // The key code is the same with or without Shift, so E is accepted
                            // either way, but never together with Alt or Control.
                            if (e.KeyCode == Keys.E && !e.Alt && !e.Control)
                            {
                                mKeyToHandle = false;

                                mIsEditMode = true;
                            }
                        }

                        if (mKeyToHandle)
                        {
                            AcceptDecimalKey(e.KeyCode, e.Shift, e.Control, e.Alt, mDecSign);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// called when key pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            // The typed character is matched against the culture's separator, so on a culture that
            // uses a comma, a typed comma is accepted. The flags are set before the base handler
            // runs.
            if (mFormat.NumberDecimalSeparator.Contains(e.KeyChar.ToString()))
            {
                mKeyToHandle = false;
                mIsEditMode = true;
            }
            base.OnKeyPress(sender, e);
        }

    }
}
