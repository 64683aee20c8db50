// Stand-in for Android.Media's MediaPlayer and MediaRecorder: they keep the state a player or recorder goes through;
// no sound is played or recorded (the recorder writes an empty file where a recording would be).
using System;
using System.IO;
using Android.Content;
using Android.Content.Res;

namespace Android.Media
{
	public enum AudioSource { Mic = 1 }

	public enum OutputFormat { ThreeGpp = 1 }

	public enum AudioEncoder { AmrNb = 1 }

	public class MediaPlayer : Java.Lang.Object
	{
		enum State { Idle, Initialized, Prepared, Started, Stopped, Released }

		State state = State.Idle;

		public event EventHandler Completion;

		public string DataSource { get; private set; }
		public bool Looping { get; set; }
		public bool IsPlaying => state == State.Started;

		/// <summary>A player of the raw resource, prepared to start; null if the resource can't be opened.</summary>
		public static MediaPlayer Create(Context context, int resid)
		{
			try
			{
				using (Resources.Open(resid, out var file))
				{
					var player = new MediaPlayer { DataSource = file, state = State.Prepared };
					return player;
				}
			}
			catch (Resources.NotFoundException)
			{
				return null;
			}
		}

		public void SetDataSource(string path)
		{
			Require(state == State.Idle, "setDataSource");
			if (!File.Exists(path))
				throw new IOException("setDataSource failed: " + path);
			DataSource = path;
			state = State.Initialized;
		}

		public void Prepare()
		{
			Require(state == State.Initialized || state == State.Stopped, "prepare");
			state = State.Prepared;
		}

		public void Start()
		{
			Require(state == State.Prepared || state == State.Started, "start");
			state = State.Started;
		}

		public void Stop()
		{
			Require(state != State.Idle && state != State.Initialized && state != State.Released, "stop");
			state = State.Stopped;
		}

		public void Reset()
		{
			Require(state != State.Released, "reset");
			state = State.Idle;
			DataSource = null;
		}

		public void Release()
		{
			state = State.Released;
		}

		void Require(bool allowed, string call)
		{
			if (!allowed)
				throw new InvalidOperationException(call + " called in state " + state);
		}
	}

	public class MediaRecorder : Java.Lang.Object
	{
		string output;
		bool recording;

		public void SetAudioSource(AudioSource source)
		{
		}

		public void SetOutputFormat(OutputFormat format)
		{
		}

		public void SetAudioEncoder(AudioEncoder encoder)
		{
		}

		public void SetOutputFile(string path) => output = path;

		public void Prepare()
		{
			if (output == null)
				throw new InvalidOperationException("prepare called before setOutputFile");
			File.WriteAllBytes(output, Array.Empty<byte>());
		}

		public void Start() => recording = true;

		public void Stop()
		{
			if (!recording)
				throw new InvalidOperationException("stop called in an invalid state");
			recording = false;
		}

		public void Reset()
		{
			output = null;
			recording = false;
		}
	}
}
