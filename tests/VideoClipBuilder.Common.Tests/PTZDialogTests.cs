/*
 * Drives two PTZ dialogs as a user would, through DialogHelper. PTZForm is shown type lists and
 * checked on which type's settings it returns, whether it reports a change, and when Save is
 * enabled. FormPTZControl has its buttons pressed and released and its preset list changed, and
 * the DirectionChange events it raises are compared in order.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Xunit;
using static VideoClipBuilder.Common.Tests.DialogHelper;

namespace VideoClipBuilder.Common.Tests
{
    public class PTZDialogTests
    {
        /// <summary>
        /// StopBit alternates with the index: 1 gives 2, 2 gives 1, 3 gives 2. Together with the
        /// other distinct fields, this makes each type's settings differ, so picking the wrong type
        /// fails the comparison.
        /// </summary>
        private static PTZCameraTypeParameters Type(int index, string name, int id, int port, int baud, int data_bit, Parity parity, int speeds, int default_speed)
        {
            PTZCameraTypeParameters p = new PTZCameraTypeParameters();
            p.Index = index;
            p.Name = name;
            p.PTZid = id;
            p.CommPort = port;
            p.BaudRate = baud;
            p.DataBit = data_bit;
            p.StopBit = index % 2 + 1;
            p.Parity = parity;
            p.PanTiltSpeeds = speeds;
            p.DefaultPanTiltSpeed = default_speed;
            p.FocusZoomSpeeds = speeds;
            p.DefaultFocusZoomSpeed = default_speed;
            return p;
        }

        private static object[] Settings(PTZCameraTypeParameters p)
        {
            // The settings are flattened into an array so Assert.Equal compares them field by
            // field. The auto-pan fields, which Type never sets, are included.
            return new object[] { p.Index, p.Name, p.PTZid, p.CommPort, p.BaudRate, p.DataBit, p.StopBit, p.Parity,
                p.PanTiltSpeeds, p.DefaultPanTiltSpeed, p.FocusZoomSpeeds, p.DefaultFocusZoomSpeed, p.AutoPanSpeeds, p.DefaultAutoPanSpeed };
        }

        [Fact]
        public void PTZForm_OpensOnTheFirstTypeAndReturnsTheSelectedTypesSettings()
        {
            string[] names = { "Pelco D", "Pelco P", "Kalatel", "Vicon" };
            List<PTZCameraTypeParameters> types = new List<PTZCameraTypeParameters>
            {
                Type(1, names[0], 5, 2, 4800, 8, Parity.None, 0, 0),
                Type(2, names[1], 12, 3, 9600, 7, Parity.Even, 8, 3),
                Type(3, names[2], 1, 1, 2400, 8, Parity.Odd, 8, 0),
                Type(4, names[3], 998, 18, 19200, 8, Parity.Mark, 4, 4),
            };
            using (PTZForm form = new PTZForm(names, types))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(Settings(types[0]), Settings(form.GetPTZInformation()));
                Assert.False(form.PTZInfoChanged);

                Find<ComboBox>(form, "comboBoxPTZTypes").SelectedIndex = 1;
                Assert.Equal(Settings(types[1]), Settings(form.GetPTZInformation()));
                Assert.True(form.PTZInfoChanged);

                Find<ComboBox>(form, "comboBoxPTZTypes").SelectedIndex = 2;
                Assert.Equal(Settings(types[2]), Settings(form.GetPTZInformation()));
            }
            // Four names but only two parameter sets, so names 3 and 4 have no settings.
            using (PTZForm form = new PTZForm(names, types.GetRange(0, 2)))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(Settings(types[0]), Settings(form.GetPTZInformation()));

                // Choosing a name that has no parameter set disables Save, and choosing one that
                // has a set enables it again.
                Find<ComboBox>(form, "comboBoxPTZTypes").SelectedIndex = 3;
                Assert.False(Find<Button>(form, "buttonSave").Enabled);
                Find<ComboBox>(form, "comboBoxPTZTypes").SelectedIndex = 1;
                Assert.True(Find<Button>(form, "buttonSave").Enabled);
                Assert.Equal(Settings(types[1]), Settings(form.GetPTZInformation()));
            }
        }

        [Fact]
        public void FormPTZControl_ReportsPressesReleasesAndPresets()
        {
            List<FormPTZControl.DirectionChangedEventArgs> events = new List<FormPTZControl.DirectionChangedEventArgs>();
            using (FormPTZControl form = new FormPTZControl(2, new List<string> { "Door" }))
            {
                form.DirectionChange += (sender, e) => events.Add(e);
                form.Show();
                Application.DoEvents();

                // Each picture box gets a press and then a release. pictureBox_5 is preset 5,
                // which also moves the preset list to index 4.
                foreach (string name in new[] { "pictureBox_NE", "pictureBox_ZoomPlus", "pictureBox_FocusMinus", "pictureBox_5" })
                {
                    Mouse(Find<PictureBox>(form, name), "OnMouseDown");
                    Mouse(Find<PictureBox>(form, name), "OnMouseUp");
                }
                ComboBox presets = Find<ComboBox>(form, "comboBox1");
                Assert.Equal(4, presets.SelectedIndex);
                // Preset entries join a two-digit number with the given name, so the first name,
                // "Door", becomes "01 - Door".
                Assert.Equal("01 - Door", presets.Items[0]);
                // Choosing index 7 reports preset 8 as pressed, with no release after it.
                presets.SelectedIndex = 7;
            }

            // The expected events appear in the order pressed. Non-preset buttons carry preset -1.
            Assert.Equal(new[]
            {
                "NE True -1", "NE False -1", "ZOOM_PLUS True -1", "ZOOM_PLUS False -1", "FOCUS_MINUS True -1", "FOCUS_MINUS False -1",
                "PRESET True 5", "PRESET False 5", "PRESET True 8",
            }, events.ConvertAll(e => e.Direction + " " + e.Enable + " " + e.Preset));
            // Every event carries the channel given to the constructor, here 2.
            Assert.All(events, e => Assert.Equal(2, e.Channel));
        }
    }
}
