using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using fenmeRen.Config;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json.Linq;
using Xunit;

namespace valraRex.Tests
{
	/// <summary>The other party of a call or chat: a plain hub connection signed in as Id, keeping each call of the given hub methods that it receives.</summary>
	class Party
	{
		/// <summary>Every call the hub makes to a client.</summary>
		public static readonly string[] Everything = { "ReceiveChatMessage", "ReceiveCall", "CallAccepted", "CallEnded", "CallCanceled", "CallRejected" };
		static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
		public readonly int Id;
		public readonly HubConnection Connection = new HubConnection(AppConfig.ChatURL);
		public readonly IHubProxy Hub;
		readonly BlockingCollection<(string Method, IList<JToken> Args)> calls = new BlockingCollection<(string, IList<JToken>)>();

		public Party(int id, params string[] methods)
		{
			Id = id;
			Hub = Connection.CreateHubProxy("SolnenexChathub");
			foreach (var m in methods)
				Hub.Subscribe(m).Received += args => calls.Add((m, args));
		}

		/// <summary>A party connected and signed in.</summary>
		public static Party SignedIn(int id, params string[] methods)
		{
			var party = new Party(id, methods);
			Assert.True(party.SignIn().Wait(Wait));
			return party;
		}

		public async Task SignIn()
		{
			await Connection.Start().WaitAsync(Wait);
			await Hub.Invoke("LoginUser", Id).WaitAsync(Wait);
		}

		public IList<JToken> Next(string method)
		{
			Assert.True(calls.TryTake(out var c, Wait), "nothing received");
			Assert.Equal(method, c.Method);
			return c.Args;
		}

		public void Call(string method, params object[] args) => Assert.True(Hub.Invoke(method, args).Wait(Wait));

		public bool Quiet => calls.Count == 0;
	}
}
