// Stand-in for Mono.Android's Java.IO.File: a path on this machine's file system.
namespace Java.IO
{
	public partial class File : Java.Lang.Object
	{
		readonly string path;

		public File (string path)
		{
			this.path = path;
		}

		public string AbsolutePath {
			get { return System.IO.Path.GetFullPath (path); }
		}
	}
}
