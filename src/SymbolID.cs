/*
 * Wraps one symbol picked in the host application: the configured value object obtained for a
 * selection item, and the value object it exposes. From these it derives the symbol's kind,
 * whether it is supported, a value-type category and its display names. It also relays name
 * changes as SymbolDisplayNameChanged. Without a configured object, every getter falls back to an
 * empty or unknown result. Dispose releases both objects and removes the event handler attached in
 * the constructor.
 */
using System;
using System.Drawing;

using Vector.CANalyzer;
using Vector.CANalyzer.ValueObjects;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
    public class SymbolID : IDisposable
    {
        /// <summary>
        /// Null when the application returns no configured object for the selection; every member
        /// that uses it tests it first.
        /// </summary>
        private IConfiguredValueObject mConfigObject;
        private IValueObject mValueObject;
        private SymbolValueType mSymbolDataType;
        private StaticSymbolInformation mSymbolInfo;
        private bool mIsReadOnly;
        /// <summary>
        /// Starts at -1; nothing in this class reads or changes it apart from the property.
        /// </summary>
        private int mArrayIndex;

        /// <summary>
        /// With the value object still null, UpdateDataFromValueObject sets the data type to
        /// vtUnknown.
        /// </summary>
        public SymbolID()
        {
            mConfigObject = null;
            mSymbolInfo = null;
            mIsReadOnly = false;
            mArrayIndex = -1;

            mValueObject = null;

            //init values
            UpdateDataFromValueObject();
        }

        /// <summary>
        /// Builds the symbol of a selection item: its configured object from the application and
        /// that object's value object; without a configured object it stays empty.
        /// </summary>
        public SymbolID(IApplication application, SymbolSelectionItem symbolicData)
            : this()
        {
            mConfigObject = application.GetConfiguredValueObject(symbolicData);

            if (mConfigObject != null)
            {
                mValueObject = mConfigObject.ValueObject;
                // The handler keeps this SymbolID reachable from the configured object until
                // Dispose removes it.
                mConfigObject.ValueObjectChanged += new EventHandler<Vector.CANalyzer.IConfiguredValueObject.ValueObjectChangedEventArgs>(mConfigObject_ValueObjectChanged);
            }

            // Runs again now that the value object may be set, replacing the vtUnknown left by the
            // chained constructor.
            UpdateDataFromValueObject();
        }

        public ValueObjectType Type
        {
            get
            {
                if (mValueObject == null)
                {
                    return ValueObjectType.eVOUnknown;
                }
                return mValueObject.ObjectType;
            }
        }

        public bool IsSupported
        {
            get
            {
                // Example: a value object of kind eVOVariant, or no value object at all
                // (eVOUnknown), makes the symbol unsupported, and DataExchangeClient then discards
                // it.
                return Type != ValueObjectType.eVOUnknown && Type != ValueObjectType.eVOVariant;
            }
        }

        public SymbolValueType SymbolDataType
        {
            get
            {
                return mSymbolDataType;
            }
            set
            {
                mSymbolDataType = value;
            }
        }

        public StaticSymbolInformation StaticSymbolInformation
        {
            get
            {
                // Created lazily, so the getter never returns null, even after the setter has
                // stored null.
                if ( mSymbolInfo == null )
                {
                    mSymbolInfo = new StaticSymbolInformation();
                }
                return mSymbolInfo;
            }
            set
            {
                mSymbolInfo = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return mIsReadOnly;
            }
            set
            {
                mIsReadOnly = value;
            }
        }

        public int ArrayIndex
        {
            get
            {
                return mArrayIndex;
            }
            set
            {
                mArrayIndex = value;
            }
        }

        public IValueObject ValueObject
        {
            get
            {
                 return mValueObject;
            }
        }

        /// <summary>
        /// mixed texts for tooltips
        /// </summary>
        public string LongName
        {
            get
            {
                if (mConfigObject != null)
                {
                    // The two tooltip lines are joined with a CRLF; a null or empty second line
                    // leaves only the first.
                    string returnValue = mConfigObject.GetFirstTooltipLine();
                    string secondLine = mConfigObject.GetSecondTooltipLine();
                    if ( !String.IsNullOrEmpty(secondLine) )
                    {
                        returnValue += "\r\n";
                        returnValue += secondLine;
                    }
                    return returnValue;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// short name
        /// </summary>
        public string ShortName
        {
            get
            {
                if (mConfigObject == null)
                    return "";

                return mConfigObject.GetNameForDisplay(IConfiguredValueObject.NameDisplay.eND_Name);
            }
        }

        public SymbolSelectionItem SymbolicData
        {
            get
            {
                if (mConfigObject == null)
                {
                    // A new empty item is returned on each call, so an unconfigured symbol still
                    // gives a non-null selection item, for example to DataExchangeServer.DragData.
                    return new SymbolSelectionItem();
                }
                else
                {
                    return mConfigObject.GetSymbolicData();
                }
            }
        }

        public SymbolConfiguration CreateSymbolConfiguration()
        {
            if (mConfigObject != null)
            {
                // The direct cast throws InvalidCastException if the returned object is not a
                // SymbolConfiguration.
                return (SymbolConfiguration)mConfigObject.GetPanelSymbolConfigurationObject();
            }
            else
                return null;
        }

        public event EventHandler<EventArgs> SymbolDisplayNameChanged;

        private void mConfigObject_ValueObjectChanged(object sender, IConfiguredValueObject.ValueObjectChangedEventArgs e)
        {
            // Only a name change raises the event; other change results are ignored.
            if ( e.ChangeResult == IConfiguredValueObject.DBChangeResult.eDBC_NameChanged)
            {
                if (SymbolDisplayNameChanged != null)
                {
                    SymbolDisplayNameChanged(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Maps the value object's CLR type to a category: int, uint, long and ulong give vtLong,
        /// double gives vtDouble and string gives vtString. Int or double arrays, and any other
        /// type, give vtUnknown. For example, a uint value becomes vtLong.
        /// </summary>
        internal void UpdateDataFromValueObject()
        {
            if (null == mValueObject)
            {
                mSymbolDataType = SymbolValueType.vtUnknown;
                return;
            }

            if (mValueObject.ValueType == typeof(int))
            {
                mSymbolDataType = SymbolValueType.vtLong;
            }
            else if (mValueObject.ValueType == typeof(uint))
            {
                mSymbolDataType = SymbolValueType.vtLong;
            }
            else if (mValueObject.ValueType == typeof(double))
            {
                mSymbolDataType = SymbolValueType.vtDouble;
            }
            else if (mValueObject.ValueType == typeof(string))
            {
                mSymbolDataType = SymbolValueType.vtString;
            }
            else if (mValueObject.ValueType == typeof(int[]))
            {
                mSymbolDataType = SymbolValueType.vtUnknown;
            }
            else if (mValueObject.ValueType == typeof(double[]))
            {
                mSymbolDataType = SymbolValueType.vtUnknown;
            }
            else if (mValueObject.ValueType == typeof(System.Int64))
            {
                mSymbolDataType = SymbolValueType.vtLong;
            }
            else if (mValueObject.ValueType == typeof(System.UInt64))
            {
                mSymbolDataType = SymbolValueType.vtLong;
            }
            else
            {
                mSymbolDataType = Vector.CANoe.SymbolMonitor.SymbolValueType.vtUnknown;
            }
        }

        public bool Equals(SymbolID anotherSymbol)
        {
            // Equality rests on the selection items; the argument must not be null, because its
            // SymbolicData is read directly.
            return (this.SymbolicData.Equals(anotherSymbol.SymbolicData));
        }

        internal string GetShortenedNameForDisplay(Graphics g, Font font, int maxWidth)
        {
            if ( mConfigObject == null)
            {
                return "";
            }
            // Hands the width-limited shortening of the name to the configured object, passing the
            // target Graphics, the font and the maximum width.
            return mConfigObject.GetShortenedNameForDisplay(IConfiguredValueObject.NameDisplay.eND_Name, g, font, maxWidth);
        }
        
        public void Dispose()
        {
            if (mValueObject != null)
            {
                mValueObject.Dispose();
            }
            if (mConfigObject != null)
            {
                // A new delegate for the same method and target compares equal to the one added in
                // the constructor, so this removes that subscription.
                mConfigObject.ValueObjectChanged -= new EventHandler<Vector.CANalyzer.IConfiguredValueObject.ValueObjectChangedEventArgs>(mConfigObject_ValueObjectChanged);
                mConfigObject.Dispose();
            }
        }

    }

}
