// Stand-in for the host application's data exchange, which can't be had here: symbols travel
// between windows by WinForms drag and drop in a format of its own.
using System;
using System.Windows.Forms;

namespace Vector.CANalyzer.DataExchange
{
    public interface ISignalInfo
    {
    }

    /// <summary>
    /// Takes the symbols of a drop, one call each, between a start and an end.
    /// </summary>
    public interface IDataExchangeClient
    {
        void DataProcessingStarting();
        void ProcessSymbolicInfo(SymbolSelectionItem symbolicData, object controlData, ISignalInfo signalInfo, IntPtr dataValues);
        void DataProcessingEnded();
    }

    public static class TransferFormat
    {
        public const int UNKNOWN = 0;
        public const int LIST = 2;
    }

    public static class DragAndDrop
    {
        /// <summary>
        /// The clipboard format of the stand-in: an array of SymbolSelectionItem.
        /// </summary>
        public const string SymbolFormat = "HostStandIn.SymbolSelectionItems";

        public static DataObject CreateDataObject(params SymbolSelectionItem[] items)
        {
            return new DataObject(SymbolFormat, items);
        }

        /// <summary>
        /// Starts a drag of the item from the control given, else from the window under the mouse;
        /// it returns when the item is dropped or the drag is cancelled.
        /// </summary>
        public static DragDropEffects DragSymbolicData(SymbolSelectionItem symbolicData, object controlData)
        {
            Control source = controlData as Control;
            foreach (Form form in Application.OpenForms)
            {
                if (source == null && form.Visible && form.Bounds.Contains(Control.MousePosition))
                {
                    source = form;
                }
            }
            if (source == null)
            {
                return DragDropEffects.None;
            }
            return source.DoDragDrop(CreateDataObject(symbolicData), DragDropEffects.Copy);
        }

        public static int ExtractTransferFormat(IDataObject dataObject)
        {
            return (dataObject != null && dataObject.GetDataPresent(SymbolFormat)) ? TransferFormat.LIST : TransferFormat.UNKNOWN;
        }

        /// <summary>
        /// Hands each item of a drop in the stand-in's format to the client.
        /// </summary>
        public static void Drop(IDataObject dataObject, IDataExchangeClient client)
        {
            SymbolSelectionItem[] items = dataObject.GetData(SymbolFormat) as SymbolSelectionItem[];
            if (items == null)
            {
                return;
            }
            client.DataProcessingStarting();
            foreach (SymbolSelectionItem item in items)
            {
                client.ProcessSymbolicInfo(item, null, null, IntPtr.Zero);
            }
            client.DataProcessingEnded();
        }
    }
}
