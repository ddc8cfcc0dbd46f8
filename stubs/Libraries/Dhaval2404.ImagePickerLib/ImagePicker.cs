// Stand-in for the ImagePicker library's gallery picker: takes the device's gallery pick, crops it through the uCrop
// binding, fits it to the size limits and hands it to the fragment's OnActivityResult.
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Java.Lang;
using Yalantis.UCropLib.Callback;
using Yalantis.UCropLib.Model;
using Yalantis.UCropLib.Tasks;
using Fragment = Android.Support.V4.App.Fragment;

namespace Dhaval2404.ImagePickerLib
{
	public class ImagePicker
	{
		const int RequestCode = 2404;
		const string ExtraFilePath = "extra.file_path";
		const string ExtraError = "extra.error";

		// The file the device's gallery returns next; null when the user backs out.
		public static string Gallery { get; set; }

		public static Companion MCompanion { get; } = new Companion();

		public class Companion
		{
			public Java.IO.File GetFile(Intent data) => new Java.IO.File(data.GetStringExtra(ExtraFilePath));

			public string GetError(Intent data) => data.GetStringExtra(ExtraError);
		}

		public class Builder : Java.Lang.Object, IBitmapLoadCallback, IBitmapCropCallback
		{
			readonly Fragment fragment;
			bool cropSquare;
			int maxSize, maxWidth, maxHeight;

			public Builder(Fragment fragment)
			{
				this.fragment = fragment;
			}

			// The device's picker has only the gallery.
			public Builder GalleryOnly() => this;

			public Builder CropSquare()
			{
				cropSquare = true;
				return this;
			}

			public Builder Compress(int maxSize)
			{
				this.maxSize = maxSize;
				return this;
			}

			public Builder MaxResultSize(int width, int height)
			{
				maxWidth = width;
				maxHeight = height;
				return this;
			}

			public void Start()
			{
				if (Gallery == null)
				{
					Fail("Task Cancelled");
					return;
				}
				var output = System.IO.Path.Combine(Application.DataDir, "cache", "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".jpg");
				Directory.CreateDirectory(System.IO.Path.GetDirectoryName(output));
				new BitmapLoadTask(fragment.Activity, Android.Net.Uri.FromFile(new Java.IO.File(Gallery)), Android.Net.Uri.FromFile(new Java.IO.File(output)), maxWidth, maxHeight, this).Execute();
			}

			public void OnBitmapLoaded(Bitmap bitmap, ExifInfo exifInfo, string imageInputPath, string imageOutputPath)
			{
				// Takes the centred square at once, where the library opens uCrop's screen for the
				// user to place the crop; e.g. an 800x600 bitmap gives side 600, left 100 and top
				// 0.
				float side = System.Math.Min(bitmap.Width, bitmap.Height), left = (bitmap.Width - side) / 2, top = (bitmap.Height - side) / 2;
				var image = new RectF(0, 0, bitmap.Width, bitmap.Height);
				var state = new ImageState(cropSquare ? new RectF(left, top, left + side, top + side) : image, image, 1, 0);
				var parameters = new CropParameters(maxWidth, maxHeight, Bitmap.CompressFormat.Jpeg, 90, imageInputPath, imageOutputPath, exifInfo);
				new BitmapCropTask(fragment.Activity, bitmap, state, parameters, this).Execute();
			}

			// Lowers the JPEG quality until the file fits the size in KB.
			public void OnBitmapCropped(Android.Net.Uri resultUri, int offsetX, int offsetY, int imageWidth, int imageHeight)
			{
				for (int quality = 80; new FileInfo(resultUri.Path).Length > maxSize * 1024L && quality > 0; quality -= 10)
					using (var bitmap = BitmapFactory.DecodeFile(resultUri.Path))
					using (var file = File.Create(resultUri.Path))
						bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, file);
				Finish(Result.Ok, new Intent { Data = resultUri }.PutExtra(ExtraFilePath, resultUri.Path));
			}

			public void OnFailure(Java.Lang.Exception bitmapWorkerException) => Fail(bitmapWorkerException.Message);

			public void OnCropFailure(Throwable newName) => Fail(newName.Message);

			void Fail(string error) => Finish(Result.Canceled, new Intent().PutExtra(ExtraError, error));

			void Finish(Result result, Intent data) => fragment.Activity.RunOnUiThread(() => fragment.OnActivityResult(RequestCode, (int)result, data));
		}
	}
}
