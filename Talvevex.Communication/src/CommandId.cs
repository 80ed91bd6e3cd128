using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// Each member's value is the byte sent to the switch for that command, so the numbers must
    /// match what the switch expects, not just the names. Members are listed in a different order
    /// from their values: the FET commands 0x83 and 0x85 to 0x87 come after 0x8A, and 0x8C is not
    /// assigned. Adding a member with a value that is already used makes two names for one code.
    /// Enum.GetName and ToString then return only one of those names. Codes from 0x80 upward belong
    /// to the members prefixed ProtB, and BeginProtocolB is 0x7F, just below that range. Casting a
    /// received byte to this type never fails, even for a value with no named member, so check it
    /// with Enum.IsDefined before using it.
    /// </summary>
    public enum CommandId : byte
    {
        /// <summary>
        /// No command.
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Sets the worklight PS output current limit.
        /// </summary>
        SetWLCurrentLimit = 0x50,

        /// <summary>
        /// Querys the worklight PS output current now.
        /// </summary>
        QueryWLCurrentNow = 0x51,

        /// <summary>
        /// Querys the worklight PS output maximum current - factory set and read only.
        /// </summary>
        QueryWLCurrentMax = 0x52,

        /// <summary>
        /// Queries the worklight PS output current limit.
        /// </summary>
        QueryWLCurrentLimit = 0x53,

        /// <summary>
        /// Sets the worklight PS output voltage.
        /// </summary>
        SetWLVoltage = 0x54,

        /// <summary>
        /// Turns the worklight PS off.
        /// </summary>
        TurnWLPSOff = 0x55,

        /// <summary>
        /// Turns the worklight PS on.
        /// </summary>
        TurnWLPSOn = 0x56,

        /// <summary>
        /// Queries the worklight PS output voltage.
        /// </summary>
        QueryWLVoltage = 0x57,

        /// <summary>
        /// Turns the IFB detector bias auto mode on.
        /// </summary>
        SetBiasAuto = 0x58,

        /// <summary>
        /// Turns the IFB detector bias manual mode on.
        /// </summary>
        SetBiasManual = 0x59,

        /// <summary>
        /// Query the bias value.
        /// </summary>
        QueryBiasValue = 0x5A,

        /// <summary>
        /// Queries the switch board performance test firmware revision level.
        /// </summary>
        QueryPerfRevision = 0x5B,

        /// <summary>
        /// Queries the switch status.
        /// </summary>
        QueryPerfStatus = 0x5C,

        /// <summary>
        /// Queries the gun shooting power supply volt and current.
        /// </summary>
        QueryShootingPSVoltCurrent = 0x5D,

        /// <summary>
        /// Sets the outside relay to the close position.
        /// </summary>
        SetORToClose = 0x5E,

        /// <summary>
        /// Sets the outside relay to the open position.
        /// </summary>
        SetOrToOpen = 0x5F,

        /// <summary>
        /// Sets the K1 relay to the log mode.
        /// </summary>
        SetK1ToLogMode = 0x60,

        /// <summary>
        /// Sets the K1 relay to the performance mode.
        /// </summary>
        SetK1ToPerfMode = 0x61,

        /// <summary>
        /// Query the gun shooting power supply current now.
        /// </summary>
        QueryShootingPSVINow = 0x62,

        /// <summary>
        /// Start shooting power supply VI capture.
        /// </summary>
        StartShootingPSVICapture = 0x63,

        /// <summary>
        /// Stop shooting power supply VI capture.
        /// </summary>
        StopShootingPSVICapture = 0x64,

        /// <summary>
        /// Initializes the tool.
        /// </summary>
        Initialize = 0x65,

        /// <summary>
        /// Sets the K2 relay to the log mode.
        /// </summary>
        SetK2ToLogMode = 0x66,

        /// <summary>
        /// Sets the K2 relay to the performance mode.
        /// </summary>
        SetK2ToPerfMode = 0x67,

        /// <summary>
        /// Turn the sps control 1 on.
        /// </summary>
        SpsControl1On = 0x68,

        /// <summary>
        /// Turn the sps control 1 off.
        /// </summary>
        SpsControl1Off = 0x69,

        /// <summary>
        /// Turn the sps control 2 on.
        /// </summary>
        SpsControl2On = 0x6A,

        /// <summary>
        /// Turn the sps control 2 off.
        /// </summary>
        SpsControl2Off = 0x6B,

        /// <summary>
        /// Protocol B.
        /// </summary>
        BeginProtocolB = 0x7F,

        /// <summary>
        /// Prot-B: Short message status (30mA).
        /// </summary>
        ProtBShortMsgStatus30ma = 0x80,

        /// <summary>
        /// Prot-B: WL On/Hibernate.
        /// </summary>
        ProtBWLOnHibernate = 0x81,

        /// <summary>
        /// Prot-B: System Arm.
        /// </summary>
        ProtBArm = 0x82,

        /// <summary>
        /// Prot-B: Long message status.
        /// </summary>
        ProtBLongMsgStatus = 0x84,

        /// <summary>
        /// Prot-B: Enable the state logic up to 12 seconds.
        /// </summary>
        ProtBEnableFire12Sec = 0x88,

        /// <summary>
        /// Prot-B: Enable the state logic up to 30 seconds.
        /// </summary>
        ProtBEnableFire30Sec = 0x89,

        /// <summary>
        /// Prot-B: Query the switch revision.
        /// </summary>
        ProtBQuerySwitchRevision = 0x8A,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#1 On.
        /// </summary>
        ProtBSafetySubWLFet1On = 0x83,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#1 Off.
        /// </summary>
        ProtBSafetySubWLFet1Off = 0x85,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#2 On.
        /// </summary>
        ProtBSafetySubWLFet2On = 0x86,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#2 Off.
        /// </summary>
        ProtBSafetySubWLFet2Off = 0x87,

        /// <summary>
        /// Prot-B: Query switch temperature.
        /// </summary>
        ProtBQuerySwitchTemperature = 0x8B,

        /// <summary>
        /// Prot-B: Query switch internal 5V supply voltage.
        /// </summary>
        ProtBQuerySwitchVoltage = 0x8D,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#3 On.
        /// </summary>
        ProtBSafetySubWLFet3On = 0x8E,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#3 Off.
        /// </summary>
        ProtBSafetySubWLFet3Off = 0x8F,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#4 On.
        /// </summary>
        ProtBSafetySubWLFet4On = 0x90,

        /// <summary>
        /// Prot-B: Safety Sub-WL Power FET#4 Off.
        /// </summary>
        ProtBSafetySubWLFet4Off = 0x91,

        /// <summary>
        /// Prot-B: Motorized Release Tool Open.
        /// </summary>
        ProtBMotorizedReleaseToolOpen = 0x92,

        /// <summary>
        /// Prot-B: Motorized Release Tool Close.
        /// </summary>
        ProtBMotorizedReleaseToolClose = 0x93,

        /// <summary>
        /// Prot-B: Motorized Release Tool Status.
        /// </summary>
        ProtBMotorizedReleaseToolStatus = 0x94,

        /// <summary>
        /// Prot-B: Query Tool Type.
        /// </summary>
        ProtBQueryToolType = 0x95,

        /// <summary>
        /// Prot-B: Query Detonator Status.
        /// </summary>
        ProtBQueryDetoStatus = 0x96,

        /// <summary>
        /// Prot-B: Enable the state logic up to 120 seconds.
        /// </summary>
        ProtBEnableFire120Sec = 0x97,

        /// <summary>
        /// Sent by the panel on its own, in place of the capture start echo. Its value is not
        /// known from the code; 0x6C is the first free protocol A code.
        /// </summary>
        DetoAsync = 0x6C,

        /// <summary>
        /// Sent before the capture end and abort sequences (GunPlotForm.EnableMessageBox). Its
        /// value is not known from the code; 0x6D is the next free protocol A code.
        /// </summary>
        MessageBox = 0x6D,
    }
}
