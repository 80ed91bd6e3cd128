/*
 * Holds the results that sequences hand to their callers when they finish. SequenceEventArgs
 * derives its fault flags by searching the error text, without regard to case, for fixed marker
 * phrases, so the flags depend only on how that text was built. Subclasses add readings, a switch
 * unit id, a switch state, a reply packet or temperature data. QueryDetoEventArgs stands apart
 * with its own pass and error properties.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceEventArgs : EventArgs
    {
        public SequenceEventArgs(bool passed, string error)
        {
            Passed = passed;
            Error = error;
        }

        /// <summary>
        /// Passed and Error stay settable, and the flags below are computed from Error on every
        /// read, so changing Error changes them.
        /// </summary>
        public bool Passed { get; set; }
        public string Error { get; set; }

        /// <summary>
        /// True for a timeout or any short; either the shorted or the overcurrent marker counts.
        /// </summary>
        public bool EndOfStringDetected
        {
            get
            {
                return TimeoutDetected || ShortDetected;
            }
        }

        public bool TimeoutDetected
        {
            get
            {
                // Only the literal marker with its trailing period and space counts; other timeout
                // wording in Error leaves this false.
                return StringHelper.ContainsNoCase(Error, "TimeoutNoResponse=true. ");
            }
        }

        public bool ShortDetected
        {
            get
            {
                return DetoShortedDetected || OvercurrentDetected;
            }
        }

        public bool OvercurrentDetected
        {
            get
            {
                return StringHelper.ContainsNoCase(Error, "OvercurrentDetected=true. ");
            }
        }

        public bool DetoShortedDetected
        {
            get
            {
                return StringHelper.ContainsNoCase(Error, "DetoShorted=true. ");
            }
        }

        public bool DeltaCurrentExceedsLimit
        {
            get
            {
                // Matches the phrase that Sequence.SetErrorIfDeltaExceedsLimit puts in its
                // message. With a limit of 30 mA, a delta of 35 adds that phrase and this turns
                // true, while a delta of 30 does not, since that check is strictly greater.
                return StringHelper.ContainsNoCase(Error, Strings.TheAdjustableMaxIs);
            }
        }
    }

    // Sequence of Voltage, CurrentNow, CurrentMax and DeltaCurrent
    public class PSEventArgs : SequenceEventArgs
    {
        /// <summary>
        /// Parameters come in the order current now, current max, voltage, delta; SequenceEnd
        /// passes -1 for current now and delta, which it does not measure.
        /// </summary>
        public PSEventArgs(bool passed, string error, short currentNow, short currentMax, short voltage, short deltaCurrent)
            : base(passed, error)
        {
            CurrentNow = currentNow;
            CurrentMax = currentMax;
            Voltage = voltage;
            DeltaCurrent = deltaCurrent;
        }

        public short Voltage { get; private set; }
        public short CurrentNow { get; private set; }
        public short CurrentMax { get; private set; }
        public short DeltaCurrent { get; private set; }
    }

    // Sequence of Voltage, CurrentNow, CurrentMax and DeltaCurrent
    public class SwitchAndPSEventArgs : PSEventArgs
    {
        public SwitchAndPSEventArgs(bool passed, string error, byte unitId, short currentNow, short currentMax, short voltage, short deltaCurrent)
            : base(passed, error, currentNow, currentMax, voltage, deltaCurrent)
        {
            UnitId = unitId;
        }

        public byte UnitId { get; private set; }
    }

    public class SequenceGenericEventArgs : SequenceEventArgs
    {
        private Command m_replyPacket;

        /// <summary>
        /// From SequenceGeneric this is the last packet received, or null when no reply came.
        /// </summary>
        public SequenceGenericEventArgs(bool passed, string error, Command reply)
            : base(passed, error)
        {
            this.m_replyPacket = reply;
        }

        public Command ReplyPacket
        {
            get
            {
                return this.m_replyPacket;
            }
        }
    }

    public class TemperatureVoltageEventArgs : SequenceEventArgs
    {
        public TemperatureVoltageEventArgs(bool passed, string error, double volts, double celsius)
            : base(passed, error)
        {
            Volts = volts;
            Celsius = celsius;
        }

        public double Volts { get; private set; }
        public double Celsius { get; private set; }
    }

    public class AllSwitchesEventArgs : SwitchAndPSEventArgs
    {
        public AllSwitchesEventArgs(bool passed, string error, byte unitId,
            short currentNow, short currentMax, short voltage, short deltaCurrent,
            double safetySubVoltage, double safetySubTemperature) :
            base(passed, error, unitId, currentNow, currentMax, voltage, deltaCurrent)
        {
            SafetySubVoltage = safetySubVoltage;
            SafetySubTemperature = safetySubTemperature;
        }

        public double SafetySubVoltage { get; private set; }
        public double SafetySubTemperature { get; private set; }
    }

    public class ArmEventArgs : SwitchAndPSEventArgs
    {
        /// <summary>
        /// The delta current is fixed at 0; SequenceGunArm passes -1 for all three readings.
        /// </summary>
        public ArmEventArgs(bool passed, string error, byte unitId, byte stateId,
            short currentNow, short currentMax, short voltage) :
            base(passed, error, unitId, currentNow, currentMax, voltage, 0)
        {
            StateId = stateId;
        }

        public byte StateId { get; private set; }
    }

    public class QueryEventArgs : PSEventArgs
    {
        /// <summary>
        /// UnitId is declared here since this class derives from PSEventArgs, not
        /// SwitchAndPSEventArgs.
        /// </summary>
        public QueryEventArgs(bool passed, string error, byte unitId,
            string revision, short currentNow, short currentMax, short voltage, short delta, short detoValue) :
            base(passed, error, currentNow, currentMax, voltage, delta)
        {
            UnitId = unitId;
            Revision = revision;
            DetoValue = detoValue;
        }

        public byte UnitId { get; private set; }
        public string Revision { get; private set; }
        public short DetoValue { get; private set; }
    }

    /// <summary>
    /// Does not derive from SequenceEventArgs, so none of the error-text flags apply; the summary
    /// text defaults to empty.
    /// </summary>
    public class QueryDetoEventArgs : EventArgs
    {
        public QueryDetoEventArgs(bool passed, string error, short detoValue, float switchVoltage, string detoSummary = "")
        {
            SequencePassed = passed;
            ErrorMessage = error;
            DetoValue = detoValue;
            SwitchVoltage = switchVoltage;
            DetoText = detoSummary;
        }

        public string DetoText { get; private set; }
        public string ErrorMessage { get; private set; }
        public short DetoValue { get; private set; }
        public bool SequencePassed { get; private set; }
        public float SwitchVoltage { get; private set; }
    }
}
