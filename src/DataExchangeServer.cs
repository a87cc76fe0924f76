using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer;

namespace Vector.CANoe.SymbolMonitor
{
	/// <summary>
	/// Starts drags of a symbol out of the monitor and records that a drag is running, so the
	/// client can ignore the symbol the monitor sent itself.
	/// </summary>
	static class DataExchangeServer
	{
		static bool mDragInProgress = false;

		internal static bool DragInProgress
		{
			get
			{
				return mDragInProgress;
			}
		}

		/// <summary>
		/// A null symbol starts no drag.
		/// </summary>
		internal static void DragData(SymbolID symbol)
		{
			if (symbol == null)
			{
				return;
			}
			try
			{
				SymbolSelectionItem symbolicData = symbol.SymbolicData;
				// Set before the drag starts, because the drop can reach the client while the drag
				// call is still running.
				mDragInProgress = true;
				// Any exception from the drag is swallowed; the flag is cleared either way, so
				// later drops are taken again.
				DragAndDrop.DragSymbolicData(symbolicData, null);
			}
			catch
			{
			}
			finally
			{
				mDragInProgress = false;
			}
		}
	}
}
