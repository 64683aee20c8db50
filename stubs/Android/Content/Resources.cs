// Stand-in for Android.Content.Res.Resources: the app's resources are the files of its Resources/ folder, embedded
// in the assembly that holds its generated Resource class, and named by that class's ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		static Dictionary<int, (string Kind, string Name)> names;
		static Dictionary<(string, string), int> ids;
		static Assembly app;

		internal static void Load(Type designer)
		{
			names = new Dictionary<int, (string, string)>();
			ids = new Dictionary<(string, string), int>();
			app = designer.Assembly;
			foreach (var kind in designer.GetNestedTypes())
				foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
				{
					var key = (kind.Name.ToLowerInvariant(), f.Name);
					var id = (int)f.GetValue(null);
					names[id] = key;
					ids[key] = id;
				}
		}

		// The app's Resource class: the one whose assembly carries a Resources/ folder.
		static void EnsureLoaded()
		{
			if (names != null)
				return;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
			{
				if (!asm.GetManifestResourceNames().Any(n => n.StartsWith("Resources/")))
					continue;
				var designer = asm.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
				if (designer != null)
				{
					Load(designer);
					return;
				}
			}
			throw new InvalidOperationException("No application resources are loaded.");
		}

		internal static (string Kind, string Name) Entry(int id)
		{
			EnsureLoaded();
			if (!names.TryGetValue(id, out var entry))
				throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			return entry;
		}

		internal static int Identifier(string kind, string name)
		{
			EnsureLoaded();
			return ids.TryGetValue((kind, name), out var id) ? id : 0;
		}

		// The resource's file, e.g. layout/welcome_swipe.xml or raw/personal_call.mp3.
		internal static Stream Open(int id, out string fileName)
		{
			var (kind, name) = Entry(id);
			// A folder with qualifiers, such as drawable-hdpi, never matches this prefix, while
			// Android picks the qualified folder that best fits the device.
			var prefix = "Resources/" + kind + "/" + name + ".";
			fileName = app.GetManifestResourceNames().Select(n => n.Replace('\\', '/')).FirstOrDefault(n => n.StartsWith(prefix));
			if (fileName == null)
				throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " has no file " + prefix + "*");
			return app.GetManifestResourceStream(fileName) ?? app.GetManifestResourceStream(fileName.Replace('/', '\\'));
		}

		internal static XElement OpenXml(int id)
		{
			using (var stream = Open(id, out _))
				return XDocument.Load(stream).Root;
		}

		public string GetResourceEntryName(int resid) => Entry(resid).Name;

		/// <summary>
		/// Only Resources/values/strings.xml is read, and the element's text is given as written,
		/// while Android picks the values folder for the device's language and configuration and
		/// unescapes the text.
		/// </summary>
		public string GetString(int id)
		{
			var name = Entry(id).Name;
			using (var stream = app.GetManifestResourceStream("Resources/values/strings.xml"))
			{
				var text = stream == null ? null : XDocument.Load(stream).Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name);
				if (text == null)
					throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
				return text.Value;
			}
		}

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}
}
