// Stand-in for the platform part of Xamarin.Essentials: the GPS position is the device's; CalculateDistance is handed on to the real package.
extern alias XE;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
	public enum GeolocationAccuracy
	{
		Best = 5,
	}

	public enum DistanceUnits
	{
		Kilometers,
		Miles,
	}

	public class GeolocationRequest
	{
		public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
		{
		}
	}

	public class Location
	{
		public Location(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; }
		public double Longitude { get; }

		public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units) =>
			XE::Xamarin.Essentials.Location.CalculateDistance(
				new XE::Xamarin.Essentials.Location(locationStart.Latitude, locationStart.Longitude),
				new XE::Xamarin.Essentials.Location(locationEnd.Latitude, locationEnd.Longitude),
				Enum.Parse<XE::Xamarin.Essentials.DistanceUnits>(units.ToString()));
	}

	public static class Geolocation
	{
		// The device's GPS fix; null while GPS is off.
		public static Location Position { get; set; }

		public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Position);
	}

	public class FeatureNotSupportedException : Exception
	{
	}

	public class FeatureNotEnabledException : Exception
	{
	}

	public class PermissionException : Exception
	{
	}
}
