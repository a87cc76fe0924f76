using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;
using System;

namespace Vector.CANoe.SymbolMonitor
{
    /// <summary>
    /// DecimalDisplay
    /// </summary>
    internal class DecimalDisplay : NumericDisplay
    {
        /// <summary>
        /// Only 2, 10 and 16 change behaviour here; 2 and 16 alter which keys are accepted and the
        /// base the value is shown and parsed in, and 16 also forces upper-case entry. Any other
        /// value acts like 10.
        /// </summary>
        private int mNumberBase = 10;

        public DecimalDisplay()
        {
        }

        /// <summary>
        /// Checks the type and init.
        /// </summary>
        public override bool CheckTypeAndInit()
        {
            // This must run before the branch below, because it decides mDisplayPhysValue, and
            // that flag picks both the delegates and the side of the symbol that is type-checked.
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

            // The display is accepted only when the side being shown (physical or raw) is FLOAT,
            // SIGNED or ENUMERATION.
            bool ret = mDisplayPhysValue && (SymbolDataTypes.FLOAT == mRuntimeSymbol.PhysValue.SymbolDataType ||
                SymbolDataTypes.SIGNED == mRuntimeSymbol.PhysValue.SymbolDataType || SymbolDataTypes.ENUMERATION == mRuntimeSymbol.PhysValue.SymbolDataType) ||
                !mDisplayPhysValue && (SymbolDataTypes.FLOAT == mRuntimeSymbol.RawValue.SymbolDataType ||
                SymbolDataTypes.SIGNED == mRuntimeSymbol.RawValue.SymbolDataType || SymbolDataTypes.ENUMERATION == mRuntimeSymbol.RawValue.SymbolDataType);
            if (ret)
            {
                // Typed letters A to F are stored in upper case.
                if (16 == mNumberBase)
                {
                    mTextBox.CharacterCasing = CharacterCasing.Upper;
                }
            }

            return ret;
        }


        /// <summary>
        /// Initializes the specified symbol.
        /// </summary>
        /// <param name="textCtrl"></param>
        /// <param name="box"></param>
        /// <param name="runtimeSymbol">The symbol.</param>
        /// <param name="numberbase">The numberbase.</param>
        /// <param name="readOnly">if set to <c>true</c> [read only].</param>
        /// <returns>
        /// 	<c>true</c> if the specified read only; otherwise, <c>false</c>.
        /// </returns>
        public bool Initialize(TextBoxControl textCtrl, TextBoxControl.TextBoxInternal box, Symbol runtimeSymbol, int numberbase, bool readOnly)
        {
            // The base must be stored before the base Initialize runs, since that call may reach
            // CheckTypeAndInit, which reads mNumberBase.
            mNumberBase = numberbase;
            return Initialize(textCtrl, box, runtimeSymbol, readOnly);
        }

        /// <summary>
        /// True for a binary or hexadecimal display.
        /// </summary>
        private bool IsBinaryOrHex
        {
            get { return 2 == mNumberBase || 16 == mNumberBase; }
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
            try
            {
                Int64 symbolValue = 0;
                double dValue = 0;

                // Float text is parsed with the current culture. All other types are parsed as
                // whole numbers in the display's base, so a fraction such as 1.5 throws and the
                // old value is restored.
                if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    dValue = Convert.ToDouble(mTextBox.Text);

                    mTextBoxControl.DoubleSymbolValue = dValue;
                }
                else
                {
                    if (value.IsUnsigned)
                    {
                        UInt64 unsignedValue = IsBinaryOrHex ? Convert.ToUInt64(mTextBox.Text, mNumberBase) : Convert.ToUInt64(mTextBox.Text);
                        // The unsigned value is carried in the signed Int64 field by reusing its
                        // bits. For example, 18446744073709551615 is stored as -1.
                        symbolValue = BitConverter.ToInt64(BitConverter.GetBytes(unsignedValue), 0);
                    }
                    else
                    {
                        symbolValue = IsBinaryOrHex ? Convert.ToInt64(mTextBox.Text, mNumberBase) : Convert.ToInt64(mTextBox.Text);
                    }

                    mTextBoxControl.LongSymbolValue = symbolValue;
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
                // Any parse or overflow failure puts the last received value back, so invalid text
                // never stays in the box and is never sent.
                SetRxValue(mLastSymbol);
            }
        }

        /// <summary>
        /// Values to string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="byteCount">The byte count.</param>
        /// <param name="bitCount">The bit count.</param>
        private string ValueToString(SymbolValueDatas value, int byteCount, int bitCount, bool showRawValue)
        {
            string result = string.Empty;

            try
            {
                mTextBoxControl.RemoveErrorProvider();
                // Formatting errors are swallowed, and the box is then cleared to an empty string
                // instead of keeping stale text.
                // Binary and hexadecimal displays write all 64 bits in their base, as ParseNumValue
                // reads them back, so an unsigned 18446744073709551615 shows as FFFFFFFFFFFFFFFF.
                if (IsBinaryOrHex)
                {
                    result = Convert.ToString(value.SymbolDataType == SymbolDataTypes.FLOAT ? Convert.ToInt64(value.SymbolCurrentValue.DoubleValue) : value.SymbolCurrentValue.LongValue, mNumberBase).ToUpper();
                }
                else
                {
                    result = CommonFunctions.GetDezString(value);
                }
            }
            catch
            {

            }
            return result;

        }

        /// <summary>
        /// Sets the RX value.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        private void SetRxValuePhys(Symbol symbol)
        {
            mTextBox.Text = ValueToString(symbol.PhysValue, symbol.PhysValue.ByteCount, symbol.PhysValue.BitCount, false);
        }

        private void SetRxValueRaw(Symbol symbol)
        {
            try
            {
                mTextBox.Text = ValueToString(symbol.RawValue, symbol.RawValue.ByteCount, symbol.RawValue.BitCount, true);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Values to string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="byteCount">The byte count.</param>
        /// <param name="bitCount">The bit count.</param>
        private string UpdateValueToString(SymbolValueDatas value, int byteCount, int bitCount, bool showRawValue)
        {
            string result = string.Empty;

            try
            {
                mTextBoxControl.RemoveErrorProvider();

                if (IsBinaryOrHex)
                {
                    result = Convert.ToString(value.SymbolDataType == SymbolDataTypes.FLOAT ? Convert.ToInt64(mTextBoxControl.DoubleSymbolValue) : mTextBoxControl.LongSymbolValue, mNumberBase).ToUpper();
                }
                else if (value.SymbolDataType == SymbolDataTypes.FLOAT)
                {
                    // Convert.ToInt64 rounds to the nearest even value, so 2.5 shows as 2 and 3.5
                    // as 4. It throws for values outside the Int64 range, and the box then ends up
                    // empty.
                    result = Convert.ToString(Convert.ToInt64(mTextBoxControl.DoubleSymbolValue));
                }
                else if (SymbolDataTypes.SIGNED == value.SymbolDataType || SymbolDataTypes.ENUMERATION == value.SymbolDataType)
                {
                    if (value.IsUnsigned)
                    {
                        // This reverses the bit reuse done in ParseNumValue, so -1 is shown again
                        // as 18446744073709551615.
                        result = Convert.ToString((UInt64)mTextBoxControl.LongSymbolValue);
                    }
                    else
                    {
                        result = Convert.ToString(mTextBoxControl.LongSymbolValue);
                    }
                }
            }
            catch
            {

            }
            return result;

        }

        /// <summary>
        /// Sets the RX value.
        /// </summary>
        /// <param name="symbol">The symbol.</param>
        private void UpdateValuePhys(Symbol symbol)
        {
            mTextBox.Text = UpdateValueToString(symbol.PhysValue, symbol.PhysValue.ByteCount, symbol.PhysValue.BitCount, false);
        }

        private void UpdateValueRaw(Symbol symbol)
        {
            try
            {
                mTextBox.Text = UpdateValueToString(symbol.RawValue, symbol.RawValue.ByteCount, symbol.RawValue.BitCount, true);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Called when [key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);

            // mKeyToHandle is set by base.OnKeyDown. Each check below clears it to accept the key;
            // when it stays true at the end, the key is blocked.
            if (mKeyToHandle)
            {
                if (2 == mNumberBase)
                {
                    // The result is true when Shift and Caps Lock disagree, so a shifted 0 or 1
                    // (for example ')' or '!') is rejected in binary mode.
                    bool capital = (e.Shift && !Console.CapsLock) || (!e.Shift && Console.CapsLock);

                    switch (e.KeyCode)
                    {
                        case Keys.D0:
                        case Keys.D1:
                        case Keys.NumPad0:
                        case Keys.NumPad1:
                            {
                                if (!capital && !e.Control && !e.Alt)
                                {
                                    mKeyToHandle = false;

                                    mIsEditMode = true;
                                }
                                else
                                {
                                    mKeyToHandle = true;
                                }
                            }
                            break;

                        default:
                            {
                                mKeyToHandle = true;
                            }
                            break;
                    }
                }
                else
                {
                    // In binary mode only 0 and 1 are allowed. Other bases first try the normal
                    // digit keys; base 16 then adds A to F, and all other bases add the sign key
                    // instead.
                    AcceptNumericKey(e.KeyCode, e.Shift, e.Control, e.Alt);

                    if (mKeyToHandle)
                    {
                        if (16 == mNumberBase)
                        {
                            switch (e.KeyCode)
                            {
                                case Keys.A:
                                case Keys.B:
                                case Keys.C:
                                case Keys.D:
                                case Keys.E:
                                case Keys.F:
                                    {
                                        if (!e.Control && !e.Alt)
                                        {
                                            mKeyToHandle = false;

                                            mIsEditMode = true;
                                        }
                                        else
                                        {
                                            mKeyToHandle = true;
                                        }
                                    }
                                    break;

                                default:
                                    {
                                        mKeyToHandle = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Hexadecimal entry gets no sign key, so a negative hex value cannot
                            // be typed.
                            AcceptSignKey(e.KeyCode, e.Shift, e.Control, e.Alt);
                        }
                    }
                }
            }
        }
    }
}
