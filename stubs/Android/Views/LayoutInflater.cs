// Stand-in for Android.Views.LayoutInflater: builds views from the app's layout XML (Resources/layout/NAME.xml):
// the element names the view's class, android:id, text, visibility, src and background set it up.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace Android.Views
{
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static Dictionary<string, Type> viewTypes;
		readonly Context context;

		internal LayoutInflater(Context context)
		{
			this.context = context;
		}

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = Create(Resources.OpenXml(resource));
			if (root == null || !attachToRoot)
				return view;
			root.AddView(view);
			return root;
		}

		View Create(XElement e)
		{
			var view = (View)Activator.CreateInstance(ViewType(e), context);
			var id = Reference((string)e.Attribute(android + "id"), "id");
			view.Id = id == 0 ? -1 : id;
			var text = (string)e.Attribute(android + "text");
			if (text != null && view is TextView textView)
				textView.Text = text.StartsWith("@string/") ? context.Resources.GetString(Reference(text, "string")) : text;
			var visibility = (string)e.Attribute(android + "visibility");
			if (visibility != null)
				view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
			var src = Reference((string)e.Attribute(android + "src"), "drawable");
			if (src != 0 && view is ImageView image)
				image.SetImageResource(src);
			var background = Reference((string)e.Attribute(android + "background"), "drawable");
			if (background != 0)
				view.SetBackgroundResource(background);
			foreach (var child in e.Elements())
				((ViewGroup)view).AddView(Create(child));
			return view;
		}

		// "@+id/name", "@id/name", "@drawable/name": the id that the app's Resource class gives the name.
		static int Reference(string value, string kind)
		{
			var prefix = value == null ? null : new[] { "@+" + kind + "/", "@" + kind + "/" }.FirstOrDefault(value.StartsWith);
			return prefix == null ? 0 : Resources.Identifier(kind, value.Substring(prefix.Length));
		}

		// The element's name is the class's (LinearLayout) or its Java name (android.support.v4.view.ViewPager).
		static Type ViewType(XElement e)
		{
			if (viewTypes == null)
				viewTypes = AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => !a.IsDynamic && (a == typeof(View).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(View).Assembly.GetName().Name)))
					.SelectMany(a => a.GetTypes())
					.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(new[] { typeof(Context) }) != null)
					.GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
			// Only the last part of the element's name is looked up. Where several view classes
			// share that simple name, the first one found is used. Android instead loads the full
			// class name.
			var name = e.Name.LocalName.Split('.').Last();
			if (viewTypes.TryGetValue(name, out var type))
				return type;
			// Android throws an InflateException here, not an InvalidOperationException.
			throw new InvalidOperationException("Binary XML file: Error inflating class " + e.Name.LocalName);
		}
	}
}
