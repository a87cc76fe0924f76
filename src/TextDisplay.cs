using System;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
	/// <summary>
	/// Handling of symbols, that has to be displayed as text data.
	/// </summary>
	class TextDisplay : BaseDisplay
	{
        public TextDisplay()
		{
		}

        public override bool CheckTypeAndInit()
		{
			SetRxValue = new OnRxValueDelegate(TextSetRxValue);
			UpdateRxValue = new OnUpdateValueDelegate(TextUpdateValue);

			// The delegates are set even when the type check fails; only string symbols are
			// accepted.
			return (SymbolDataTypes.String == mRuntimeSymbol.PhysValue.SymbolDataType);
		}

		/// <summary>
		/// Called when a symbol value was changed in textbox and should be written back to internal symbol
		/// or as repetitive send value.
		/// </summary>
		protected override void OnTxValue()
		{
			// The box text is stored without parsing. An empty box stores an empty string.
			mTextBoxControl.StringSymbolValue = mTextBox.Text;

			mTextBoxControl.TxValueChanged(SymbolValueTypes.Physical);
		}

		private void TextSetRxValue(Symbol symbol)
		{
			// if PhysValue is a string show it
			if (SymbolDataTypes.String == symbol.PhysValue.SymbolDataType)
			{
				mTextBox.Text = symbol.PhysValue.SymbolCurrentValue.StringValue;
			}
			else
			{
				mTextBox.Text = "";
			}
		}

		private void TextUpdateValue(Symbol symbol)
		{
			// if PhysValue is a string show it
			if (SymbolDataTypes.String == symbol.PhysValue.SymbolDataType)
			{
				// Shows the control's working string rather than the symbol's current value, so a
				// preset value appears before it is sent.
				mTextBox.Text = mTextBoxControl.StringSymbolValue;
			}
			else
			{
				mTextBox.Text = "";
			}
		}

		protected override void OnKeyDown(object sender, KeyEventArgs e)
		{
            base.OnKeyDown(sender, e);

            // Every key reaches the text box, so any character can be typed into a string value.
            mKeyToHandle = false;
		}
	}
}
