// Stand-in for the Android Support libraries: v4 fragments, v7 AppCompatActivity and the Design text field.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		bool created;

		public Fragment()
		{
		}

		protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Bundle Arguments { get; set; }
		public Activity Activity { get; private set; }

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

		public virtual void OnViewCreated(View view, Bundle savedInstanceState)
		{
		}

		public virtual void OnViewStateRestored(Bundle savedInstanceState)
		{
		}

		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
		}

		// Puts the fragment's view in the container, with the lifecycle calls Android makes.
		internal void Attach(Activity activity, ViewGroup container)
		{
			Activity = activity;
			if (!created)
				OnCreate(null);
			created = true;
			var view = OnCreateView(activity.LayoutInflater, container, null);
			container.AddView(view);
			OnViewCreated(view, null);
			OnViewStateRestored(null);
		}
	}

	public class FragmentManager
	{
		readonly Activity activity;
		readonly Dictionary<int, Fragment> added = new Dictionary<int, Fragment>();
		readonly Stack<(int, Fragment)> backStack = new Stack<(int, Fragment)>();

		internal FragmentManager(Activity activity)
		{
			this.activity = activity;
		}

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

		public bool PopBackStackImmediate()
		{
			if (backStack.Count == 0)
				return false;
			var (containerViewId, fragment) = backStack.Pop();
			Show(containerViewId, fragment);
			return true;
		}

		internal int Replace(int containerViewId, Fragment fragment, bool addToBackStack)
		{
			if (addToBackStack)
				backStack.Push((containerViewId, added.GetValueOrDefault(containerViewId)));
			Show(containerViewId, fragment);
			return addToBackStack ? backStack.Count - 1 : -1;
		}

		void Show(int containerViewId, Fragment fragment)
		{
			var container = activity.FindViewById<ViewGroup>(containerViewId);
			// Clears every view in the container, while Android's replace removes only the
			// fragments added to that container and leaves its other views in place.
			container.RemoveAllViews();
			added[containerViewId] = fragment;
			fragment?.Attach(activity, container);
		}
	}

	public class FragmentTransaction
	{
		readonly FragmentManager manager;
		int containerViewId;
		Fragment fragment;
		bool addToBackStack;

		internal FragmentTransaction(FragmentManager manager)
		{
			this.manager = manager;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			this.containerViewId = containerViewId;
			this.fragment = fragment;
			return this;
		}

		/// <summary>
		/// The name is ignored here, unlike Android, which keeps it so a later pop can return to a
		/// named entry.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name)
		{
			addToBackStack = true;
			return this;
		}

		/// <summary>
		/// Applies the transaction at once, unlike Android, whose Commit only schedules it to run
		/// later on the main thread.
		/// </summary>
		public int Commit() => manager.Replace(containerViewId, fragment, addToBackStack);
	}
}

namespace Android.Support.V7.App
{
	public class AppCompatActivity : Activity
	{
		public AppCompatActivity()
		{
			SupportFragmentManager = new Android.Support.V4.App.FragmentManager(this);
		}

		public Android.Support.V4.App.FragmentManager SupportFragmentManager { get; }

		public override void OnBackPressed()
		{
			if (!SupportFragmentManager.PopBackStackImmediate())
				base.OnBackPressed();
		}
	}
}

namespace Android.Support.Design.Widget
{
	public class TextInputEditText : Android.Widget.EditText
	{
	}
}
