namespace Talvevex.CFSoftware
{
	/// <summary>
	/// One voltage/current sample: time in seconds from the start of the capture, volts,
	/// milliamps and the depth in inches (NaN when no depth was taken).
	/// </summary>
	public class VIPoint
	{
		public VIPoint(float time, float voltage, float current, float depthInInches)
		{
			Time = time;
			Voltage = voltage;
			Current = current;
			DepthInInches = depthInInches;
		}

		public float Time { get; private set; }
		public float Voltage { get; private set; }
		public float Current { get; private set; }
		public float DepthInInches { get; private set; }
	}
}
