/*
 * A small tool window that drives a preview clock. While the check box is ticked, a half-second
 * timer pushes the current time into dateTimePicker1 and out through the set-date-time callback.
 * When the box is unticked, both pickers become editable, mirror each other, and report each edit
 * through the same callback. DateTime.MaxValue is sent when the box is ticked and on every close,
 * and the close callback fires only on a user close.
 */
namespace aktool
{
    using System;
    using System.Windows.Forms;

    using Calrato.Japan.Windows.AcControls;

    public partial class AKPreviewForm_Time : Form
    {
        /// <summary>
        /// Created in OnLoad, so it stays null until the form first loads.
        /// </summary>
        private Timer _timer;
        
        #region Delegate
        public delegate void CloseNotify();
        private CloseNotify _closeNotify;

        public delegate void SetDateTimeNotify(DateTime dateTime);
        private SetDateTimeNotify _setDatetimeNotify;
        #endregion

        /// <summary>
        /// Setting one picker from the other's handler fires the other's handler. With the flag
        /// set, that handler returns at once instead of copying the value back.
        /// </summary>
        private bool _buttonLock = false;

        public AKPreviewForm_Time(CloseNotify closeNotify, SetDateTimeNotify setDatetimeNotify)
        {
            InitializeComponent();
            _closeNotify = closeNotify;
            _setDatetimeNotify = setDatetimeNotify;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            checkBox1.Checked = true;
            
            dateTimePicker1.Enabled = false;
            dateTimePicker2.Enabled = false;

            _timer = new Timer();
            _timer.Interval = 500;
            _timer.Enabled = true;

            // Assigning dateTimePicker1 also fires its ValueChanged handler, which copies the
            // value into dateTimePicker2 and notifies. The next line then notifies again with a
            // fresh Now.
            _timer.Tick += new EventHandler((o, arg) => 
            {
                if (checkBox1.Checked)
                {
                    dateTimePicker1.Value = DateTime.Now;
                    _setDatetimeNotify(DateTime.Now);
                }
            });
            // A user close stops the timer, and showing the form again starts it.
            VisibleChanged += (o, arg) => { if (Visible) _timer.Start(); };
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
                // MaxValue is sent when live time resumes, and the next tick then sends the
                // current time.
                _setDatetimeNotify(DateTime.MaxValue);
            }
            else
            {
                dateTimePicker1.Enabled = true;
                dateTimePicker2.Enabled = true;
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            _setDatetimeNotify(DateTime.MaxValue);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                _closeNotify();
                // A user close only hides the form so it can be shown again. Owner must be set or
                // this throws. Any other close reason closes the form for real. The timer stops,
                // so the reset sent above is not overwritten while hidden.
                _timer.Stop();
                e.Cancel = true;
                Owner.Activate();
                this.Hide();
            }
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            if (_buttonLock)
                return;

            _buttonLock = true;
            dateTimePicker1.Value = (sender as DateTimePicker).Value;
            _setDatetimeNotify((sender as DateTimePicker).Value);
            _buttonLock = false;
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (_buttonLock)
                return;

            _buttonLock = true;
            dateTimePicker2.Value = (sender as DateTimePicker).Value;
            _setDatetimeNotify((sender as DateTimePicker).Value);
            _buttonLock = false;
        }

        /// <summary>
        /// Close raises OnFormClosing as a user close, so the form is hidden rather than disposed.
        /// </summary>
        private void button_Close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
