using System;

namespace Talvevex.CFSoftware
{
    public enum ArmKnobState
    {
        Safe,
        Armed,
        Run,
        Calibrate,
        Cancel,
    }

    public enum DrumKnobState
    {
        Off,
        Low,
        High,
        Fire,
        Standby,
        Autofire,
    }

    /// <summary>
    /// The SPS's HID reports, 65 bytes with the report id (0) first; the one place that lays them out.
    /// Input report, sent by the SPS at a steady rate:
    ///   [1] arm knob (ArmKnobState), [2] drum knob (DrumKnobState),
    ///   [3] flags: bit 0 fire relay on, bit 1 positive polarity,
    ///   [4-5] volts x 10, unsigned, low byte first, [6-7] milliamps, signed, low byte first,
    ///   [8] firmware major revision, [9] firmware minor revision.
    /// Output report, a command from SPSDevice: [1] command, [2] 1 for on, 0 for off.
    /// </summary>
    internal static class SpsReport
    {
        public const int ArmKnob = 1;
        public const int DrumKnob = 2;
        public const int Flags = 3;
        public const int Volts = 4;
        public const int MilliAmps = 6;
        public const int MajorRevision = 8;
        public const int MinorRevision = 9;
        public const int Length = 10;

        public const byte FireRelayFlag = 0x01;
        public const byte PositiveFlag = 0x02;

        public const byte FireRelayCommand = 1;
        public const byte AudioCommand = 2;
        public const byte CalibrateCommand = 3;
    }

    /// <summary>
    /// One reading of the SPS, from an input report laid out as SpsReport says. A short report or
    /// an unknown knob position throws ArgumentException.
    /// </summary>
    public class SPSPanelData
    {
        public SPSPanelData(byte[] report)
        {
            if (report == null || report.Length < SpsReport.Length)
                throw new ArgumentException("The SPS report is too short.");
            if (!Enum.IsDefined(typeof(ArmKnobState), (int)report[SpsReport.ArmKnob]) || !Enum.IsDefined(typeof(DrumKnobState), (int)report[SpsReport.DrumKnob]))
                throw new ArgumentException("The SPS report has an unknown knob position.");

            ArmKnobState = (ArmKnobState)report[SpsReport.ArmKnob];
            DrumKnobState = (DrumKnobState)report[SpsReport.DrumKnob];
            IsFireEnabled = (report[SpsReport.Flags] & SpsReport.FireRelayFlag) != 0;
            IsPositive = (report[SpsReport.Flags] & SpsReport.PositiveFlag) != 0;
            Voltage = (report[SpsReport.Volts] | report[SpsReport.Volts + 1] << 8) / 10f;
            Amps = (short)(report[SpsReport.MilliAmps] | report[SpsReport.MilliAmps + 1] << 8) / 1000f;
            MajorRevision = report[SpsReport.MajorRevision];
            MinorRevision = report[SpsReport.MinorRevision];
        }

        /// <summary>No reading: fire relay off, 0 V, as before the SPS's first report.</summary>
        public SPSPanelData()
        {
        }

        public SPSPanelData(SPSPanelData data)
        {
            Update(data);
        }

        public void Update(SPSPanelData data)
        {
            ArmKnobState = data.ArmKnobState;
            DrumKnobState = data.DrumKnobState;
            IsFireEnabled = data.IsFireEnabled;
            IsPositive = data.IsPositive;
            Voltage = data.Voltage;
            Amps = data.Amps;
            MajorRevision = data.MajorRevision;
            MinorRevision = data.MinorRevision;
        }

        public ArmKnobState ArmKnobState { get; set; }
        public DrumKnobState DrumKnobState { get; set; }
        public bool IsFireEnabled { get; set; }
        public bool IsPositive { get; set; }

        /// <summary>Output volts, without sign.</summary>
        public float Voltage { get; private set; }

        /// <summary>Output volts, negative when the polarity is.</summary>
        public float ActualVoltage
        {
            get { return IsPositive ? Voltage : -Voltage; }
        }

        /// <summary>Output current in amps, signed.</summary>
        public float Amps { get; private set; }

        public int MajorRevision { get; private set; }
        public int MinorRevision { get; private set; }
    }
}
