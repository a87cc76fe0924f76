using System;
using System.Globalization;
using System.Windows.Forms;

namespace Vector.CANoe.SymbolMonitor
{
	/// <summary>
	/// Text box for the factor and offset: it takes only the characters of a number (digits, the
	/// decimal sign, signs and the exponent) and control keys.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		public NumericTextBox()
		{
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
			string c = e.KeyChar.ToString();

			if (!(Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || c == format.NumberDecimalSeparator ||
				c == format.NegativeSign || c == format.PositiveSign || c == "e" || c == "E"))
			{
				e.Handled = true;
			}
		}
	}
}
