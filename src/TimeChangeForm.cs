/*
 * Lets the user pick a new date and time for a DVR clock while both clocks keep running. The DVR
 * time and the editable time are kept as offsets from the local clock. A half-second timer adds
 * those offsets to DateTime.Now and pushes the results into the label, the calendar and the time
 * picker. Edits in the calendar or picker become a new editable offset, and Apply returns local
 * time plus that offset in NewDate.
 */
using System;
using System.Windows.Forms;

namespace VideoClipBuilder.Common
{
    public partial class TimeChangeForm : Form
    {
        private TimeSpan _ts_dvr_current;
        private TimeSpan _ts_editable_date;
        private Timer _t = new Timer();
        private object _value_changing = new object();
        private bool _set_new_date = false;
        private DateTime _editable_date = new DateTime();

        public DateTime NewDate { get; set; }

        public TimeChangeForm(DateTime current_date_time)
        {
            InitializeComponent();

            NewDate = new DateTime();

            monthCalendar1.MaxSelectionCount = 1;
            Shown += new EventHandler(TimeChangeForm_Shown);
            // However the dialog closes, the clock stops; Shown starts it again.
            FormClosed += delegate { _t.Stop(); };
            dateTimePicker1.ValueChanged += new EventHandler(dateTimePicker1_ValueChanged);
            monthCalendar1.DateChanged += new DateRangeEventHandler(monthCalendar1_DateChanged);

            _editable_date = current_date_time;
            // Keeping offsets instead of fixed times lets both clocks advance. For example,
            // 10:00:00 passed in while local time is 09:58:00 gives +2 minutes, so each tick shows
            // local time plus 2 minutes.
            _ts_dvr_current = current_date_time.Subtract(DateTime.Now);
            _ts_editable_date = _editable_date.Subtract(DateTime.Now);
        }

        void monthCalendar1_DateChanged(object sender, DateRangeEventArgs e)
        {
            lock (_value_changing)
            {
                // While a tick is writing to the controls, _set_new_date is false, so the calendar
                // change made by the tick is not taken as a user choice. The time of day comes
                // from the picker.
                if (_set_new_date)
                {
                    _editable_date = 
                        new DateTime(e.Start.Year, e.Start.Month, e.Start.Day, dateTimePicker1.Value.Hour, dateTimePicker1.Value.Minute, dateTimePicker1.Value.Second);
                    _ts_editable_date = _editable_date.Subtract(DateTime.Now);
                }
            }
        }

        void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            lock (_value_changing)
            {
                if (_set_new_date)
                {
                    _editable_date = dateTimePicker1.Value;
                    _ts_editable_date = _editable_date.Subtract(DateTime.Now);
                }
            }
        }

        private void TimeChangeForm_Shown(object sender, EventArgs e)
        {
            _t.Interval = 500;
            _t.Tick += new EventHandler(_t_Tick);
            _t.Start();
        }

        private void _t_Tick(object sender, EventArgs e)
        {
            // The Forms timer and the handlers run on the UI thread, and the monitor is reentrant,
            // so handlers fired by the assignments below still enter the lock. The flag is what
            // mutes them.
            if (System.Threading.Monitor.TryEnter(_value_changing))
            {
                _set_new_date = false;
                var date_DVR = DateTime.Now.Add(_ts_dvr_current);
                labelDVRCurrent.Text = date_DVR.ToString();

                var date_ed = DateTime.Now.Add(_ts_editable_date);
                monthCalendar1.SelectionStart = date_ed;
                dateTimePicker1.Value = date_ed;

                _set_new_date = true;

                System.Threading.Monitor.Exit(_value_changing);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _t.Stop();
            this.DialogResult = DialogResult.Cancel;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            _t.Stop();
            // This is computed at click time, so the result includes the seconds that passed since
            // the last edit.
            NewDate = DateTime.Now.Add(_ts_editable_date);
            this.DialogResult = DialogResult.OK;
        }
    }
}
