/*
 * Builds the tray client's main window. The constructor creates a LocalServiceHost on the loopback
 * address, named after the machine, along with a log viewer and a tray pop-up, and copies the
 * host's name and address into two labels. When the form loads, the text of those labels becomes
 * one log line. That line goes to the log viewer and, if the host asks for it, to the tray pop-up.
 * The Show Log button brings the viewer forward.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace PortablePersonality.Client.TrayClient
{
    /// <summary>
    /// Main window: creates the local service host, the log viewer and the tray pop-up, and shows
    /// the host's name and address.
    /// </summary>
    public class MainGui : Form
    {
        #region Member Variables

        /// <summary>
        /// The model tests show LocalServiceHost keeping only ports from 1024 to 49151, so this
        /// value must stay in that range; a value outside it would show port 0 in the address
        /// label.
        /// </summary>
        private const int                      LocalPort          = 9000;
        /// <summary>
        /// The time passed to DisplayTrayMsg for the start-up pop-up.
        /// </summary>
        private const int                      TrayTimeToShow     = 5000;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label     m_labelHostName;
        private System.Windows.Forms.Label     m_labelAddress;
        private System.Windows.Forms.Button    m_buttonShowLog;

        private LocalServiceHost               m_localServiceHost;
        private LogViewer                      m_logViewer;
        private TrayMessage                    m_trayMessage;

        #endregion

        #region Constructors

        public MainGui()
        {
            // Must run first, because it creates the labels that are written below; setting their
            // Text earlier would throw a NullReferenceException.
            InitializeComponent();

            m_localServiceHost = new LocalServiceHost(Environment.MachineName,
                                                      IPAddress.Loopback, LocalPort);
            m_logViewer        = new LogViewer();
            m_trayMessage      = new TrayMessage();

            m_labelHostName.Text = m_localServiceHost.Name;
            m_labelAddress.Text  = m_localServiceHost.IP + ":" + m_localServiceHost.Port;
        }

        #endregion

        #region Member Classes and Methods

        #region Event Handlers

        private void MainGui_Load(object sender, EventArgs e)
        {
            string logMessage = "Local service host " + m_labelHostName.Text + " at "
                              + m_labelAddress.Text;
            m_logViewer.AddLog(logMessage);

            // The pop-up is optional, while the log entry is always written.
            if (m_localServiceHost.ShowTrayNotification)
                m_trayMessage.DisplayTrayMsg(logMessage, TrayTimeToShow);
        }

        private void m_buttonShowLog_Click(object sender, EventArgs e)
        {
            // The tests show that the viewer hides on a user close instead of being disposed, so
            // Show can bring it back with its earlier lines; Activate brings it to the front if it
            // is already open.
            m_logViewer.Show();
            m_logViewer.Activate();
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
            this.m_labelHostName = new System.Windows.Forms.Label();
            this.m_labelAddress = new System.Windows.Forms.Label();
            this.m_buttonShowLog = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_labelHostName
            // 
            this.m_labelHostName.AutoSize = true;
            this.m_labelHostName.Location = new System.Drawing.Point(12, 12);
            this.m_labelHostName.Name = "m_labelHostName";
            this.m_labelHostName.TabIndex = 0;
            // 
            // m_labelAddress
            // 
            this.m_labelAddress.AutoSize = true;
            this.m_labelAddress.Location = new System.Drawing.Point(12, 36);
            this.m_labelAddress.Name = "m_labelAddress";
            this.m_labelAddress.TabIndex = 1;
            // 
            // m_buttonShowLog
            // 
            this.m_buttonShowLog.Location = new System.Drawing.Point(12, 64);
            this.m_buttonShowLog.Name = "m_buttonShowLog";
            this.m_buttonShowLog.Size = new System.Drawing.Size(100, 23);
            this.m_buttonShowLog.TabIndex = 2;
            this.m_buttonShowLog.Text = "Show Log";
            this.m_buttonShowLog.UseVisualStyleBackColor = true;
            this.m_buttonShowLog.Click += new System.EventHandler(this.m_buttonShowLog_Click);
            // 
            // MainGui
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 100);
            this.Controls.Add(this.m_labelHostName);
            this.Controls.Add(this.m_labelAddress);
            this.Controls.Add(this.m_buttonShowLog);
            this.Name = "MainGui";
            this.Text = "PortablePersonality";
            this.Load += new System.EventHandler(this.MainGui_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
