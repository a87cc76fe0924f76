using System;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
	/// <summary>
	/// Base class of the displays that show a number: it decides whether the physical or the raw
	/// side of the symbol is shown, hands the box text to ParseNumValue and gives the key rules.
	/// </summary>
	abstract class NumericDisplay : BaseDisplay
	{
		#region members

		/// <summary>
		/// True, if the physical value is shown; false for the raw value.
		/// </summary>
		protected bool mDisplayPhysValue = true;

		#endregion

		/// <summary>
		/// Standard constructor.
		/// </summary>
		public NumericDisplay()
		{
		}

		/// <summary>
		/// Decides the shown side from the value type that the text box control is set to.
		/// </summary>
		/// <param name="textCtrl">The text box control of the display.</param>
		/// <param name="runtimeSymbol">The symbol to display.</param>
		protected void InitPhysDisplay(TextBoxControl textCtrl, Symbol runtimeSymbol)
		{
			mDisplayPhysValue = (TextBoxControl.ValueTypeEnum.PhysicalValue == textCtrl.ValueType);
		}

		/// <summary>
		/// Parses the box text into the control's value of the shown side and sends it.
		/// </summary>
		/// <param name="value">The value of the symbol, either physical or raw.</param>
		/// <param name="byteCount">The byte count.</param>
		/// <param name="bitCount">The bit count.</param>
		/// <param name="rawValue">The raw value.</param>
		protected abstract void ParseNumValue(SymbolValueDatas value, int byteCount, int bitCount, SymbolValueDatas rawValue);

		/// <summary>
		/// Called when a symbol value was changed in textbox and should be written back to internal symbol.
		/// </summary>
		protected override void OnTxValue()
		{
			SymbolValueDatas value = mDisplayPhysValue ? mRuntimeSymbol.PhysValue : mRuntimeSymbol.RawValue;

			ParseNumValue(value, value.ByteCount, value.BitCount, mRuntimeSymbol.RawValue);
		}

		/// <summary>
		/// Accepts the digit keys of the main block (without Shift) and of the number pad.
		/// </summary>
		protected void AcceptNumericKey(Keys keyCode, bool shift, bool control, bool alt)
		{
			if (control || alt)
				return;

			if ((keyCode >= Keys.D0 && keyCode <= Keys.D9 && !shift) ||
				(keyCode >= Keys.NumPad0 && keyCode <= Keys.NumPad9))
			{
				Accept();
			}
		}

		/// <summary>
		/// Accepts the plus and minus keys of the main block and of the number pad.
		/// </summary>
		protected void AcceptSignKey(Keys keyCode, bool shift, bool control, bool alt)
		{
			if (control || alt)
				return;

			if ((keyCode == Keys.OemMinus && !shift) || keyCode == Keys.Oemplus ||
				keyCode == Keys.Subtract || keyCode == Keys.Add)
			{
				Accept();
			}
		}

		/// <summary>
		/// Accepts the decimal key of the number pad, and the period or comma key where it is the
		/// given decimal sign.
		/// </summary>
		protected void AcceptDecimalKey(Keys keyCode, bool shift, bool control, bool alt, string decSign)
		{
			if (shift || control || alt)
				return;

			if (keyCode == Keys.Decimal ||
				(keyCode == Keys.OemPeriod && decSign == ".") ||
				(keyCode == Keys.Oemcomma && decSign == ","))
			{
				Accept();
			}
		}

		/// <summary>
		/// Replaces a period or comma that is not the decimal sign by the decimal sign, so "1.5"
		/// reads as "1,5" where the comma is the sign.
		/// </summary>
		protected string ChangeToDecimalSign(string text, string decSign)
		{
			if (decSign != ".")
				text = text.Replace(".", decSign);
			if (decSign != ",")
				text = text.Replace(",", decSign);

			return text;
		}

		/// <summary>
		/// Lets the key through to the text box as an edit.
		/// </summary>
		private void Accept()
		{
			mKeyToHandle = false;
			mIsEditMode = true;
		}
	}
}
