// Stand-in for uCrop's Java side (com.yalantis.ucrop.task): the load and crop work behind the binding's BitmapLoadTask
// and BitmapCropTask, found by the JNI stand-in under their Java names, done with SkiaSharp.
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using SkiaSharp;
using Yalantis.UCropLib.Callback;
using Yalantis.UCropLib.Model;

namespace Com.Yalantis.Ucrop.Task
{
	public class BitmapLoadTask
	{
		readonly Android.Net.Uri inputUri, outputUri;
		readonly int requiredWidth, requiredHeight;
		readonly IBitmapLoadCallback loadCallback;

		public BitmapLoadTask(Context context, Android.Net.Uri inputUri, Android.Net.Uri outputUri, int requiredWidth, int requiredHeight, IBitmapLoadCallback loadCallback)
		{
			this.inputUri = inputUri;
			this.outputUri = outputUri;
			this.requiredWidth = requiredWidth;
			this.requiredHeight = requiredHeight;
			this.loadCallback = loadCallback;
		}

		// Decodes the input at most the required size, and reads its EXIF orientation.
		public BitmapWorkerResult doInBackground(object[] @params)
		{
			try
			{
				using var codec = SKCodec.Create(inputUri.Path) ?? throw new IOException("Bitmap could not be decoded from the Uri: [" + inputUri + "]");
				using var full = SKBitmap.Decode(codec);
				// Scales the image exactly to fit the required size and never enlarges it, where
				// uCrop decodes with a power-of-two sample size, so the two bitmaps can differ in
				// size; e.g. 4000x3000 with 1000x1000 required gives scale 0.25 and a 1000x750
				// bitmap.
				var scale = Math.Min(1, Math.Min(requiredWidth / (float)full.Width, requiredHeight / (float)full.Height));
				var bitmap = full.Resize(new SKImageInfo(Math.Max(1, (int)(full.Width * scale)), Math.Max(1, (int)(full.Height * scale))), new SKSamplingOptions(SKFilterMode.Linear));
				return new BitmapWorkerResult { Bitmap = new Bitmap(bitmap), Orientation = (int)codec.EncodedOrigin };
			}
			catch (Exception e)
			{
				return new BitmapWorkerResult { Error = new Java.Lang.Exception(e.Message) };
			}
		}

		public void onPostExecute(BitmapWorkerResult result)
		{
			if (result.Error != null)
			{
				loadCallback.OnFailure(result.Error);
				return;
			}
			var orientation = result.Orientation;
			var degrees = orientation switch { 3 or 4 => 180, 5 or 6 => 90, 7 or 8 => 270, _ => 0 };
			var translation = orientation is 2 or 4 or 5 or 7 ? -1 : 1;
			loadCallback.OnBitmapLoaded(result.Bitmap, new ExifInfo(orientation, degrees, translation), inputUri.Path, outputUri.Path);
		}

		public class BitmapWorkerResult
		{
			public Bitmap Bitmap;
			public int Orientation;
			public Java.Lang.Exception Error;
		}
	}

	public class BitmapCropTask
	{
		readonly Bitmap viewBitmap;
		readonly object[] imageState, cropParameters;
		readonly IBitmapCropCallback cropCallback;
		int offsetX, offsetY, imageWidth, imageHeight;

		public BitmapCropTask(Context context, Bitmap viewBitmap, JavaObject imageState, JavaObject cropParameters, IBitmapCropCallback cropCallback)
		{
			this.viewBitmap = viewBitmap;
			this.imageState = imageState.Args;
			this.cropParameters = cropParameters.Args;
			this.cropCallback = cropCallback;
		}

		// Cuts the crop rectangle out of the bitmap, fits it to the maximum size and writes the output file.
		public Java.Lang.Throwable doInBackground(object[] @params)
		{
			try
			{
				// Crops from the view's bitmap and never reads the rotation angle held after the
				// scale in the image state, where uCrop crops the input file at full size and
				// applies that angle and the EXIF rotation.
				RectF crop = (RectF)imageState[0], image = (RectF)imageState[1];
				var scale = (float)imageState[2];
				offsetX = (int)Math.Round((crop.Left - image.Left) / scale);
				offsetY = (int)Math.Round((crop.Top - image.Top) / scale);
				float width = crop.Width() / scale, height = crop.Height() / scale;
				var fit = Math.Min(1, Math.Min((int)cropParameters[0] / width, (int)cropParameters[1] / height));
				using var result = new Bitmap(new SKBitmap((int)(width * fit), (int)(height * fit)));
				using (var canvas = new SKCanvas(result.Sk))
				using (var source = SKImage.FromBitmap(viewBitmap.Sk))
					canvas.DrawImage(source, SKRect.Create(offsetX, offsetY, width, height), SKRect.Create(result.Width, result.Height), new SKSamplingOptions(SKFilterMode.Linear));
				imageWidth = result.Width;
				imageHeight = result.Height;
				using var file = File.Create((string)cropParameters[5]);
				result.Compress((Bitmap.CompressFormat)cropParameters[2], (int)cropParameters[3], file);
				return null;
			}
			catch (Exception e)
			{
				return new Java.Lang.Throwable(e.Message);
			}
		}

		public void onPostExecute(Java.Lang.Throwable t)
		{
			if (t == null)
				cropCallback.OnBitmapCropped(Android.Net.Uri.FromFile(new Java.IO.File((string)cropParameters[5])), offsetX, offsetY, imageWidth, imageHeight);
			else
				cropCallback.OnCropFailure(t);
		}
	}
}
