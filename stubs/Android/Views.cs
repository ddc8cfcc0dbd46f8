// Stand-in for Mono.Android's Android.Views, Android.Widget and Android.Graphics: views built from the app's layout XML,
// the widgets the app uses, and bitmaps handed on to SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using SkiaSharp;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public class View : Java.Lang.Object
	{
		public int Id { get; set; }
		public ViewStates Visibility { get; set; }
		public int BackgroundResource { get; private set; }

		public event EventHandler Click;

		public bool PerformClick()
		{
			var click = Click;
			click?.Invoke(this, EventArgs.Empty);
			return click != null;
		}

		public void SetBackgroundResource(int resid) => BackgroundResource = resid;

		public T FindViewById<T>(int id) where T : View => (T)Find(id);

		internal virtual View Find(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public int ChildCount => children.Count;

		public View GetChildAt(int index) => children[index];

		public void AddView(View child) => children.Add(child);

		public void RemoveAllViews() => children.Clear();

		internal override View Find(int id) => base.Find(id) ?? children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
	}

	// Reads Resources/layout/NAME.xml, NAME found in the app's Resource.Layout, and makes a view for each element.
	public class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		internal static Type App;

		internal static int Value(string kind, string name) => (int)App.GetNestedType(kind).GetField(name).GetValue(null);

		internal static string Name(string kind, int id) => App.GetNestedType(kind).GetFields().First(f => (int)f.GetValue(null) == id).Name;

		internal static string File(string folder, string kind, int id, string extension) => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", folder, Name(kind, id) + extension);

		/// <summary>
		/// The root is ignored: the built view is neither added to it nor given its layout
		/// parameters, unlike Android, which with a non-null root attaches the view and returns the
		/// root.
		/// </summary>
		public View Inflate(int resource, ViewGroup root) => Build(XElement.Load(File("layout", "Layout", resource, ".xml")));

		static View Build(XElement element)
		{
			var name = element.Name.LocalName.Split('.').Last();
			var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetTypes().First(t => t.Name == name && typeof(View).IsAssignableFrom(t)));
			// Only the id, text and visibility attributes are read; the inflater drops every other
			// attribute, which Android's would apply.
			var id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = Value("Id", id.Substring(id.IndexOf('/') + 1));
			if (view is Android.Widget.TextView text)
				text.Text = (string)element.Attribute(android + "text");
			view.Visibility = Enum.Parse<ViewStates>((string)element.Attribute(android + "visibility") ?? "visible", true);
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}
	}
}

namespace Android.Widget
{
	public class TextView : View
	{
		public enum BufferType
		{
			Normal,
			Spannable,
			Editable,
		}

		public string Text { get; set; }

		/// <summary>
		/// The buffer type is ignored and the text is kept as a plain string.
		/// </summary>
		public void SetText(string text, BufferType type) => Text = text;
	}

	public class EditText : TextView
	{
	}

	public class Button : TextView
	{
	}

	public class LinearLayout : ViewGroup
	{
	}

	public class FrameLayout : ViewGroup
	{
	}

	public class ScrollView : FrameLayout
	{
	}

	public class ImageView : View
	{
		public Bitmap Bitmap { get; private set; }

		public void SetImageBitmap(Bitmap bm) => Bitmap = bm;

		public void SetImageURI(Android.Net.Uri uri) => Bitmap = BitmapFactory.DecodeFile(uri.Path);

		// The app clears the image with a null drawable, and sets no other.
		public void SetImageDrawable(Drawable drawable) => Bitmap = null;

		public void SetImageResource(int resId) => Bitmap = BitmapFactory.DecodeFile(LayoutInflater.File("drawable", "Drawable", resId, ".png"));
	}

	public class ImageButton : ImageView
	{
	}

	public class Spinner : View
	{
		BaseAdapter adapter;

		public BaseAdapter Adapter
		{
			get => adapter;
			set
			{
				adapter = value;
				SelectedItemPosition = 0;
			}
		}

		public int SelectedItemPosition { get; private set; }
		public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < (adapter?.Count ?? 0) ? adapter.GetItem(SelectedItemPosition) : null;

		public void SetSelection(int position) => SelectedItemPosition = position;
	}

	// Its rows are the adapter's views, made again when the adapter changes.
	public class GridView : ViewGroup
	{
		BaseAdapter adapter;

		public BaseAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter != null)
					adapter.Changed -= Fill;
				adapter = value;
				if (adapter != null)
					adapter.Changed += Fill;
				Fill();
			}
		}

		void Fill()
		{
			RemoveAllViews();
			for (int i = 0; i < (adapter?.Count ?? 0); i++)
				AddView(adapter.GetView(i, null, this));
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		internal event Action Changed;

		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem(int position);

		public abstract long GetItemId(int position);

		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public class ArrayAdapter<T> : BaseAdapter
	{
		readonly IList<T> objects;

		/// <summary>
		/// The context and row layout are unused: rows are bare TextViews, where Android's
		/// ArrayAdapter inflates the given resource for each row.
		/// </summary>
		public ArrayAdapter(Android.Content.Context context, int textViewResourceId, IList<T> objects)
		{
			this.objects = objects;
		}

		public override int Count => objects.Count;

		public override Java.Lang.Object GetItem(int position) => new Java.Lang.String(objects[position].ToString());

		public override long GetItemId(int position) => position;

		public override View GetView(int position, View convertView, ViewGroup parent) => new TextView { Text = objects[position].ToString() };

		public int GetPosition(T item) => objects.IndexOf(item);
	}
}

namespace Android.Graphics
{
	public class Bitmap : Java.Lang.Object
	{
		public Bitmap(SKBitmap sk)
		{
			Sk = sk;
		}

		public SKBitmap Sk { get; }
		public int Width => Sk.Width;
		public int Height => Sk.Height;

		public bool Compress(CompressFormat format, int quality, Stream stream) => Sk.Encode(stream, format.Format, quality);

		public override void Dispose()
		{
			base.Dispose();
			Sk.Dispose();
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);

			CompressFormat(SKEncodedImageFormat format)
			{
				Format = format;
			}

			internal SKEncodedImageFormat Format { get; }
		}
	}

	public static class BitmapFactory
	{
		// Null when the file is missing or unreadable, as on Android.
		public static Bitmap DecodeFile(string pathName)
		{
			var sk = File.Exists(pathName) ? SKBitmap.Decode(pathName) : null;
			return sk == null ? null : new Bitmap(sk);
		}
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public RectF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Width() => Right - Left;

		public float Height() => Bottom - Top;
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
	}
}
