using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// a test with the game-server stand-in on a free loopback port, and the game pointed at it
	public abstract class ServerTest : HostTest
	{
		protected GameServer.Server server;
		protected string dataFile;
		/// <summary>
		/// Fields are included because the server's data types keep their values in fields.
		/// </summary>
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
		protected readonly persistence persist;

		protected ServerTest()
		{
			server = GameServer.Server.Start(FreePort());
			persist = persistence.instance;
			// The prefix is stored without its trailing slash, since paths are appended to
			// serverURL.
			persist.server.serverURL = server.Prefix.TrimEnd('/');
		}

		public override void Dispose()
		{
			// The server is stopped before the host is torn down.
			server.Stop();
			base.Dispose();
		}

		protected static void Click(string name) { UnityHost.Click(UnityHost.Find(name)); }

		protected static void Ask(string words) { Assert.True(UnityHost.Press(words), "no button: " + words); }

		// the server restarted on a data file that holds Ivana's account (id 1, "ivana@example.com", "secret") and these scores
		protected void Seed(int level, int pellets, int daily, DateTime awarded, params GameServer.Score[] scores)
		{
			// next_id is 2, so an account created later does not reuse id 1.
			GameServer.Data data = new GameServer.Data { next_id = 2 };
			data.accounts.Add(new GameServer.Account { id = 1, mail = "ivana@example.com", name = "Ivana", country = "HR", level = level, pellets = pellets, daily_pellets = daily,
				pass = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("secret"))), date_awarded = awarded.ToString("yyyy-MM-dd HH:mm:ss") });
			data.scores.AddRange(scores);
			dataFile = Path.Combine(dataPath, "server.json");
			Directory.CreateDirectory(dataPath);
			File.WriteAllText(dataFile, JsonSerializer.Serialize(data, json));
			// The server is started again on a new port with the file, and serverURL follows the
			// new prefix.
			server.Stop();
			server = GameServer.Server.Start(FreePort(), dataFile);
			persist.server.serverURL = server.Prefix.TrimEnd('/');
		}

		// the account as the seeded server keeps it now
		protected GameServer.Account Kept() { return JsonSerializer.Deserialize<GameServer.Data>(File.ReadAllText(dataFile), json).accounts[0]; }

		// the login window, as a returning player uses it
		protected void LogIn(string mail = "ivana@example.com")
		{
			// The welcome screen shows only on some starts, and "Continue" gets past it.
			if (UnityHost.ScreenShows("Welcome, shooter")) Ask("Continue");
			Click("login_button");
			UnityHost.Type(0, mail);
			UnityHost.Type(1, "secret");
			Ask("Login");
			Assert.True(UnityHost.RunUntil(() => persistence.instance.server.user_logged_in, 5));
		}

		protected static int FreePort()
		{
			// Port 0 lets the system pick a free port. The listener is stopped so that the server
			// can bind that port.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		// a component, with the art its scene held (objects, text meshes, sprites, animator, colliders) as plain
		// objects, and empty arrays where Unity would have deserialized them
		protected static T Make<T>(string name, GameObject on = null) where T : MonoBehaviour
		{
			T c = (on ?? new GameObject(name)).AddComponent<T>();
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null) continue;
				// Only public instance fields still null are filled. Transform is skipped because
				// every GameObject already has one. MonoBehaviours are left alone.
				if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
				else if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t != typeof(Transform))
					f.SetValue(c, new GameObject(f.Name).AddComponent(t));
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
			}
			return c;
		}

		// the start as the player does it: the boot scene checks the server, then loads the menu
		protected void BootToMenu()
		{
			Scenes.Register();
			UnityHost.LoadScene("0_BOOT");
			// Ten seconds are allowed for the server check and the menu load.
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 10));
			UnityHost.Run(1f);
		}

		protected static T Find<T>(string name) where T : Component { return UnityHost.Find(name).GetComponent<T>(); }

	}
}
