namespace MTBTest
{
	/// <summary>
	/// The FL LED shutter is a shutter, so its panel is the changer panel.
	/// </summary>
	public class FLLEDShutterControl : ChangerControl
	{
		public FLLEDShutterControl(MTBTestForm parent) : base(parent)
		{
		}
	}
}
