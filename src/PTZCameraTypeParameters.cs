/*
 * Holds one camera type's serial-port settings (port number, data bits, stop bits, baud rate,
 * parity) together with its speed counts and default speeds, and is marked serializable so an
 * instance can be stored and restored whole.
 */
using System;
using System.IO.Ports;

namespace VideoClipBuilder.Common
{
    [Serializable()]
    public class PTZCameraTypeParameters
    {
        #region Properties

        public int Index { get; set; }
        public string Name { get; set; }
        public int PTZid { get; set; }
        public int CommPort { get; set; }
        public int DataBit { get; set; }
        public int StopBit { get; set; }
        public int BaudRate { get; set; }
        /// <summary>
        /// Parity is the System.IO.Ports enum, so it can be handed straight to a serial port's
        /// setting.
        /// </summary>
        public Parity Parity { get; set; }


        public int PanTiltSpeeds { get; set; }
        public int FocusZoomSpeeds { get; set; }
        public int AutoPanSpeeds { get; set; }

        public int DefaultPanTiltSpeed { get; set; }
        public int DefaultFocusZoomSpeed { get; set; }
        public int DefaultAutoPanSpeed { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Defaults describe an 8-data-bit, 1-stop-bit, 2400-baud, no-parity link on port 1, with
        /// every speed count and default speed at 0 until set.
        /// </summary>
        public PTZCameraTypeParameters()
        {
            Name = string.Empty;
            Index = 0;

            PTZid = 0;
            CommPort = 1;

            DataBit = 8;
            StopBit = 1;
            BaudRate = 2400;
            Parity = Parity.None;

            PanTiltSpeeds = 0;
            FocusZoomSpeeds = 0;
            AutoPanSpeeds = 0;

            DefaultPanTiltSpeed = 0;
            DefaultFocusZoomSpeed = 0;
            DefaultAutoPanSpeed = 0;
        }

        #endregion
    }
    



}
