/*
 * Shows a text pop-up that slides up from the bottom right of the primary screen and slides back
 * down after a set time. TrayMessageForm draws and animates the borderless, top-most window and
 * moves ShowMsg and HideMsg onto its UI thread with Invoke. TrayMessage owns one form.
 * DisplayTrayMsg sets the text and shows the form under a mutex, then starts a background thread
 * that sleeps for TimeToShow and hides the form under the same mutex. While the pop-up is visible,
 * further messages are dropped.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PortablePersonality.Client.TrayClient
{
	// delegate prototypes	
	internal delegate void TrayHandler();

	public class TrayMessageForm : System.Windows.Forms.Form
	{
        #region Class Member Variables

		private System.ComponentModel.IContainer components = null;
		private TrayHandler m_callbackShowTrayMsg;
		private TrayHandler m_callbackHideTrayMsg;

        private System.Windows.Forms.ImageList trayImageList;
        private System.Windows.Forms.Label trayLabel;
        private System.Windows.Forms.PictureBox closeBtn;
        #endregion

        #region Constructors

        public TrayMessageForm()
		{
			InitializeComponent();
			// These cached delegates let ShowMsg and HideMsg call themselves again on the UI
			// thread when invoked from another thread. Invoke blocks the caller until that call
			// completes.
			m_callbackShowTrayMsg = new TrayHandler(ShowMsg);
			m_callbackHideTrayMsg = new TrayHandler(HideMsg);
		}

		~TrayMessageForm()
		{

		}

        #endregion

        #region Member Classes and Methods

        public void ShowMsg()
		{
			if(this.InvokeRequired)
			{
				Invoke(m_callbackShowTrayMsg);
			}
			else
			{
				// Hiding first restarts the slide from zero height if the pop-up was already
				// shown.
				Hide();

				int fullHeight = Properties.Resources.tray_bg.Height;
				TopMost = true;
				Show();
				Height = 0;
				Width = Properties.Resources.tray_bg.Width;
				Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - Width - 5;
				Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - 2;
				Refresh();

				int amt = 2;

				while(Height < fullHeight)
				{
					// Top rises by the same 2 px that Height grows, so the bottom edge stays 2 px
					// above the working area's bottom. After n passes, Top is Bottom - 2 - 2n and
					// Height is 2n.
					Top -= amt;
					Height += amt;
					Refresh();
				}
			}
		}

		public void HideMsg()
		{
			if(this.InvokeRequired)
			{
				Invoke(m_callbackHideTrayMsg);
			}
			else
			{
				int lastHeight = Height + 1;
				int amt = 2;
				// lastHeight starts one above Height so the first test passes. The loop also stops
				// once a step leaves Height unchanged, so it ends even if the window won't shrink
				// further.
				while(Height > 0 && Height != lastHeight)
				{
					lastHeight = Height;
					Top += amt;
					Height -= amt;
					Refresh();
				}

				Hide();
			}
		}

		public string Message
		{
			get {return trayLabel.Text;}
			set {trayLabel.Text = value;}
		}

        #region Event Handlers

        private void closeBtn_MouseEnter(object sender, EventArgs e)
        {
            // Keys must match names set in InitializeComponent; an unknown key gives null. The list
            // hands out a new copy each time, so the image it replaces is disposed.
            Image oldImage = closeBtn.Image;
            closeBtn.Image = trayImageList.Images["tray_x_hover"];
            oldImage.Dispose();
            closeBtn.Refresh();
            Cursor = Cursors.Hand;
        }

        private void closeBtn_MouseLeave(object sender, EventArgs e)
        {
            Image oldImage = closeBtn.Image;
            closeBtn.Image = trayImageList.Images["tray_x"];
            oldImage.Dispose();
            closeBtn.Refresh();
            Cursor = Cursors.Default;
        }

        private void closeBtn_MouseDown(object sender, MouseEventArgs e)
        {
            Image oldImage = closeBtn.Image;
            closeBtn.Image = trayImageList.Images["tray_x_down"];
            oldImage.Dispose();
            closeBtn.Refresh();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Hides at once with no slide; the waiting thread then finds the form invisible and
            // skips HideMsg.
            Hide();
        }
        #endregion
        #endregion

        #region System Generated Container-supplied Methods

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrayMessageForm));
            this.trayImageList = new System.Windows.Forms.ImageList(this.components);
            this.trayLabel = new System.Windows.Forms.Label();
            this.closeBtn = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // trayImageList
            // 
            this.trayImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("trayImageList.ImageStream")));
            this.trayImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.trayImageList.Images.SetKeyName(0, "tray_warning");
            this.trayImageList.Images.SetKeyName(1, "tray_exclamation");
            this.trayImageList.Images.SetKeyName(2, "tray_info");
            this.trayImageList.Images.SetKeyName(3, "tray_x_down");
            this.trayImageList.Images.SetKeyName(4, "tray_x_hover");
            this.trayImageList.Images.SetKeyName(5, "tray_x");
            // 
            // trayLabel
            // 
            this.trayLabel.BackColor = System.Drawing.Color.Transparent;
            this.trayLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trayLabel.Location = new System.Drawing.Point(13, 11);
            this.trayLabel.Name = "trayLabel";
            this.trayLabel.Size = new System.Drawing.Size(210, 120);
            this.trayLabel.TabIndex = 4;
            this.trayLabel.Text = "tray text comes here";
            this.trayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // closeBtn
            // 
            this.closeBtn.Image = global::PortablePersonality.Client.Properties.Resources.x_neutral;
            this.closeBtn.Location = new System.Drawing.Point(227, 11);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(13, 12);
            this.closeBtn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.closeBtn.TabIndex = 5;
            this.closeBtn.TabStop = false;
            this.closeBtn.MouseLeave += new System.EventHandler(this.closeBtn_MouseLeave);
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closeBtn_MouseDown);
            this.closeBtn.MouseEnter += new System.EventHandler(this.closeBtn_MouseEnter);
            // 
            // TrayMessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::PortablePersonality.Client.Properties.Resources.tray_bg;
            this.ClientSize = new System.Drawing.Size(250, 143);
            this.ControlBox = false;
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.trayLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrayMessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PortablePersonality";
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        #endregion

        #endregion
	}

	public class TrayMessage
	{
        #region Class Member Variables
        private int m_iTimeToShow;

		private TrayMessageForm m_form = null;
		private Mutex m_mutex = null;

        #endregion

        #region Constructors

        public TrayMessage()
		{
			m_form = new TrayMessageForm();
			m_mutex = new Mutex();
		}

        #endregion

        #region Member Classes and Methods

        private void WaitThread()
		{
			// A Mutex is owned by the thread that waits on it, so this thread both acquires and
			// releases it.
			m_mutex.WaitOne();
			System.Threading.Thread.Sleep(TimeToShow);
			// HideMsg blocks on Invoke until the UI thread runs it, and the mutex is held
			// meanwhile. A pop-up the user already closed needs no hide, and the UI thread may be
			// waiting on the mutex to show the next message.
			if(m_form.Visible)
				m_form.HideMsg();
			m_mutex.ReleaseMutex();
		}

		private void HideMsgThread()
		{
			m_mutex.WaitOne();
			m_form.HideMsg();
			m_mutex.ReleaseMutex();
		}

		public void DisplayTrayMsg(string msg, int milliseconds)
		{
			if(m_mutex.SafeWaitHandle.IsClosed)
				return;

			// A message that arrives while another is still visible is discarded, not queued.
			if(m_form.Visible) 
				return;

			m_form.Message = msg;
			// The wait thread reads this value after it acquires the mutex and sleeps for it, in
			// milliseconds.
			TimeToShow = milliseconds;
			
			m_mutex.WaitOne();
			m_form.ShowMsg();
			m_mutex.ReleaseMutex();

			// A new background thread is made per message. Its hide needs the UI thread, so it must
			// not keep the process alive once the main window has closed.
			Thread t = new Thread(new ThreadStart(WaitThread));
			t.Name = "Wait Thread";
			t.IsBackground = true;
			t.Start();
		}

        #endregion

        #region Accessors

        public int TimeToShow
        {
            get { return m_iTimeToShow; }
            set { m_iTimeToShow = value; }
        }
        #endregion
    }
}
