// Stand-in for the Media plugin's camera: a photo is what the device says the camera sees, saved in the phone's storage.
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace Plugin.Media.Abstractions
{
	public enum CameraDevice
	{
		Rear,
		Front,
	}

	public enum PhotoSize
	{
		Full,
		Medium,
	}

	public class StoreCameraMediaOptions
	{
		public string Directory { get; set; }
		public string Name { get; set; }
		public bool AllowCropping { get; set; }
		public CameraDevice DefaultCamera { get; set; }
		public int CompressionQuality { get; set; } = 100;
		public PhotoSize PhotoSize { get; set; }
	}

	public class MediaFile : System.IDisposable
	{
		public MediaFile(string path)
		{
			Path = path;
		}

		public string Path { get; }

		public void Dispose()
		{
		}
	}
}

namespace Plugin.Media
{
	public class CrossMedia
	{
		public static CrossMedia Current { get; } = new CrossMedia();

		// The picture file the camera sees; null when the user backs out.
		public string Sees { get; set; }

		public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
		{
			if (Sees == null)
				return Task.FromResult<MediaFile>(null);
			using var seen = SKBitmap.Decode(Sees);
			var scale = options.PhotoSize == PhotoSize.Medium ? 0.5 : 1;
			using var photo = seen.Resize(new SKImageInfo((int)(seen.Width * scale), (int)(seen.Height * scale)), new SKSamplingOptions(SKFilterMode.Linear));
			var path = Path.Combine(Application.DataDir, options.Directory, options.Name + ".jpg");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (var file = File.Create(path))
				photo.Encode(file, SKEncodedImageFormat.Jpeg, options.CompressionQuality);
			return Task.FromResult(new MediaFile(path));
		}
	}
}
