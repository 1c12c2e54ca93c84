using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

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

		// the boot scene (J1): the server check and its boards; the menu load left out
		protected serverCheck Boot()
		{
			serverCheck sc = Make<serverCheck>("boot");
			sc.load_first_level = false;
			sc.status_info_gui = Make<checkGUI>("status");
			sc.version_info_gui = Make<checkGUI>("version");
			sc.gun_preview = Make<gunPreviewLoader>("preview");
			sc.gun_preview.guns = new[] { new GameObject("rifle") };
			UnityHost.RunUntil(() => !string.IsNullOrEmpty(sc.board_title.text), 10);
			return sc;
		}

		protected class Menu
		{
			public menuMaster mm;
			public profileEditorTable pet;
			public menuUserManagement mum;
			public LCD_leaderboard lcd;
		}

		// the menu parts that the account window and the results board go through; menuMaster stays disabled
		// (its Start sets up the whole room)
		protected Menu BuildMenu()
		{
			Menu m = new Menu();
			m.mm = Make<menuMaster>("menu");
			m.mm.enabled = false;
			m.mm.persist = persist;
			Make<questionare>("menu", m.mm.gameObject);
			m.mm.cam_menu = Make<camMenuMessenger>("camera");
			m.mm.cam_menu.awardUI = Make<awardsGUI>("awards");
			m.mm.tour_operator = Make<tourOperator>("tournament");
			m.mm.score_check = Make<scoreCheck>("menu", m.mm.gameObject);
			m.mm.score_check.lcd_leaderboard = m.lcd = Make<LCD_leaderboard>("results");
			m.mm.score_check.Init();
			m.lcd.MM = m.mm;
			m.lcd.tour_THREE_LCD = Make<tour_three_LCD>("three");
			m.lcd.tour_HUNDRED_LCD = Make<tour_hundred_LCD>("hundred");
			m.lcd.tour_OFFLINE_LCD = Make<tour_offline_LCD>("offline");
			m.pet = m.mm.profil_kontrole = Make<profileEditorTable>("profile");
			m.pet.MM = m.mm;
			m.pet.persist = persist;
			m.pet.flagCodes = Make<flagcodesInfo>("flags");
			m.pet.suit_color = Make<suitColor>("suit");
			m.pet.suit_color.persist = persist;
			m.pet.suit_color.cPickerGUI = Make<colorpickerGUI>("colors");
			m.pet.suit_color.cPickerGUI.suit_A.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			m.pet.suit_color.cPickerGUI.suit_B.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			m.mum = m.pet.MUM = m.mm.menu_user_management = Make<menuUserManagement>("users");
			m.mum.PET = m.pet;
			m.mum.mumGUI = Make<menuUserManagementGUI>("users", m.mum.gameObject);
			m.mum.mumGUI.MUM = m.mum;
			m.mum.mumGUI.continue_button = "Continue";
			m.mum.mumGUI.back_button = "Back";
			m.mum.mumGUI.login_button = "Login";
			return m;
		}
	}
}
