/*
 * Runs the app's jobs end to end: each test builds a Phone on a fresh temp folder, drives it with
 * text commands such as tap, gps, camera, gallery, pick and date, and reads back the screen text
 * that each command returns. All tests talk to one in-process server started once on a free
 * loopback port, so records in Api.Days last for the whole run. Tests use distinct user ids to
 * keep their records apart, except the two history tests, which share user "1". Assertions check
 * both what the screen shows and what the server stored. Parallel runs are turned off, so the
 * shared server records, Application.Activities, the main Looper and HttpClient.DefaultProxy are
 * used by one test at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Android.OS;
using Android.App;
using AttendanceSystem.Lib;
using AttendanceSystem.Model;
using Device;
using SkiaSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AttendanceSystem.Tests
{
	// Each job as its users run it: the app on the device stand-in, against the server stand-in on loopback.
	public class JobTests
	{
		/// <summary>
		/// Set by the static initializer, so the server starts once, before the first test uses the
		/// class.
		/// </summary>
		static readonly string Server = StartServer();

		static string StartServer()
		{
			// Port 0 lets the OS choose a free port. The listener is stopped at once and serves
			// only to learn that number, which the server then binds through --urls.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			// Wait blocks until the server listens, so the first request of the first test cannot
			// arrive before it.
			Api.Build(new[] { "--urls", url }).StartAsync().Wait();
			return url;
		}

		// Starts the app with the user's profile in the phone's storage, and waits for the dashboard.
		static Phone Start(string userId, bool useGallery = false)
		{
			// The Phone comes first so that the profile is saved into its storage. Running
			// "screen" after the save lets the splash move on to the dashboard.
			var phone = new Phone(Directory.CreateTempSubdirectory().FullName, Server);
			new UserPreference().SaveUserPref(new UserInfoModel { Id = userId, Name = "Asha Rai", UserName = "asha", UseGallery = useGallery, CurrentDate = DateTime.Today.ToString("yyyy-MM-dd") }, "secret");
			phone.Run("screen");
			return phone;
		}

		/// <summary>
		/// Writes a solid-colour JPEG of the given size to a new temp folder, for the camera or
		/// gallery to hand back.
		/// </summary>
		static string Jpeg(int width, int height)
		{
			var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "seen.jpg");
			using var bitmap = new SKBitmap(width, height);
			bitmap.Erase(SKColors.Teal);
			using var file = File.Create(path);
			bitmap.Encode(file, SKEncodedImageFormat.Jpeg, 90);
			return path;
		}

		// Checks in with a camera photo at the GPS position, at Branch Office (site 1).
		static string CheckIn(Phone phone, string gps)
		{
			phone.Run("tap btnCheckIn");
			phone.Run("gps " + gps);
			// The camera command is set before btnCapture so the capture finds a picture.
			phone.Run("camera " + Jpeg(800, 600));
			phone.Run("tap btnCapture");
			phone.Run("pick spinnerLocation 1");
			// The remark includes quotes so the test can check that they reach the server
			// unchanged.
			phone.Run("type txtStatusRemarks on \"time\"");
			return phone.Run("tap btnSubmit");
		}

		/// <summary>
		/// This is a latitude and longitude, separated by a space, for the gps command.
		/// </summary>
		const string AtBranch = "27.6710 85.3240";

		[Fact]
		public void StartShowsTheSplashThenTheDashboard()
		{
			var phone = new Phone(Directory.CreateTempSubdirectory().FullName, Server);
			var splash = phone.Screen();
			// Screen() reads the first activity before any command runs, so it still shows the
			// splash.
			Assert.Contains("== SplashActivity ==", splash);
			Assert.Contains("TextView: Attendance System", splash);
			Assert.Contains("TextView: Brightfield Labs", splash);
			var dashboard = phone.Run("screen");
			Assert.Contains("== MainActivity ==", dashboard);
			Assert.Contains("Button btnCheckIn: Check In", dashboard);
			Assert.Contains("Button btnCheckOut: Check Out", dashboard);
			Assert.Contains("Button btnHistory", dashboard);
			// The splash must have finished, not merely be hidden behind the dashboard.
			Assert.DoesNotContain(Application.Activities, a => a is SplashActivity);
		}

		[Fact]
		public void CheckInInsideTheSiteIsStoredAndTheInTimeShows()
		{
			var phone = Start("inside");
			var screen = CheckIn(phone, AtBranch);
			Assert.Contains("-- dialog: Success --", screen);
			Assert.Contains("Checked in at", screen);
			Assert.Contains("Button btnCheckIn", screen);
			var day = Api.Days.Single(d => d.UserId == "inside");
			Assert.Equal("on \"time\"", day.InRemarks);
			// The GPS latitude arrives at the server as a decimal.
			Assert.Equal(27.6710m, day.InLat);
			using (var photo = SKBitmap.Decode(day.InImage))
				Assert.Equal(400, photo.Width);
			Assert.Equal("CheckIn", new UserPreference().GetCheckInPref().prefType);
			phone.Run("ok");
			screen = phone.Run("tap btnCheckIn");
			Assert.Contains("TextView lblEditName: Asha Rai", screen);
			// When the check-in screen opens again, it shows the in-time that the server stored.
			Assert.Contains("TextView lblEditInTime: " + day.InTime.ToString(@"hh\:mm"), screen);
			// The spinner is expected to reopen on Branch Office, the site picked at check-in.
			Assert.Contains("Head Office | *Branch Office", screen);
		}

		[Fact]
		public void CheckInOutsideTheSiteIsRefusedAndReported()
		{
			// This point is 0.0462° of latitude north of AtBranch, about 5.1 km. The gallery test
			// below succeeds at the same point without picking a site, so this refusal comes from
			// its distance to Branch Office.
			var screen = CheckIn(Start("outside"), "27.7172 85.3240");
			Assert.Contains("You are not inside the location.Please reach center for Check In", screen);
			// The refusal is also reported as an analytics event under the user name.
			Assert.Contains("analytics event: asha Location Event", screen);
			Assert.DoesNotContain(Api.Days, d => d.UserId == "outside");
		}

		[Fact]
		public void CheckInWithGpsOffIsRefused()
		{
			// "gps off" leaves no position, so the location lookup yields null.
			var screen = CheckIn(Start("nogps"), "off");
			Assert.Contains("Location Not found.Please turn on your mobile location", screen);
			Assert.DoesNotContain(Api.Days, d => d.UserId == "nogps");
		}

		[Fact]
		public void ServerRefusalShowsItsMessage()
		{
			// The empty user id passes the app and is refused by the server's first check. The
			// dialog shows the server's message.
			var screen = CheckIn(Start(""), AtBranch);
			Assert.Contains("-- dialog: Error --", screen);
			Assert.Contains("User id is required.", screen);
		}

		[Fact]
		public void SubmitWithoutAPhotoShowsTheError()
		{
			var phone = Start("nophoto");
			phone.Run("tap btnCheckIn");
			// No camera command is given, so nothing is captured before submit.
			phone.Run("gps 27.7172 85.3240");
			Assert.Contains("-- dialog: Error --", phone.Run("tap btnSubmit"));
			Assert.DoesNotContain(Api.Days, d => d.UserId == "nophoto");
		}

		// The check-in screen's GETs wait on a server that has not answered yet; the main thread stays free for taps.
		[Fact]
		public void CheckInScreenAnswersWhileTheServerIsSlow()
		{
			var phone = Start("slow");
			// This listener stands in as a proxy that accepts requests and holds off answering
			// them.
			var slow = new TcpListener(IPAddress.Loopback, 0);
			slow.Start();
			var asked = new SemaphoreSlim(0);
			var answer = new ManualResetEventSlim();
			new Thread(() =>
			{
				// It accepts two connections. Each reads the request, signals that it was asked,
				// then waits for the test before answering 404.
				for (int n = 0; n < 2; n++)
				{
					using var client = slow.AcceptTcpClient();
					client.GetStream().Read(new byte[4096]);
					asked.Release();
					answer.Wait();
					client.GetStream().Write("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
				}
			}) { IsBackground = true }.Start();
			// Setting the proxy sends the app's HTTP calls to the holding listener instead of the
			// server.
			HttpClient.DefaultProxy = new WebProxy("http://" + slow.LocalEndpoint);
			try
			{
				// The click runs on the main looper, the same way a real tap would.
				Looper.MainLooper.Send(() => Application.Activities.Last().FindViewById<Android.Views.View>(Resource.Id.btnCheckIn).PerformClick());
				Assert.True(asked.Wait(5000));
				var free = new ManualResetEventSlim();
				// If the main thread were blocked on the pending GET, this posted callback could
				// not run within 2 s.
				Looper.MainLooper.Post(free.Set);
				Assert.True(free.Wait(2000));
			}
			finally
			{
				// This releases the held requests even when an assertion fails, so the thread and
				// the screen can finish.
				answer.Set();
			}
			// With both GETs answered 404, the screen still renders the user's name.
			Assert.Contains("TextView lblEditName: Asha Rai", phone.Run("screen"));
		}

		[Fact]
		public void GalleryPhotoIsCroppedSquareAndSubmitted()
		{
			var phone = Start("gallery", useGallery: true);
			phone.Run("tap btnCheckIn");
			phone.Run("gallery " + Jpeg(1600, 1200));
			// A 1600x1200 gallery pick is shown cropped to a square.
			Assert.Contains("ImageView image: (810x810 image)", phone.Run("tap btnCapture"));
			phone.Run("gps 27.7172 85.3240");
			Assert.Contains("Checked in at", phone.Run("tap btnSubmit"));
			var day = Api.Days.Single(d => d.UserId == "gallery");
			using var photo = SKBitmap.Decode(day.InImage);
			Assert.Equal(photo.Width, photo.Height);
			Assert.InRange(photo.Width, 1, 1080);
			// The file name is made by the app, since the picked file was named seen.jpg.
			Assert.StartsWith("IMG_", day.InFileName);
		}

		[Fact]
		public void UnreadableOrCancelledGalleryPickShowsThePickersError()
		{
			var phone = Start("badpick", useGallery: true);
			phone.Run("tap btnCheckIn");
			var unreadable = Path.GetTempFileName();
			File.WriteAllText(unreadable, "not an image");
			phone.Run("gallery " + unreadable);
			var screen = phone.Run("tap btnCapture");
			Assert.Contains("-- dialog: Error --", screen);
			// The decode error from the picker reaches the user, and the image view stays empty.
			Assert.Contains("Bitmap could not be decoded", screen);
			Assert.Contains("ImageView image: (no image)", screen);
			phone.Run("ok");
			phone.Run("gallery cancel");
			Assert.Contains("Task Cancelled", phone.Run("tap btnCapture"));
		}

		[Fact]
		public void HistoryShowsTodayAndAppendsAPickedEarlierMonth()
		{
			var phone = Start("1");
			CheckIn(phone, AtBranch);
			phone.Run("ok");
			var history = phone.Run("tap btnHistory");
			Assert.Contains("GridView gridview: 1 rows", history);
			Assert.Contains("[0] " + DateTime.Today.ToString("dd/MMM/yyyy"), history);
			Assert.Contains("In Remarks: on \"time\"", phone.Run("item gridview 0"));
			phone.Run("back");
			phone.Run("tap button1");
			// The date picker takes a 0-based month, so 9 means October. The grid keeps today's
			// row at [0] and adds the October rows after it.
			var october = phone.Run("date 2026 9 5");
			Assert.Contains("Button button1: 05/Oct/2026", october);
			Assert.Contains("GridView gridview: 4 rows", october);
			Assert.Contains("[1] 05/Oct/2026 | 09:02 - 17:45", october);
			phone.Run("tap button1");
			// Picking another day in October keeps 4 rows, so the same month is not added twice.
			Assert.Contains("GridView gridview: 4 rows", phone.Run("date 2026 9 10"));
		}

		[Fact]
		public void RowOpensTheDaysDetailAndBackReturnsToTheGrid()
		{
			var phone = Start("1");
			phone.Run("tap btnHistory");
			phone.Run("tap button1");
			var november = phone.Run("date 2026 10 2");
			// The November row's index depends on whether user "1" already has a row for today
			// from the other history test, so it is read from the grid rather than fixed.
			var detail = phone.Run("item gridview " + Regex.Match(november, @"\[(\d+)\] 02/Nov/2026").Groups[1].Value);
			Assert.Contains("[0] 02/Nov/2026 | 09:00 - 18:05 | In Remarks: On site | Out Remarks: Late meeting | In Photo: Asha_02112026090000.jpg", detail);
			Assert.Contains("In Location: 27.7172, 85.3240 | Out Location: 27.7172, 85.3240", detail);
			Assert.DoesNotContain("button1", detail);
			// Back returns to the grid screen, whose date button shows its initial label again.
			Assert.Contains("Button button1: Select Date", phone.Run("back"));
		}
	}
}
