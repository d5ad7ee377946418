/*
 * Shows a borderless month calendar that closes when it loses focus and reports a date only on a
 * double click. Each press compares its tick count and formatted date with the previous press. A
 * match passes the date as MM/dd/yyyy to DateSelected and then closes the form.
 */
namespace SurferBuddy
{
    public class DatePicker : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MonthCalendar monthCalendar1;
        public DatePicker()
        {
            InitializeComponent();
            // Together with the empty last date, this keeps the first press from completing a
            // double click.
            lastClickTick = System.Environment.TickCount - System.Windows.Forms.SystemInformation.DoubleClickTime;
            lastClickDate = "";
        }
        private void DatePicker_Deactivate(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void monthCalendar1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.MonthCalendar calendar = (System.Windows.Forms.MonthCalendar)sender;
            int nowClick = System.Environment.TickCount;
            string selectedDate = calendar.SelectionStart.ToString("MM/dd/yyyy");
            // For example, with a 500 ms limit, two presses on the same day 300 ms apart select
            // that day.
            if ((nowClick - lastClickTick) <= System.Windows.Forms.SystemInformation.DoubleClickTime && selectedDate == lastClickDate)
            {
                this.DateSelected(selectedDate);
                this.Close();
                return;
            }
            base.OnMouseDown(e);
            // These values are saved only when no double click was completed.
            lastClickTick = nowClick;
            lastClickDate = selectedDate;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.monthCalendar1 = new System.Windows.Forms.MonthCalendar();
            this.SuspendLayout();
            // 
            // monthCalendar1
            // 
            this.monthCalendar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monthCalendar1.Location = new System.Drawing.Point(0, 0);
            this.monthCalendar1.MaxSelectionCount = 1;
            this.monthCalendar1.Name = "monthCalendar1";
            this.monthCalendar1.TabIndex = 0;
            this.monthCalendar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.monthCalendar1_MouseDown);
            // 
            // DatePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(227, 162);
            this.Controls.Add(this.monthCalendar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DatePicker";
            this.Text = "DatePicker";
            this.Deactivate += new System.EventHandler(this.DatePicker_Deactivate);
            this.ResumeLayout(false);
        }

        public delegate void StringDelegate(string arg);

        public DatePicker.StringDelegate DateSelected;
        private string lastClickDate;
        private int lastClickTick;
    }
}
