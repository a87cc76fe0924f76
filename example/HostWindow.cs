/*
 * Builds a window that puts a list of the database's symbols to the left of the symbol monitor.
 * The application and symbol service share one SymbolDatabase, and the service is placed in the
 * shared ServiceContainer before the monitor is fetched. Clicking, dragging or renaming in the
 * list reaches the monitor, through a SymbolID, a drag and drop, or the application's rename.
 * Closing the form shuts the monitor down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.Panels.Common;
using Vector.CANalyzer.ValueObjects;
using Vector.CANoe.SymbolMonitor;

namespace SymbolMonitorExample
{
    /// <summary>
    /// Plays the host's part: the stand-in application and symbol service over a database file,
    /// the host's symbol window beside the monitor, and the monitor's window.
    /// </summary>
    public class HostWindow : Form
    {
        private const int ListWidth = 240;
        private readonly HostApplication mApplication;
        private readonly SymbolService mSymbolService;
        private readonly ISymbolMonitor mMonitor;
        private readonly ListView mSymbolList;

        public HostWindow(string databasePath, string symbolName)
        {
            SymbolDatabase database = new SymbolDatabase(databasePath);
            mApplication = new HostApplication(database);
            mSymbolService = new SymbolService(database);
            // The service is set in the shared container before GetSymbolMonitor runs, so it is
            // already there when the monitor is created.
            ServiceContainer.Instance().SymbolService = mSymbolService;

            mMonitor = SymbolMonitorManager.GetSymbolMonitor(mApplication);
            Text = mMonitor.Caption;

            // The host's symbol window: click to show, drag to drop, F2 to rename.
            mSymbolList = new ListView { Dock = DockStyle.Fill, View = View.List, LabelEdit = true, HideSelection = false, MultiSelect = false };
            foreach (SymbolDefinition definition in database.Symbols)
            {
                mSymbolList.Items.Add(definition.Name);
            }
            // GetItemAt returns null when the click lands on empty space in the list, so nothing
            // is shown then.
            mSymbolList.MouseClick += (s, e) => { ListViewItem item = mSymbolList.GetItemAt(e.X, e.Y); if (item != null) ShowSymbol(item.Text); };
            mSymbolList.ItemDrag += (s, e) => DragAndDrop.DragSymbolicData(new SymbolSelectionItem(((ListViewItem)e.Item).Text), mSymbolList);
            mSymbolList.KeyDown += (s, e) => { if (e.KeyCode == Keys.F2 && mSymbolList.SelectedItems.Count > 0) mSymbolList.SelectedItems[0].BeginEdit(); };
            // Label is null when the edit is cancelled. The item's Text still holds the old name
            // here, because the new label is applied only after this event.
            mSymbolList.AfterLabelEdit += (s, e) => { if (e.Label != null) mApplication.RenameSymbol(mSymbolList.Items[e.Item].Text, e.Label); };

            Button reload = new Button { Text = "Reload database", Dock = DockStyle.Bottom };
            reload.Click += (s, e) => mSymbolService.ReloadDatabase();
            Panel hostPanel = new Panel { Dock = DockStyle.Left, Width = ListWidth };
            hostPanel.Controls.Add(mSymbolList);
            // Docking runs from the last-added control, so the button takes the bottom edge first
            // and the list fills what is left.
            hostPanel.Controls.Add(reload);

            mMonitor.View.Dock = DockStyle.Fill;
            Controls.Add(mMonitor.View);
            // The panel is added last, so it docks to the left first and the monitor's Fill view
            // takes the remaining width.
            Controls.Add(hostPanel);

            // The list's width is added to the monitor's size; for example, a 400×300 monitor
            // gives a 640×300 client area.
            ClientSize = new Size(ListWidth + mMonitor.SymbolMonitorSize.Width, mMonitor.SymbolMonitorSize.Height);
            // MinimumSize and MaximumSize are outer sizes, so SizeFromClientSize adds the border
            // and caption to the client size.
            MinimumSize = SizeFromClientSize(new Size(ListWidth + mMonitor.SymbolMonitorMinimumSize.Width, mMonitor.SymbolMonitorMinimumSize.Height));
            MaximumSize = SizeFromClientSize(new Size(ListWidth + mMonitor.SymbolMonitorMaximumSize.Width, mMonitor.SymbolMonitorMaximumSize.Height));

            mMonitor.CloseButtonPressed += (s, e) => Close();
            mApplication.HelpShown += (s, e) => Text = mMonitor.Caption + " - help topic " + mApplication.LastHelpTopic;

            if (symbolName != null)
            {
                ShowSymbol(symbolName);
            }
        }

        private void ShowSymbol(string name)
        {
            mMonitor.UpdateSymbolSelection(new SymbolID(mApplication, new SymbolSelectionItem(name)));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The monitor is told it is closing and then deinitialized, both before the base
            // method raises FormClosing.
            mMonitor.OnClosing();
            mMonitor.Deinitialize();
            base.OnFormClosing(e);
        }
    }
}
