// Replacement of the app's server (stubs/Server): the REST API of SERVER-API.md on ASP.NET Core, data in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using fenmeRen.Model;
using fenmeRen.Utils;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Server
{
	public static partial class ServerHost
	{
		public static void Main(string[] args)
		{
			Build(args).Run();
		}

		/// <summary>Starts a server in this process on url ("http://127.0.0.1:0" takes a free port: read it from Urls).</summary>
		public static WebApplication Start(string url)
		{
			var app = Build(new[] { "--urls", url });
			app.Start();
			return app;
		}

		public static WebApplication Build(string[] args)
		{
			var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ApplicationName = typeof(ServerHost).Assembly.GetName().Name });
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			var store = Store.Seeded();
			builder.Services.AddSingleton(store);
			var app = builder.Build();
			MapHub(app, store);
			MapUsers(app, store);
			MapConsultants(app, store);
			MapQuestions(app, store);
			MapSocial(app, store);
			MapMoney(app, store);
			return app;
		}

		/// <summary>The SignalR 2 chat hub (stubs/Server/SignalR) implements this to map /signalr on the same store.</summary>
		static partial void MapHub(WebApplication app, Store store);

		class NoPassword : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				var p = base.CreateProperty(member, ms);
				if (p.PropertyName == "Password" && typeof(YUser).IsAssignableFrom(p.DeclaringType))
					p.ShouldSerialize = o => false;
				return p;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new NoPassword() };

		/// <summary>A JSON answer; build it inside lock (store) so the objects don't change while written.</summary>
		internal static IResult Json(object o)
		{
			return Results.Content(JsonConvert.SerializeObject(o, settings), "application/json");
		}

		/// <summary>An error in the RestResponseError shape the client's CheckRestResponse reads.</summary>
		internal static IResult Error(int code, string message)
		{
			return Results.Content(JsonConvert.SerializeObject(new RestResponseError { Code = code, Message = message }), "application/json", Encoding.UTF8, code);
		}

		internal static IResult NotSignedIn()
		{
			return Error(401, "Not signed in");
		}

		internal static async Task<T> Body<T>(HttpRequest r)
		{
			using (var reader = new StreamReader(r.Body))
				return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
		}

		internal static string Str(HttpRequest r, string key)
		{
			return r.Query[key].ToString();
		}

		internal static int Int(HttpRequest r, string key)
		{
			int.TryParse(r.Query[key], out var v);
			return v;
		}

		internal static float Float(HttpRequest r, string key)
		{
			var s = Str(r, key);
			if (!float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v))
				float.TryParse(s, out v);
			return v;
		}

		/// <summary>Page numbers start at 0 (the client sends (from + 1) / size).</summary>
		internal static List<T> Page<T>(IEnumerable<T> items, int index, int size)
		{
			return items.Skip(Math.Max(index, 0) * Math.Max(size, 0)).Take(size > 0 ? size : int.MaxValue).ToList();
		}

		internal static bool Has(string text, string keyword)
		{
			return text != null && text.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		/// <summary>The signed-in user named by the header token = base64(LoginName + "&amp;" + Password), or null; call inside lock (store).</summary>
		internal static YUser Me(Store s, HttpRequest r)
		{
			string token;
			try { token = Encoding.UTF8.GetString(Convert.FromBase64String(r.Headers["token"].ToString())); }
			catch (FormatException) { return null; }
			return s.Users.FirstOrDefault(u => u.LoginName != null && token.Length > u.LoginName.Length
				&& token.StartsWith(u.LoginName + "&", StringComparison.OrdinalIgnoreCase) && token.Substring(u.LoginName.Length + 1) == u.Password);
		}

		internal static string DisplayName(YUser u)
		{
			return u == null ? null : string.IsNullOrEmpty(u.NickName) ? u.Name : u.NickName;
		}
	}
}
