// Stand-in for Android.Media's MediaPlayer and MediaRecorder: they keep the state a player or recorder goes through;
// no sound is played or heard. A player started without looping completes in the main thread's next turn; the
// recorder writes an AMR file of silent frames as long as the recording lasted; one recorder at a time has the microphone.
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
		enum State { Idle, Initialized, Prepared, Started, PlaybackCompleted, Stopped, Released }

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
			Xamarin.Forms.Platform.Android.Forms.BeginInvokeOnMainThread(() => {
				if (state != State.Started || Looping)
					return;
				state = State.PlaybackCompleted;
				Completion?.Invoke(this, EventArgs.Empty);
			});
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
		// The recorder recording now: another's start fails meanwhile, as when another app holds the microphone.
		static MediaRecorder microphone;
		string output;
		bool recording;
		DateTime started;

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

		public void Start()
		{
			if (microphone != null && microphone != this)
				throw new InvalidOperationException("start failed.");
			microphone = this;
			recording = true;
			started = DateTime.UtcNow;
		}

		/// <summary>Ends the recording: the "#!AMR" header and one silent (no data) frame for each 20 ms.</summary>
		public void Stop()
		{
			if (!recording)
				throw new InvalidOperationException("stop called in an invalid state");
			recording = false;
			microphone = null;
			var frames = (int)Math.Max(1, (DateTime.UtcNow - started).TotalMilliseconds / 20);
			var amr = new byte[6 + frames];
			System.Text.Encoding.ASCII.GetBytes("#!AMR\n").CopyTo(amr, 0);
			for (int i = 6; i < amr.Length; i++)
				amr[i] = 0x7C;
			File.WriteAllBytes(output, amr);
		}

		public void Reset()
		{
			if (microphone == this)
				microphone = null;
			output = null;
			recording = false;
		}

		public void Release() => Reset();
	}
}
