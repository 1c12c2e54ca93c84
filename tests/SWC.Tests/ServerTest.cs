using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// a test with the game-server stand-in on a free loopback port, and the game pointed at it
	public abstract class ServerTest : HostTest
	{
		protected readonly GameServer.Server server;
		protected readonly persistence persist;

		protected ServerTest()
		{
			server = GameServer.Server.Start(FreePort());
			persist = persistence.instance;
			persist.server.serverURL = server.Prefix.TrimEnd('/');
		}

		public override void Dispose()
		{
			server.Stop();
			base.Dispose();
		}

		protected static int FreePort()
		{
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
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 10));
			UnityHost.Run(1f);
		}

		protected static T Find<T>(string name) where T : Component { return UnityHost.Find(name).GetComponent<T>(); }

	}
}
