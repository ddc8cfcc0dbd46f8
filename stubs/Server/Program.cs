// Replacement of the attendance API server: the routes the app calls, with the records kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

Api.Build(args).Run();

public static class Api
{
	// Starts from attendance.json; a user's first submission of a day is the check-in, later ones the check-out.
	public static List<Day> Days { get; } = Load<List<Day>>("attendance.json");

	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateBuilder(args);
		builder.Services.ConfigureHttpJsonOptions(o =>
		{
			o.SerializerOptions.PropertyNamingPolicy = null;
			o.SerializerOptions.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
		});
		var app = builder.Build();
		var api = app.MapGroup("/Api/Attendance");
		api.MapGet("/GetLocationDropDown", () => Answer(true, "", data: Load<JsonElement>("locations.json")));
		api.MapPost("/SubmitAttendance", (Submission model) => Submit(model));
		api.MapGet("/GetLoginTime", (string userId) =>
		{
			lock (Days)
				return Answer(true, "", Today(userId)?.InTime ?? TimeSpan.Zero);
		});
		api.MapGet("/GetLoginHistory", (string userId, int month, int year) =>
		{
			month = month == 0 ? DateTime.Today.Month : month;
			year = year == 0 ? DateTime.Today.Year : year;
			lock (Days)
				return Answer(true, "", data: Days.Where(d => d.UserId == userId && d.Date.Month == month && d.Date.Year == year).OrderBy(d => d.Date).ToList());
		});
		return app;
	}

	static IResult Submit(Submission model)
	{
		if (string.IsNullOrEmpty(model.UserId))
			return Answer(false, "User id is required.");
		if (model.ImageBytes == null || model.ImageBytes.Length == 0)
			return Answer(false, "Image is required.");
		var now = DateTime.Now;
		var time = new TimeSpan(now.Hour, now.Minute, now.Second);
		lock (Days)
		{
			var day = Today(model.UserId);
			if (day == null)
			{
				Days.Add(new Day { UserId = model.UserId, Date = new DateTime(now.Year, now.Month, now.Day), InTime = time, InRemarks = model.Remarks, InFileName = model.FileName, InImage = model.ImageBytes, InLat = model.Latitude, InLong = model.Longitude });
				return Answer(true, "Checked in at " + time.ToString(@"hh\:mm"));
			}
			day.OutTime = time;
			day.OutRemarks = model.Remarks;
			day.OutFileName = model.FileName;
			day.OutImage = model.ImageBytes;
			day.OutLat = model.Latitude;
			day.OutLong = model.Longitude;
			return Answer(true, "Checked out at " + time.ToString(@"hh\:mm"));
		}
	}

	static Day Today(string userId) => Days.Find(d => d.UserId == userId && d.Date == DateTime.Today);

	static IResult Answer(bool isSuccess, string message, object record = null, object data = null) =>
		Results.Json(new { IsSuccess = isSuccess, Message = message, Record = record, Data = data });

	static T Load<T>(string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)));

	public class Submission
	{
		public string UserId { get; set; }
		public string FileName { get; set; }
		public byte[] ImageBytes { get; set; }
		public string Remarks { get; set; }
		public decimal Longitude { get; set; }
		public decimal Latitude { get; set; }
	}

	public class Day
	{
		public string UserId { get; set; }
		public DateTime Date { get; set; }
		public TimeSpan InTime { get; set; }
		public TimeSpan? OutTime { get; set; }
		public string Time => InTime.ToString(@"hh\:mm") + " - " + OutTime?.ToString(@"hh\:mm");
		public string InRemarks { get; set; }
		public string OutRemarks { get; set; }
		public string InFileName { get; set; }
		public string OutFileName { get; set; }
		public decimal? InLat { get; set; }
		public decimal? InLong { get; set; }
		public decimal? OutLat { get; set; }
		public decimal? OutLong { get; set; }
		[JsonIgnore]
		public byte[] InImage { get; set; }
		[JsonIgnore]
		public byte[] OutImage { get; set; }
	}
}
