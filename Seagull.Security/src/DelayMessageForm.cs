using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Seagull.Security.Properties;

namespace Seagull.Security
{
    /// <summary>
    /// This class creates a capability for specifiying a delay extent for a specific action
    /// </summary>
    public partial class DelayMessageForm : Form
    {
        /// <summary>
        /// Indicates that the delay is still running
        /// </summary>
        bool timeRunning;

        /// <summary>
        /// The timeout value in seconds
        /// </summary>
        Int32 _timeOut;

        /// <summary>
        /// A delay worker that is running in a background thread
        /// </summary>
        private BackgroundWorker delayWorker = new BackgroundWorker();

        /// <summary>
        /// The constructor for the delay message form
        /// </summary>
        /// <param name="timeout">The amount to delay in seconds</param>
        public DelayMessageForm(Int32 timeout)
        {
            InitializeComponent();
            Message.Text = String.Format(Resources.DelayMessage, timeout);
            Text = Resources.DelayTitle;

            pictureBox1.Image = new Bitmap(Resources.Warning_hires);

            delayWorker.DoWork += new DoWorkEventHandler(delayWorker_DoWork);
            delayWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delayWorker_RunWorkerCompleted);
            delayWorker.ProgressChanged += new ProgressChangedEventHandler(delayWorker_ProgressChanged);

            // We need to indicate to the system that it can send progress changed messages
            // to us.
            delayWorker.WorkerReportsProgress = true;
            
            this.Load += new EventHandler(DelayMessageForm_Load);
            // The worker reports 1 through timeout + 1. For a timeout of 5 that is six reports,
            // about six seconds, ending exactly at Maximum 6.
            progressBar1.Maximum = timeout + 1;
            _timeOut = timeout;
        }

        /// <summary>
        /// Starts off the timer when the form loads
        /// </summary>
        void DelayMessageForm_Load(object sender, EventArgs e)
        {
            // Spawn a task in the backgound and wait for it to complete
            delayWorker.RunWorkerAsync(_timeOut);

            // The worker starts on load, so the countdown begins only once the form is shown.
            this.UseWaitCursor = true;
        }

        /// <summary>
        /// Holds up the proceanings of the parent form by displaying the 
        /// delay and keeping the parent form inactive
        /// </summary>
        void delayWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            int seconds = 0;

            // Pop a message and force a timeout if it hasn't been dismissed
            timeRunning = true;

            // The first argument must be the timeout
            int timeout = (int)e.Argument;

            // Cast the sender object as the delayWorker object
            BackgroundWorker worker = sender as BackgroundWorker;

            // The loop runs timeout + 1 times, sleeping one second before each report. A timeout
            // of 0 still waits one second.
            while (seconds <= timeout)
            {
                Thread.Sleep(1000);

                // Counter the progress of the progres bar, delayWorker_ProgressChanged
                // gets called to handle the change in progress
                worker.ReportProgress(++seconds);
            }
        }

        /// <summary>
        /// Any completion closes the form. timeRunning is cleared only on an error or a normal
        /// finish.
        /// </summary>
        void delayWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (null != e.Error)
            {
                // there was an error
                timeRunning = false;
            }
            else if (!e.Cancelled)
            {
                // The time ended on its own
                timeRunning = false;
            }
            // Close the form
            Close();
        }

        /// <summary>
        /// Updates the progress bar
        /// </summary>
        void delayWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The value stays within range only while Maximum is at least timeout + 1.
            progressBar1.Value = e.ProgressPercentage;
        }
        /// <summary>
        /// Hides the form, then holds this thread, checking once a second, for as long as
        /// timeRunning stays true.
        /// </summary>
        void DelayMessageForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hide the form
            Hide();

            // Spinlock while the timeRunning variable is set false on a timeout or when the parent form popus this window 
            // closes and sets this variable to false
            while (timeRunning)
                Thread.Sleep(1000);
        }

    }
}
