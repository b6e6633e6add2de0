/*
 * A window whose list box collects the log lines added through AddLog. When the user closes it, it
 * is only hidden and its taskbar button removed. Showing it again restores the button, so the same
 * instance can be reopened.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PortablePersonality.Client.TrayClient
{
    public class LogViewer : Form
    {
        #region Member Variables

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox m_listBoxLogs;

        #endregion

        #region Constructors

        public LogViewer()
        {
            InitializeComponent();
        }

        #endregion

        #region Member Classes and Methods

        public void AddLog(string logMessage)
        {
            // Lines are appended in call order and none are removed here. The call touches a
            // control, so it belongs on the thread that owns the form.
            m_listBoxLogs.Items.Add(logMessage);
        }

        #region Event Handlers

        private void LogViewer_FormClosing(object sender,
                                           FormClosingEventArgs e)
        {
            // Only a user close is cancelled, and only while the runtime is not shutting down.
            // Other close reasons, such as a system shutdown or an application exit, close the
            // form normally.
            if (!Environment.HasShutdownStarted &&
                 e.CloseReason == CloseReason.UserClosing)
            {
                ShowInTaskbar = false;
                e.Cancel      = true;
                Hide();
            }
        }

        private void LogViewer_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
                ShowInTaskbar = true;
        }
        #endregion
        #endregion

        #region System Generated Container-supplied Methods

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_listBoxLogs = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // m_listBoxLogs
            // 
            this.m_listBoxLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listBoxLogs.FormattingEnabled = true;
            this.m_listBoxLogs.Location = new System.Drawing.Point(0, 0);
            this.m_listBoxLogs.Name = "m_listBoxLogs";
            this.m_listBoxLogs.Size = new System.Drawing.Size(292, 264);
            this.m_listBoxLogs.TabIndex = 0;
            // 
            // LogViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.m_listBoxLogs);
            this.Name = "LogViewer";
            this.Text = "Log Viewer";
            this.VisibleChanged += new System.EventHandler(this.LogViewer_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogViewer_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion
    }
}
