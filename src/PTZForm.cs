/*
 * A settings dialog for a pan/tilt/zoom camera: it lists camera types, fills serial-port and speed
 * drop-downs, and copies one per-type parameter record into them. The constructor snapshots the
 * records into an array indexed in step with the type list, then InitializePTZUI fills every combo
 * with fixed choices and applies the first type's record through UpdatePTZUI. The Tag on the type
 * combo is a boolean guard that UpdatePTZUI closes while it sets the type selection itself, so the
 * reload handler does not re-enter. Change handlers are attached only after the defaults are set,
 * so filling the form does not raise PTZInfoChanged. GetPTZInformation reads the current
 * selections back into a new record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;


namespace VideoClipBuilder.Common
{
    public class PTZForm : Form
    {

        //Member properties

        private Panel panel1;
        private ComboBox comboBoxPTZId;
        private ComboBox comboBoxPTZTypes;
        private GroupBox groupBoxPTZSpeedSettings;
        private Label label19;
        private Label label18;
        private Label label17;
        private ComboBox comboBoxPTZSpeedAP;
        private ComboBox comboBoxPTZSpeedFZ;
        private ComboBox comboBoxPTZSpeedPT;
        private GroupBox groupBoxCommSettings;
        private ComboBox comboBoxPTZDataBit;
        private ComboBox comboBoxPTZParity;
        private ComboBox comboBoxPTZStopBit;
        private ComboBox comboBoxPTZBaud;
        private ComboBox comboBoxPTZCommPort;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label11;
        private Label label10;
        private Button buttonCancel;
        private Button buttonSave;
        /// <summary>
        /// Set by any SelectedIndexChanged on a monitored combo once handlers are wired; the form
        /// itself never clears it.
        /// </summary>
        private bool _ptz_info_changed = false;

        //Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        //Public properties
        public bool PTZInfoChanged
        {
            get { return _ptz_info_changed; }
            // The setter lets a caller reset the flag, for example after applying its own values
            // through SetPTZInformation, since those programmatic selections also set it.
            set { _ptz_info_changed = value; }
        }

        //Initialize components
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxPTZId = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZTypes = new System.Windows.Forms.ComboBox();
            this.groupBoxPTZSpeedSettings = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxPTZSpeedAP = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZSpeedFZ = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZSpeedPT = new System.Windows.Forms.ComboBox();
            this.groupBoxCommSettings = new System.Windows.Forms.GroupBox();
            this.comboBoxPTZDataBit = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZParity = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZStopBit = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZBaud = new System.Windows.Forms.ComboBox();
            this.comboBoxPTZCommPort = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBoxPTZSpeedSettings.SuspendLayout();
            this.groupBoxCommSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxPTZId);
            this.panel1.Controls.Add(this.comboBoxPTZTypes);
            this.panel1.Controls.Add(this.groupBoxPTZSpeedSettings);
            this.panel1.Controls.Add(this.groupBoxCommSettings);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(378, 330);
            this.panel1.TabIndex = 0;
            // 
            // comboBoxPTZId
            // 
            this.comboBoxPTZId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZId.FormattingEnabled = true;
            this.comboBoxPTZId.Location = new System.Drawing.Point(124, 55);
            this.comboBoxPTZId.Name = "comboBoxPTZId";
            this.comboBoxPTZId.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZId.TabIndex = 14;
            // 
            // comboBoxPTZTypes
            // 
            this.comboBoxPTZTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZTypes.FormattingEnabled = true;
            this.comboBoxPTZTypes.Location = new System.Drawing.Point(124, 15);
            this.comboBoxPTZTypes.Name = "comboBoxPTZTypes";
            this.comboBoxPTZTypes.Size = new System.Drawing.Size(222, 21);
            this.comboBoxPTZTypes.TabIndex = 13;
            // 
            // groupBoxPTZSpeedSettings
            // 
            this.groupBoxPTZSpeedSettings.Controls.Add(this.label19);
            this.groupBoxPTZSpeedSettings.Controls.Add(this.label18);
            this.groupBoxPTZSpeedSettings.Controls.Add(this.label17);
            this.groupBoxPTZSpeedSettings.Controls.Add(this.comboBoxPTZSpeedAP);
            this.groupBoxPTZSpeedSettings.Controls.Add(this.comboBoxPTZSpeedFZ);
            this.groupBoxPTZSpeedSettings.Controls.Add(this.comboBoxPTZSpeedPT);
            this.groupBoxPTZSpeedSettings.Location = new System.Drawing.Point(17, 246);
            this.groupBoxPTZSpeedSettings.Name = "groupBoxPTZSpeedSettings";
            this.groupBoxPTZSpeedSettings.Size = new System.Drawing.Size(346, 75);
            this.groupBoxPTZSpeedSettings.TabIndex = 12;
            this.groupBoxPTZSpeedSettings.TabStop = false;
            this.groupBoxPTZSpeedSettings.Text = "PTZ Speed Settings";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(239, 35);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(51, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "Auto Pan";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(115, 35);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(68, 13);
            this.label18.TabIndex = 10;
            this.label18.Text = "Focus/Zoom";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(9, 35);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 9;
            this.label17.Text = "Pan/Tilt";
            // 
            // comboBoxPTZSpeedAP
            // 
            this.comboBoxPTZSpeedAP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZSpeedAP.FormattingEnabled = true;
            this.comboBoxPTZSpeedAP.Location = new System.Drawing.Point(296, 32);
            this.comboBoxPTZSpeedAP.Name = "comboBoxPTZSpeedAP";
            this.comboBoxPTZSpeedAP.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZSpeedAP.TabIndex = 8;
            // 
            // comboBoxPTZSpeedFZ
            // 
            this.comboBoxPTZSpeedFZ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZSpeedFZ.FormattingEnabled = true;
            this.comboBoxPTZSpeedFZ.Location = new System.Drawing.Point(189, 32);
            this.comboBoxPTZSpeedFZ.Name = "comboBoxPTZSpeedFZ";
            this.comboBoxPTZSpeedFZ.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZSpeedFZ.TabIndex = 7;
            // 
            // comboBoxPTZSpeedPT
            // 
            this.comboBoxPTZSpeedPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZSpeedPT.FormattingEnabled = true;
            this.comboBoxPTZSpeedPT.Location = new System.Drawing.Point(60, 32);
            this.comboBoxPTZSpeedPT.Name = "comboBoxPTZSpeedPT";
            this.comboBoxPTZSpeedPT.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZSpeedPT.TabIndex = 6;
            // 
            // groupBoxCommSettings
            // 
            this.groupBoxCommSettings.Controls.Add(this.comboBoxPTZDataBit);
            this.groupBoxCommSettings.Controls.Add(this.comboBoxPTZParity);
            this.groupBoxCommSettings.Controls.Add(this.comboBoxPTZStopBit);
            this.groupBoxCommSettings.Controls.Add(this.comboBoxPTZBaud);
            this.groupBoxCommSettings.Controls.Add(this.comboBoxPTZCommPort);
            this.groupBoxCommSettings.Controls.Add(this.label16);
            this.groupBoxCommSettings.Controls.Add(this.label15);
            this.groupBoxCommSettings.Controls.Add(this.label14);
            this.groupBoxCommSettings.Controls.Add(this.label13);
            this.groupBoxCommSettings.Controls.Add(this.label12);
            this.groupBoxCommSettings.Location = new System.Drawing.Point(17, 103);
            this.groupBoxCommSettings.Name = "groupBoxCommSettings";
            this.groupBoxCommSettings.Size = new System.Drawing.Size(346, 122);
            this.groupBoxCommSettings.TabIndex = 11;
            this.groupBoxCommSettings.TabStop = false;
            this.groupBoxCommSettings.Text = "Communication Settings";
            // 
            // comboBoxPTZDataBit
            // 
            this.comboBoxPTZDataBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZDataBit.FormattingEnabled = true;
            this.comboBoxPTZDataBit.Location = new System.Drawing.Point(73, 83);
            this.comboBoxPTZDataBit.Name = "comboBoxPTZDataBit";
            this.comboBoxPTZDataBit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZDataBit.TabIndex = 9;
            // 
            // comboBoxPTZParity
            // 
            this.comboBoxPTZParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZParity.FormattingEnabled = true;
            this.comboBoxPTZParity.Location = new System.Drawing.Point(232, 56);
            this.comboBoxPTZParity.Name = "comboBoxPTZParity";
            this.comboBoxPTZParity.Size = new System.Drawing.Size(75, 21);
            this.comboBoxPTZParity.TabIndex = 8;
            // 
            // comboBoxPTZStopBit
            // 
            this.comboBoxPTZStopBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZStopBit.FormattingEnabled = true;
            this.comboBoxPTZStopBit.Location = new System.Drawing.Point(73, 56);
            this.comboBoxPTZStopBit.Name = "comboBoxPTZStopBit";
            this.comboBoxPTZStopBit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZStopBit.TabIndex = 7;
            // 
            // comboBoxPTZBaud
            // 
            this.comboBoxPTZBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZBaud.FormattingEnabled = true;
            this.comboBoxPTZBaud.Location = new System.Drawing.Point(232, 29);
            this.comboBoxPTZBaud.Name = "comboBoxPTZBaud";
            this.comboBoxPTZBaud.Size = new System.Drawing.Size(75, 21);
            this.comboBoxPTZBaud.TabIndex = 6;
            // 
            // comboBoxPTZCommPort
            // 
            this.comboBoxPTZCommPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPTZCommPort.FormattingEnabled = true;
            this.comboBoxPTZCommPort.Location = new System.Drawing.Point(73, 29);
            this.comboBoxPTZCommPort.Name = "comboBoxPTZCommPort";
            this.comboBoxPTZCommPort.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPTZCommPort.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(193, 59);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(33, 13);
            this.label16.TabIndex = 4;
            this.label16.Text = "Parity";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(9, 59);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(44, 13);
            this.label15.TabIndex = 3;
            this.label15.Text = "Stop Bit";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 89);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(45, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Data Bit";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(194, 32);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(32, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "Baud";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Comm Port";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(14, 58);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Camera ID#";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(14, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(94, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "PTZ Camera Type";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(304, 343);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(67, 28);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(231, 343);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(67, 28);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(buttonSave_Click);
            // 
            // PTZForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 383);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PTZForm";
            this.Text = "PTZForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxPTZSpeedSettings.ResumeLayout(false);
            this.groupBoxPTZSpeedSettings.PerformLayout();
            this.groupBoxCommSettings.ResumeLayout(false);
            this.groupBoxCommSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        //Member variables
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Position i holds the record for the type at position i of comboBoxPTZTypes; lookups in
        /// InitializePTZUI and the type handler rely on that pairing.
        /// </summary>
        PTZCameraTypeParameters[] _type_info = new PTZCameraTypeParameters[0];

        //Constructor
        public PTZForm(string[] types, List<PTZCameraTypeParameters> type_info)
        {
            // Must run first: InitializePTZUI writes to the controls this creates.
            InitializeComponent();
            // Copying into an array means later adds or removes on the caller's list do not change
            // what the form indexes.
            _type_info = new PTZCameraTypeParameters[type_info.Count];
            type_info.CopyTo(_type_info);
            InitializePTZUI(types, _type_info);
        }

        //Initialize the PTZ UI elements
        private void InitializePTZUI(string[] types, PTZCameraTypeParameters[] type_info)
        {
            _type_info = type_info;

            // Guard open: the type handler reloads settings while this is true.
            comboBoxPTZTypes.Tag = true;

            //clear ui controls
            comboBoxPTZBaud.Items.Clear();
            comboBoxPTZCommPort.Items.Clear();
            comboBoxPTZDataBit.Items.Clear();
            comboBoxPTZId.Items.Clear();
            comboBoxPTZParity.Items.Clear();
            comboBoxPTZSpeedAP.Items.Clear();
            comboBoxPTZSpeedFZ.Items.Clear();
            comboBoxPTZSpeedPT.Items.Clear();
            comboBoxPTZStopBit.Items.Clear();
            comboBoxPTZTypes.Items.Clear();

            //disable pan/tilt, auto pan, focus/zoom combo options for now
            comboBoxPTZSpeedPT.Enabled = false;
            comboBoxPTZSpeedAP.Enabled = false;
            comboBoxPTZSpeedFZ.Enabled = false;

            // With no types every combo stays empty and no change handlers are attached.
            if (types.Length > 0)
            {
                //Camera ID combobox
                for (int i = 1; i < 999; i++)
                {
                    comboBoxPTZId.Items.Add(i);
                }
                comboBoxPTZId.SelectedIndex = 0;

                //Camera type combobox
                for (int i = 0; i < types.Length; i++)
                {
                    comboBoxPTZTypes.Items.Add(types[i]);
                }
                comboBoxPTZTypes.SelectedIndex = 0;

                //Comm port combobox
                for (int i = 1; i < 19; i++)
                {
                    comboBoxPTZCommPort.Items.Add(i);
                }
                comboBoxPTZCommPort.SelectedIndex = 0;

                //Baud combobox
                comboBoxPTZBaud.Items.Add(2400);
                comboBoxPTZBaud.Items.Add(4800);
                comboBoxPTZBaud.Items.Add(9600);
                comboBoxPTZBaud.Items.Add(19200);
                comboBoxPTZBaud.SelectedIndex = 0;

                //Data Bit combobox
                comboBoxPTZDataBit.Items.Add(7);
                comboBoxPTZDataBit.Items.Add(8);
                // Index 1 selects 8 data bits.
                comboBoxPTZDataBit.SelectedIndex = 1;

                //Parity combobox
                comboBoxPTZParity.Items.Add(Parity.Even.ToString());
                comboBoxPTZParity.Items.Add(Parity.Mark.ToString());
                comboBoxPTZParity.Items.Add(Parity.None.ToString());
                comboBoxPTZParity.Items.Add(Parity.Odd.ToString());
                comboBoxPTZParity.Items.Add(Parity.Space.ToString());
                // Index 2 is "None" in the order added above.
                comboBoxPTZParity.SelectedIndex = 2;

                //Stop Bit combobox
                comboBoxPTZStopBit.Items.Add(1);
                comboBoxPTZStopBit.Items.Add(2);
                comboBoxPTZStopBit.SelectedIndex = 0;

                // The type names and records may differ in count, so a record is applied only when
                // one exists at the selected position.
                if (comboBoxPTZTypes.SelectedIndex > -1 && comboBoxPTZTypes.SelectedIndex < type_info.Length)
                {
                    UpdatePTZUI(type_info[comboBoxPTZTypes.SelectedIndex]);
                }

                // Wired after all defaults and UpdatePTZUI, so the initial fill leaves the change
                // flag false.
                comboBoxPTZBaud.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZCommPort.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZDataBit.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZId.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZParity.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZSpeedAP.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZSpeedFZ.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZSpeedPT.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZStopBit.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                comboBoxPTZTypes.SelectedIndexChanged += new EventHandler(comboBox_change_monitor_SelectedIndexChanged);
                // Attached after the change monitor, so a type change marks the form changed
                // before the record for the new type is loaded.
                comboBoxPTZTypes.SelectedIndexChanged += new EventHandler(comboBoxPTZTypes_SelectedIndexChanged);
            }
            else
            {
            }
        }

        private void comboBox_change_monitor_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ptz_info_changed = true;
        }

        /// <summary>
        /// Public method to set the ptz info from an external form
        /// </summary>
        public void SetPTZInformation(PTZCameraTypeParameters type_info)
        {
            // Passing null disables the comm, speed and ID controls and the Save button.
            UpdatePTZUI(type_info);
        }

        /// <summary>
        /// Public method to polling the ptz camera parameters from the ui, to be called by an other external form
        /// </summary>
        public PTZCameraTypeParameters GetPTZInformation()
        {
            PTZCameraTypeParameters type_params = new PTZCameraTypeParameters();

            // Items were added as boxed ints, so unboxing with (int) matches the stored type.
            type_params.BaudRate = (int)comboBoxPTZBaud.SelectedItem;
            type_params.CommPort = (int)comboBoxPTZCommPort.SelectedItem;
            type_params.DataBit = (int)comboBoxPTZDataBit.SelectedItem;
            // Index is one-based: the third type in the list gives 3, matching UpdatePTZUI's Index
            // - 1.
            type_params.Index = comboBoxPTZTypes.SelectedIndex + 1;
            type_params.StopBit = (int)comboBoxPTZStopBit.SelectedItem;
            type_params.PTZid = (int)comboBoxPTZId.SelectedItem;
            type_params.Name = (string)comboBoxPTZTypes.SelectedItem;
            type_params.Parity = (Parity)Enum.Parse(typeof(Parity), (string)comboBoxPTZParity.SelectedItem);

            // A speed combo with no items leaves that record's speed count and default untouched.
            if (comboBoxPTZSpeedPT.Items.Count > 0)
            {
                // The number of items equals the speed count, because the list holds the values 1
                // through max. A default speed of 0 leaves no item selected and reads back as 0.
                type_params.PanTiltSpeeds= comboBoxPTZSpeedPT.Items.Count;
                type_params.DefaultPanTiltSpeed = (int?)comboBoxPTZSpeedPT.SelectedItem ?? 0;
            }

            if (comboBoxPTZSpeedFZ.Items.Count > 0)
            {
                type_params.FocusZoomSpeeds = comboBoxPTZSpeedFZ.Items.Count;
                type_params.DefaultFocusZoomSpeed = (int?)comboBoxPTZSpeedFZ.SelectedItem ?? 0;
            }

            if (comboBoxPTZSpeedAP.Items.Count > 0)
            {
                type_params.AutoPanSpeeds = comboBoxPTZSpeedAP.Items.Count;
                type_params.DefaultAutoPanSpeed = (int?)comboBoxPTZSpeedAP.SelectedItem ?? 0;
            }

            return type_params;
        }

        /// <summary>
        /// Applies one record to the controls; a null record instead disables everything except the
        /// type selector, so another type can still be chosen.
        /// </summary>
        private void UpdatePTZUI(PTZCameraTypeParameters type_info)
        {
            if (type_info != null)
            {
                groupBoxCommSettings.Enabled = true;
                groupBoxPTZSpeedSettings.Enabled = true;
                comboBoxPTZId.Enabled = true;
                buttonSave.Enabled = true;

                // Closes the guard so setting SelectedIndex below does not fire a reload of the
                // same or another record.
                comboBoxPTZTypes.Tag = false;

                // An Index of 0 gives -1 and clears the type selection; an Index above the type
                // count throws ArgumentOutOfRangeException.
                comboBoxPTZTypes.SelectedIndex = type_info.Index - 1;
                UpdatePTZSpeedsComboBox(comboBoxPTZSpeedPT, type_info.PanTiltSpeeds,type_info.DefaultPanTiltSpeed);
                UpdatePTZSpeedsComboBox(comboBoxPTZSpeedFZ, type_info.FocusZoomSpeeds, type_info.DefaultFocusZoomSpeed);
                UpdatePTZSpeedsComboBox(comboBoxPTZSpeedAP, type_info.AutoPanSpeeds, type_info.DefaultAutoPanSpeed);
                comboBoxPTZBaud.SelectedItem = type_info.BaudRate;
                comboBoxPTZDataBit.SelectedItem = type_info.DataBit;
                comboBoxPTZParity.SelectedItem = type_info.Parity.ToString();
                comboBoxPTZStopBit.SelectedItem = type_info.StopBit;
                comboBoxPTZId.SelectedItem = type_info.PTZid;
                // SelectedItem is matched by value equality against the boxed ints in each list.
                comboBoxPTZCommPort.SelectedItem = type_info.CommPort;

                // Reopened so later selections by the user reload settings.
                comboBoxPTZTypes.Tag = true;
            }
            else
            {
                groupBoxCommSettings.Enabled = false;
                groupBoxPTZSpeedSettings.Enabled = false;
                comboBoxPTZId.Enabled = false;
                buttonSave.Enabled = false;
            }
        }

        /// <summary>
        /// Fills cb with speeds 1 through max and selects the default. For max 8 and setting 3,
        /// items 1 to 8 are added and index 2 (value 3) is selected. A max of 0 leaves the list
        /// empty; a setting of 0 leaves it disabled with nothing selected; a setting above max
        /// throws.
        /// </summary>
        private void UpdatePTZSpeedsComboBox(ComboBox cb, int max, int setting)
        {
            // Clearing drops any earlier selection, which counts as a change once monitors are
            // wired.
            cb.Items.Clear();
            cb.Enabled = false;
            for (int i = 1; i <= max; i++)
            {
                cb.Items.Add(i);
            }
            if (setting > 0)
            {
                cb.Enabled = true;
                cb.SelectedIndex = setting - 1;
            }
        }

        private void comboBoxPTZTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads defaults only for selections made while the guard in Tag is true, meaning
            // selections not made by UpdatePTZUI itself. A type without parameters disables the settings.
            if ((bool)comboBoxPTZTypes.Tag)
            {
                // A type position past the end of the record array has no parameters, so null is
                // passed and the settings are disabled.
                UpdatePTZUI(comboBoxPTZTypes.SelectedIndex < _type_info.Length ? _type_info[comboBoxPTZTypes.SelectedIndex] : null);
            }
        }

        private void EnablePTZUI(bool enable)
        {
            groupBoxCommSettings.Enabled = enable;
            groupBoxPTZSpeedSettings.Enabled = enable;
            comboBoxPTZTypes.Enabled = enable;
            comboBoxPTZId.Enabled = enable;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it and returns
            // OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes a modal form with Cancel; nothing on the form is reset.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
