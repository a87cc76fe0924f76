// Stand-in for the host application's slider control, which can't be had here: a WinForms
// TrackBar whose double scale maps onto its integer positions.
using System;
using System.Windows.Forms;

namespace Vector.CANalyzer.Panels.Common
{
    /// <summary>
    /// A slider over MinimumDouble..MaximumDouble; one integer position is one SmallChangeDouble,
    /// or a finer unit where the range would need more than MaxPositions positions. Init applies
    /// the double scale to the positions.
    /// </summary>
    public class FloatTrackBar : TrackBar
    {
        private const int MaxPositions = 100000;
        private bool mInInit;

        public bool DisplayOnly { get; set; }
        public double MinimumDouble { get; set; }
        public double MaximumDouble { get; set; } = 10;
        public double SmallChangeDouble { get; set; } = 1;
        public double LargeChangeDouble { get; set; } = 5;
        public double TickFrequencyDouble { get; set; } = 1;

        /// <summary>
        /// The value of one integer position.
        /// </summary>
        private double Unit
        {
            get
            {
                double range = MaximumDouble - MinimumDouble;
                double unit = Math.Max(SmallChangeDouble, range / MaxPositions);
                return unit > 0 ? unit : 1;
            }
        }

        /// <summary>
        /// Sets the positions from the double scale without raising ValueChanged.
        /// </summary>
        public void Init()
        {
            mInInit = true;
            double unit = Unit;
            Minimum = 0;
            Maximum = Math.Max(1, ToPositions(MaximumDouble - MinimumDouble, unit));
            SmallChange = Math.Max(1, ToPositions(SmallChangeDouble, unit));
            LargeChange = Math.Max(1, ToPositions(LargeChangeDouble, unit));
            TickFrequency = Math.Max(1, ToPositions(TickFrequencyDouble, unit));
            mInInit = false;
        }

        /// <summary>
        /// The position of a value; it throws where the value lies beyond the integer range.
        /// </summary>
        public int ConvertValueToTrackBarInt(double value)
        {
            return ToPositions(value - MinimumDouble, Unit);
        }

        public double ConvertValueFromTrackBarInt()
        {
            return Value == Maximum ? MaximumDouble : MinimumDouble + Value * Unit;
        }

        /// <summary>
        /// The multiple of step nearest to value, at least one step.
        /// </summary>
        public double MakeMultiple(double value, double step)
        {
            if (step <= 0)
            {
                return value;
            }
            return Math.Max(1, Math.Round(value / step)) * step;
        }

        protected override void OnValueChanged(EventArgs e)
        {
            if (!mInInit)
            {
                base.OnValueChanged(e);
            }
        }

        private static int ToPositions(double value, double unit)
        {
            return checked((int)Math.Round(value / unit));
        }
    }
}
