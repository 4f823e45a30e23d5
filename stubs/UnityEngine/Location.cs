// Stand-in for Unity's location service (Input.location): the device reports the position the
// host's setting gives; with none, location is off and Start fails.
namespace UnityEngine
{
	public enum LocationServiceStatus { Stopped, Running, Failed }

	public struct LocationInfo
	{
		public float latitude;
		public float longitude;
	}

	public class LocationService
	{
		bool hasPosition;
		LocationInfo position;
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get { return status == LocationServiceStatus.Running ? position : new LocationInfo(); } }
		public void Start() { status = hasPosition ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }

		// The host's setting: where the device is.
		public void SetDevicePosition(float latitude, float longitude)
		{
			position = new LocationInfo { latitude = latitude, longitude = longitude };
			hasPosition = true;
		}
	}
}
