/*
 * Holds descriptive data about one symbol for display: database limits, numeric range, cycle time,
 * factor, unit, description, default values, value-table availability and a warning text. It is a
 * plain property bag. Each property reads and writes its own field with no validation or
 * cross-checks, and the constructor fills in placeholder defaults.
 */
namespace Vector.CANoe.SymbolMonitor
{
    public class StaticSymbolInformation
    {
        /// <summary>
        /// The database limits are kept as text and start as the "-" placeholder; they are separate
        /// from the numeric MinValue and MaxValue.
        /// </summary>
        private string mDBMinValue;
        private string mDBMaxValue;
        private double mMinValue;
        private double mMaxValue;
        private string mCycleTime;
        private double mFactor;
        private string mUnit;
        private string mDescription;
        private string mDefaultValue;
        private string mDefaultVtValue;
        private bool mValueTableAvailable;
        private string mWarning;
        /// <summary>
        /// No code here links this flag to MinValue and MaxValue; callers set them independently,
        /// and by default both numbers stay 0 while the flag is false.
        /// </summary>
        private bool mHasMinMax;

        // Constructor

        public StaticSymbolInformation()
        {
            // Fields that show a value start as "-" and free-text fields start empty, so a freshly
            // built object shows placeholders rather than null.
            mDefaultValue = "-";
            // This goes through the property setter instead of the field; the setter only stores
            // the value, so the result is the same.
            DefaultVtValue = "-";
            mDBMaxValue = "-";
            mDBMinValue = "-";
            mCycleTime = "-";
            mFactor = 1.0;
            mUnit = "";
            mDescription = "";
            mValueTableAvailable = false;
            mWarning = "";
            mMinValue = 0;
            mMaxValue = 0;
            mHasMinMax = false;
        }

        public string DBMinValue
        {
            get
            {
                return mDBMinValue;
            }
            // Setters accept any value, including null, which replaces the placeholder.
            set
            {
                mDBMinValue = value;
            }
        }

        public string DBMaxValue
        {
            get
            {
                return mDBMaxValue;
            }
            set
            {
                mDBMaxValue = value;
            }
        }

        public double MinValue
        {
            get
            {
                return mMinValue;
            }
            set
            {
                mMinValue = value;
            }
        }

        public double MaxValue
        {
            get
            {
                return mMaxValue;
            }
            set
            {
                mMaxValue = value;
            }
        }

        public string CycleTime
        {
            get
            {
                return mCycleTime;
            }
            set
            {
                mCycleTime = value;
            }
        }

        public double Factor
        {
            get
            {
                return mFactor;
            }
            set
            {
                mFactor = value;
            }
        }

        public string Unit
        {
            get
            {
                return mUnit;
            }
            set
            {
                mUnit = value;
            }
        }

        public string Description
        {
            get
            {
                return mDescription;
            }
            set
            {
                mDescription = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return mDefaultValue;
            }
            set
            {
                mDefaultValue = value;
            }
        }

        public string DefaultVtValue
        {
            get
            {
                return mDefaultVtValue;
            }
            set
            {
                mDefaultVtValue = value;
            }
        }

        public bool ValueTableAvailable
        {
            get
            {
                return mValueTableAvailable;
            }
            set
            {
                mValueTableAvailable = value;
            }
        }

        public string Warning
        {
            get
            {
                return mWarning;
            }
            set
            {
                mWarning = value;
            }
        }
        public bool HasMinMax
        {
            get
            {
                return mHasMinMax;
            }
            set
            {
                mHasMinMax = value;
            }
        }
  }
}
