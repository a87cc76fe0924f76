/*
 * Wraps one FloatTrackBar in a UserControl and exposes it through the read-only TrackBar property;
 * TrackBarControl embeds this wrapper and configures the bar through that property.
 */
using System.Drawing;
using System.Windows.Forms;
using Vector.CANalyzer.Panels.Common;

namespace Vector.CANoe.SymbolMonitor
{
    /// <summary>
    /// Summary description for TrackBarControlInternal.
    /// </summary>
    internal class TrackBarControlInternal : UserControl
    {
        private FloatTrackBar mTrackBar;
        private System.ComponentModel.IContainer components;

        public TrackBarControlInternal()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public FloatTrackBar TrackBar
        {
            get
            {
                return mTrackBar;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designcode

        /// <summary>
        /// The designer defaults match the default range and step constants of TrackBarControl: 0
        /// to 10, small step 1, large step 5.
        /// </summary>
        private void InitializeComponent()
        {
            mTrackBar = new FloatTrackBar();
            ((System.ComponentModel.ISupportInitialize)(mTrackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // mTrackBar
            // 
            this.mTrackBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.mTrackBar.DisplayOnly = false;
            this.mTrackBar.LargeChangeDouble = 5;
            this.mTrackBar.Location = new System.Drawing.Point(1, 1);
            this.mTrackBar.Maximum = 10000;
            this.mTrackBar.MaximumDouble = 10;
            this.mTrackBar.MinimumDouble = 0;
            this.mTrackBar.Name = "mTrackBar";
            this.mTrackBar.Size = new System.Drawing.Size(104, 45);
            this.mTrackBar.SmallChangeDouble = 1;
            this.mTrackBar.TabIndex = 0;
            this.mTrackBar.TickFrequency = 1000;
            this.mTrackBar.TickFrequencyDouble = 1;
            // 
            // TrackBarControlInternal
            // 
            this.Controls.Add(this.mTrackBar);
            this.Name = "TrackBarControlInternal";
            this.Size = new System.Drawing.Size(106, 47);
            ((System.ComponentModel.ISupportInitialize)(mTrackBar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
