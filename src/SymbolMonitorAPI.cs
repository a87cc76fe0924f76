/*
 * Declares the public surface of a symbol monitor: a static manager that obtains an ISymbolMonitor
 * for a CANalyzer application object, the interface callers use to drive and size its view, a
 * change-handler delegate, and enums for value types and math operations.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Vector.CANoe.SymbolMonitor
{
    public class SymbolMonitorManager
    {
        /// <summary>
        /// Passes the application straight to SymbolMonitor.Instance and returns whatever
        /// ISymbolMonitor that call yields.
        /// </summary>
        public static ISymbolMonitor GetSymbolMonitor(Vector.CANalyzer.IApplication application)
        {
            return SymbolMonitor.Instance(application);

        }


    }

    public delegate void EditableValueChangedHandler(Object sender, ChangedValueArgs args);
    public interface ISymbolMonitor
    {
        // Methods
        void UpdateSymbolSelection(SymbolID selectedSymbol);

        // Properties
        bool ExplicitCommit
        {
            get;
            set;
        }
        Size SymbolMonitorSize
        {
            get;
            set;
        }
        /// <summary>
        /// The size limits have only getters, so callers can read them but not set them through
        /// this interface.
        /// </summary>
        Size SymbolMonitorMaximumSize
        {
            get;
        }
        Size SymbolMonitorMinimumSize
        {
            get;
        }
        string Caption { get; }
        Control View { get; }

        void Deinitialize();
        void OnClosing();

        // Events
        event EventHandler CloseButtonPressed;
    }

    /// <summary>
    /// No explicit values are given, so members number from zero in order: vtLong is 0 and
    /// vtUnknown is 4 when cast to int.
    /// </summary>
    public enum SymbolValueType
    {
        vtLong,
        vtDouble,
        vtFloat,
        vtString,
        vtUnknown
    }
    /// <summary>
    /// Numbered the same way, from moMult as 0 to moNotDefined as 4.
    /// </summary>
    public enum MathOp
    {
        moMult,
        moDiv,
        moInc,
        moDec,
        moNotDefined
    }
}
