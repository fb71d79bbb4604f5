/*
 * Shows the time-change dialog for a fixed start time, waits for its current-time label to
 * refresh, then picks a new time and applies it, expecting OK and that time back in NewDate.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static VideoClipBuilder.Common.Tests.DialogHelper;

namespace VideoClipBuilder.Common.Tests
{
    public class TimeChangeFormTests
    {
        [Fact]
        public void AnEditedTimeComesBackAfterApply()
        {
            using (TimeChangeForm form = new TimeChangeForm(new DateTime(2020, 1, 2, 3, 4, 5)))
            {
                form.Show();
                Label dvr_time = Find<Label>(form, "labelDVRCurrent");
                string before = dvr_time.Text;
                // Waits until the label differs from its first text, so the date check reads text
                // the form set after showing.
                Assert.True(RunUntil(() => dvr_time.Text != before));
                Assert.StartsWith(new DateTime(2020, 1, 2).ToShortDateString(), dvr_time.Text);

                Find<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2021, 5, 6, 7, 8, 9);
                Find<Button>(form, "buttonApply").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // The range accepts a NewDate up to ten seconds past the picked value.
                Assert.InRange(form.NewDate, new DateTime(2021, 5, 6, 7, 8, 9), new DateTime(2021, 5, 6, 7, 8, 19));
            }
        }
    }
}
