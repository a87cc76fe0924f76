/*
 * Records the first supported symbol a data exchange delivers, for callers to read from
 * SelectedSymbol. DataProcessingStarting clears the last pick. ProcessSymbolicInfo keeps the first
 * non-null item that gives a supported SymbolID, and ignores items while DataExchangeServer runs
 * its own drag.
 */
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer;

namespace Vector.CANoe.SymbolMonitor
{
    class DataExchangeClient:IDataExchangeClient
    {
        private IApplication mApplication;
        private SymbolID mSymbol = null;

        public DataExchangeClient(IApplication app)
        {
            mApplication = app;
        }

        public SymbolID SelectedSymbol
        {
            get
            {
                return mSymbol;
            }
        }


        public void DataProcessingEnded()
        {
        }

        public void DataProcessingStarting()
        {
            mSymbol = null;
        }

        public void ProcessControlData(object controlData)
        {
        }

        public void ProcessSignalInfo(ISignalInfo signalInfo, object controlData, System.IntPtr dataValues)
        {
        }

        public void ProcessSymbolicInfo(SymbolSelectionItem symbolicData, object controlData, ISignalInfo signalInfo, System.IntPtr dataValues)
        {
            if (symbolicData == null)
            {
                return;
            }
            if (DataExchangeServer.DragInProgress)
	        {
                return;
	        }
            // Only the first accepted item of a pass is kept; later items are ignored until
            // DataProcessingStarting resets the field.
            if ( mSymbol != null )
	        {
                return;
	        }

            mSymbol = new SymbolID(mApplication, symbolicData);
            if ( !mSymbol.IsSupported )
            {
                // Disposing releases the value object and removes the name-change subscription
                // made in the SymbolID constructor.
                mSymbol.Dispose();
                mSymbol = null;
            }
        }
   }
}
