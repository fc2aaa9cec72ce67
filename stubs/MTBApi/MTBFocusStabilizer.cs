// Stand-in for the microscope server's client API (namespace ZENLELIO.MTB.Api): the focus
// stabilizer. The real server and its API assembly control a device and cannot be had here.
namespace ZENLELIO.MTB.Api
{
	/// <summary>
	/// Stores the stabilizing data for the current position in one of four data sets.
	/// </summary>
	internal class MTBFocusStabilizer : MTBComponent, IMTBFocusStabilizer
	{
		internal MTBFocusStabilizer(string id, string name) : base(id, name, MTBMotorization.Actors)
		{
		}

		internal int DataSet { get; private set; }

		public void StoreStabilizingData(int dataSet)
		{
			CheckLock(null);
			if (dataSet < 1 || dataSet > 4)
				throw OutOfRange(dataSet, 1, 4);
			Run(() => DataSet = dataSet);
		}
	}
}
