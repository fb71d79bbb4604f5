/*
 * Shows a tool window for one camera channel with eight pan/tilt arrows, zoom and focus buttons,
 * fourteen numbered preset buttons, an auto-pan button and a preset list. It does not move a
 * camera itself: each press, release or list choice is reported through the DirectionChange event.
 * The constructor fills the list, routes every picture box's MouseDown and MouseUp to two shared
 * handlers and loads each button's released image. Both handlers call SetImage, which swaps the
 * image and also maps the control's Name to a PTZDirection, so the Name is the only key.
 * _trigger_selectedindex_changed stops a preset button press from raising a second event when it
 * moves the list selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VideoClipBuilder.Common
{
    public partial class FormPTZControl : Form
    {
        /// <summary>
        /// Each value equals the Name the designer gives the matching picture box, and SetImage
        /// switches on Name. If a name and its constant drift apart, the box falls into SetImage's
        /// preset branch; for example, "pictureBox_NW2" would load "camNW2.gif" and report PRESET.
        /// </summary>
        private const string DIRECTION_NW = "pictureBox_NW";
        private const string DIRECTION_N = "pictureBox_N";
        private const string DIRECTION_NE = "pictureBox_NE";
        private const string DIRECTION_W = "pictureBox_W";
        private const string DIRECTION_E = "pictureBox_E";
        private const string DIRECTION_SW = "pictureBox_SW";
        private const string DIRECTION_S = "pictureBox_S";
        private const string DIRECTION_SE = "pictureBox_SE";
        private const string DIRECTION_ZoomPlus = "pictureBox_ZoomPlus";
        private const string DIRECTION_ZoomMinus = "pictureBox_ZoomMinus";
        private const string DIRECTION_FocusPlus = "pictureBox_FocusPlus";
        private const string DIRECTION_FocusMinus = "pictureBox_FocusMinus";

        /// <summary>
        /// This is a subfolder of Application.StartupPath that holds the button images.
        /// </summary>
        String FOLDER_IMAGES = "images";
        
        private String _source_path = String.Empty;
        /// <summary>
        /// This is -1 until the constructor stores the caller's channel. It is then copied
        /// unchanged into every event raised.
        /// </summary>
        private int _channel = -1;
        /// <summary>
        /// The keys run from 1 to 14 and match the preset button numbers and the list entries.
        /// </summary>
        private Dictionary<int, string> _preset_names = new Dictionary<int, string>();
        /// <summary>
        /// This is cleared only around the selection change made from pictureBox_MouseDown, so that
        /// change raises no list event.
        /// </summary>
        private bool _trigger_selectedindex_changed = true;
 
        /// <summary>
        /// SetImage returns UNKNOWN for a name it cannot map, and both mouse handlers then raise
        /// nothing. PRESET covers the numbered buttons and the auto-pan button alike.
        /// </summary>
        public enum PTZDirection
        {
            NW = 0,
            N,
            NE,
            W,
            E,
            SW,
            S,
            SE,
            UNKNOWN,
            ZOOM_PLUS,
            ZOOM_MINUS,
            FOCUS_PLUS,
            FOCUS_MINUS,
            PRESET
        };

        /// <summary>
        /// This is the payload of every DirectionChange event. Enable is true on press and false on
        /// release; Preset is the button or list number, or -1 for non-preset buttons and names
        /// whose suffix is not a number.
        /// </summary>
        public class DirectionChangedEventArgs : EventArgs
        {
            private int _channel;
            private PTZDirection _direction;
            private bool _enable;
            private int _preset;

            public int Channel
            {
                get { return _channel; }
                set { _channel = value; }
            }
            public PTZDirection Direction
            {
                get { return _direction; }
                set { _direction = value; }
            }
            public bool Enable
            {
                get { return _enable; }
                set { _enable = value; }
            }
            public int Preset
            {
                get { return _preset; }
                set { _preset = value; }
            }

            public DirectionChangedEventArgs()
                : base() 
            { }
        }

        public delegate void DirectionChangeDelegate(object sender, DirectionChangedEventArgs e);
        /// <summary>
        /// It is raised on the UI thread from the mouse and list handlers, and each raise is
        /// skipped when nothing is subscribed.
        /// </summary>
        public event DirectionChangeDelegate DirectionChange;

        public delegate void ToolBarClosingDelegate();

        /// <summary>
        /// preset_names may hold fewer than 14 entries, and the missing ones keep "No Description".
        /// Entries past the fourteenth are ignored. A null list throws at the Count check.
        /// </summary>
        public FormPTZControl(int channel, List<string> preset_names)
            : base()
        {
            InitializeComponent();

            _channel = channel;

            _source_path = Path.Combine(Application.StartupPath, FOLDER_IMAGES);

            // DropDownList limits the user to the fourteen listed entries, so SelectedIndex stays
            // within 0 to 13 once set.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;

            // Each list entry is the two-digit number plus the name. For example, if only two
            // names "Door" and "Gate" are passed, entries read "01 - Door", "02 - Gate", "03 - No
            // Description" and so on up to "14 - No Description".
            for (int i = 0; i < 14; i++)
            {
                _preset_names.Add(i + 1, "No Description");
                if (preset_names.Count > i)
                    _preset_names[i + 1] = preset_names[i];
                comboBox1.Items.Add((i + 1).ToString().PadLeft(2, '0') + " - " + _preset_names[i + 1]);
            }

            // The first entry is selected before the handler is attached, so building the form
            // raises no PRESET event.
            comboBox1.SelectedIndex = 0;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);

            // PressDown event handlers
            this.pictureBox_NW.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_N.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_NE.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_W.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_E.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_SW.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_S.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_SE.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_ZoomPlus.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_ZoomMinus.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_FocusPlus.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_FocusMinus.MouseDown += new MouseEventHandler(pictureBox_MouseDown);

            // PressUp event handlers
            this.pictureBox_NW.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_N.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_NE.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_W.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_E.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_SW.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_S.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_SE.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_ZoomPlus.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_ZoomMinus.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_FocusPlus.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_FocusMinus.MouseUp += new MouseEventHandler(pictureBox_MouseUp);

            // PressDown event handlers
            this.pictureBox_1.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_2.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_3.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_4.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_5.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_6.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_7.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_8.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_9.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_10.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_11.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_12.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_13.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_14.MouseDown += new MouseEventHandler(pictureBox_MouseDown);
            this.pictureBox_AutoPan.MouseDown += new MouseEventHandler(pictureBox_MouseDown);

            // PressUp event handlers
            this.pictureBox_1.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_2.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_3.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_4.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_5.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_6.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_7.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_8.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_9.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_10.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_11.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_12.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_13.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_14.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            this.pictureBox_AutoPan.MouseUp += new MouseEventHandler(pictureBox_MouseUp);
            
            // Each button starts with its released image; the returned direction is not needed
            // here.
            SetImage(pictureBox_NW, true);
            SetImage(pictureBox_N, true);
            SetImage(pictureBox_NE, true);
            SetImage(pictureBox_W, true);
            SetImage(pictureBox_E, true);
            SetImage(pictureBox_SW, true);
            SetImage(pictureBox_S, true);
            SetImage(pictureBox_SE, true);
            SetImage(pictureBox_ZoomPlus, true);
            SetImage(pictureBox_ZoomMinus, true);
            SetImage(pictureBox_FocusPlus, true);
            SetImage(pictureBox_FocusMinus, true);

            SetImage(pictureBox_1, true);
            SetImage(pictureBox_2, true);
            SetImage(pictureBox_3, true);
            SetImage(pictureBox_4, true);
            SetImage(pictureBox_5, true);
            SetImage(pictureBox_6, true);
            SetImage(pictureBox_7, true);
            SetImage(pictureBox_8, true);
            SetImage(pictureBox_9, true);
            SetImage(pictureBox_10, true);
            SetImage(pictureBox_11, true);
            SetImage(pictureBox_12, true);
            SetImage(pictureBox_13, true);
            SetImage(pictureBox_14, true);
            SetImage(pictureBox_AutoPan, true);
        }

        /// <summary>
        /// This reports a list choice as a preset press with Preset set to index plus one, so
        /// picking "05 - ..." at index 4 sends 5. Enable is always true, and no release event
        /// follows a list choice.
        /// </summary>
        void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DirectionChange != null && _trigger_selectedindex_changed)
            {
                DirectionChangedEventArgs args = new DirectionChangedEventArgs();
                args.Channel = _channel;
                args.Direction = PTZDirection.PRESET;
                args.Enable = true;
                args.Preset = comboBox1.SelectedIndex + 1;
                DirectionChange(this, args);    
            }
        }

        /// <summary>
        /// This passes up=false so the pressed "_d" image is shown, and it reports the press with
        /// Enable true.
        /// </summary>
        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox picture_box = (PictureBox)sender;
            PTZDirection direction = SetImage(picture_box, false);
            if (direction != PTZDirection.UNKNOWN)
            {
                // Preset buttons take their number from the name, so "pictureBox_7" gives 7. The
                // auto-pan button's suffix is not a number, so it gets -1, and every direction,
                // zoom or focus button also gets -1.
                int preset = direction == PTZDirection.PRESET ? GetSuffix(picture_box.Name, '_') : -1;

                if (direction == PTZDirection.PRESET)
                {
                    // The range check keeps the list index within its 0 to 13 entries, and it
                    // leaves the list untouched for the auto-pan button's -1.
                    if (preset > 0 && preset <= 14)
                    {
                        // The flag is cleared before the selection changes and restored after, so
                        // only the event below reports this press. Without it, subscribers would
                        // get a second PRESET event from the list handler.
                        _trigger_selectedindex_changed = false;
                        comboBox1.SelectedIndex = preset - 1;
                        _trigger_selectedindex_changed = true;
                    }
                }

                if (DirectionChange != null)
                {
                    DirectionChangedEventArgs args = new DirectionChangedEventArgs();
                    args.Channel = _channel;
                    args.Direction = direction;
                    args.Enable = true;
                    args.Preset = preset;
                    DirectionChange(this, args);
                }
            }
        }

        /// <summary>
        /// This restores the released image and reports the same direction with Enable false. A
        /// subscriber can pair it with the earlier press by Direction and Preset.
        /// </summary>
        private void pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            PictureBox picture_box = (PictureBox)sender;
            PTZDirection direction = SetImage(picture_box, true);
            if (direction != PTZDirection.UNKNOWN && DirectionChange != null)
            {
                DirectionChangedEventArgs args = new DirectionChangedEventArgs();
                args.Channel = _channel;
                args.Direction = direction;
                args.Enable = false;
                // The preset number is worked out again from the name, so it matches the number
                // sent on press.
                args.Preset = direction == PTZDirection.PRESET ? GetSuffix(picture_box.Name, '_') : -1;
                DirectionChange(this, args);
            }
        }

        /// <summary>
        /// The button's Name picks both the image file and the direction. The direction is returned
        /// whether or not the image file exists; up selects the released image and false the
        /// pressed one.
        /// </summary>
        private PTZDirection SetImage(PictureBox picture_box, bool up)
        {
            string extra = string.Empty;
            const string postfix = ".gif";
            string file = string.Empty;
            PTZDirection direction = PTZDirection.UNKNOWN;
            // Pressed images use the same base name with "_d", so the NW arrow swaps between
            // "nw.gif" and "nw_d.gif".
            if (!up)
                extra = "_d";
            switch (picture_box.Name)
            {
                case DIRECTION_NW:
                    file = "nw" + extra + postfix;
                    direction = PTZDirection.NW;
                    break;

                case DIRECTION_N:
                    file = "nn" + extra + postfix;
                    direction = PTZDirection.N;
                    break;

                case DIRECTION_NE:
                    file = "ne" + extra + postfix;
                    direction = PTZDirection.NE;
                    break;

                case DIRECTION_W:
                    file = "ww" + extra + postfix;
                    direction = PTZDirection.W;
                    break;

                case DIRECTION_E:
                    file = "ee" + extra + postfix;
                    direction = PTZDirection.E;
                    break;

                case DIRECTION_SW:
                    file = "sw" + extra + postfix;
                    direction = PTZDirection.SW;
                    break;

                case DIRECTION_S:
                    file = "ss" + extra + postfix;
                    direction = PTZDirection.S;
                    break;

                case DIRECTION_SE:
                    file = "se" + extra + postfix;
                    direction = PTZDirection.SE;
                    break;

                case DIRECTION_ZoomPlus:
                    file = "plus" + extra + postfix;
                    direction = PTZDirection.ZOOM_PLUS;
                    break;

                case DIRECTION_ZoomMinus:
                    file = "minus" + extra + postfix;
                    direction = PTZDirection.ZOOM_MINUS;
                    break;

                case DIRECTION_FocusPlus:
                    file = "plus" + extra + postfix;
                    direction = PTZDirection.FOCUS_PLUS;
                    break;

                case DIRECTION_FocusMinus:
                    file = "minus" + extra + postfix;
                    direction = PTZDirection.FOCUS_MINUS;
                    break;

                // Any other name with exactly one underscore counts as a preset button, so
                // "pictureBox_12" loads "cam12.gif" and "pictureBox_AutoPan" loads
                // "camAutoPan.gif". Names with no underscore or with several leave file empty and
                // direction UNKNOWN.
                default:
                {
                    string [] tokens = picture_box.Name.Split('_');
                    if (tokens.Length == 2)
                    {
                        file = "cam" + tokens[1] + extra + postfix;
                        direction = PTZDirection.PRESET;
                    }
                }
                break;
            }
            // An empty file means the name was not mapped, and then the button's look is left as
            // it is.
            if (!String.IsNullOrEmpty(file))
            {
                // When the image is missing, the background turns black and any earlier
                // BackgroundImage stays in place.
                if (File.Exists(Path.Combine(_source_path, file)))
                {
                    // The image it replaces is released, as FromFile holds its file open.
                    if (picture_box.BackgroundImage != null) picture_box.BackgroundImage.Dispose();
                    picture_box.BackgroundImage = Image.FromFile(Path.Combine(_source_path, file));
                    // The designer sets Stretch only on the preset boxes, so this line makes the
                    // arrow, zoom and focus images fill their boxes too.
                    picture_box.BackgroundImageLayout = ImageLayout.Stretch;
                }
                else
                    picture_box.BackColor = Color.Black;
            }
            return direction;
        }

        /// <summary>
        /// This returns the integer after the delimiter when the name splits into exactly two
        /// parts, and -1 otherwise. For example, "pictureBox_14" gives 14, "pictureBox_AutoPan"
        /// fails conversion and gives -1, and "a_b_3" gives -1 because it splits into three parts.
        /// </summary>
        private int GetSuffix(string name, char delimiter)
        {
            int result = -1;
            string[] tokens = name.Split(delimiter);
            if (tokens.Length == 2)
            {
                try
                {
                    result = Convert.ToInt32(tokens[1]);
                }
                catch (Exception)
                {
                    result = -1;
                }
            }
            return result;
        }

        private void buttonEditPresetName_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Not Implemented");
        }
    }
}
