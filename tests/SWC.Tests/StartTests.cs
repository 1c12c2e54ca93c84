using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J1 and J2 through the player's own scene builders
	public class StartTests : HostTest
	{
		public StartTests() { Scenes.Register(); }

		static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Fact]
		public void BootWithNoServerShowsOfflineBoardAndLoadsMenu()
		{
			persistence.instance.server.serverURL = "http://localhost:" + FreePort() + "/swc";
			string title = null, status = null;
			UnityHost.SceneUnloading += s => { title = UnityHost.Find("board_title").GetComponent<TextMesh>().text; status = UnityHost.Find("status_board_up").GetComponent<TextMesh>().text; };
			UnityHost.LoadScene("0_BOOT");
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "1_MENU", 5f));
			Assert.Equal("OFFLINE mode", title);
			Assert.Equal("server: OFFLINE", status);
			Assert.False(persistence.instance.server.is_online);
		}

		[Fact]
		public void AgreementIsKeptSoTheNextStartShowsRegisterAtOnce()
		{
			UnityHost.LoadScene("0_INIT");
			UnityHost.Run(0.2f);
			Assert.True(UnityHost.Find("agreement_layer").activeSelf);
			UnityHost.Click(UnityHost.Find("agree"));
			Assert.True(UnityHost.Find("register_layer").activeSelf);
			Assert.False(UnityHost.Find("agreement_layer").activeSelf);

			UnityHost.Reset();
			UnityHost.LoadScene("0_INIT");
			UnityHost.Run(0.2f);
			Assert.False(UnityHost.Find("agreement_layer").activeSelf);
			Assert.True(UnityHost.Find("register_layer").activeSelf);
		}
	}
}
