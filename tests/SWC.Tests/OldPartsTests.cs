using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J36-J38 through the player's builders: the PS3 camera rail, the camera fine-tuner, the CSV loader and the
	// language table exporter
	public class OldPartsTests : RangeTest
	{
		// J36: the rail takes the camera to its places; leaving the suit edit hides the colour menu; the corridor's
		// end loads the range
		[Fact]
		public void RailLeavesTheSuitEditAndItsCorridorLoadsTheRange()
		{
			UnityHost.LoadScene("PS3_MENU");
			// Eight seconds let the rail bring the camera to its first place.
			UnityHost.Run(8f);
			Transform cam = Camera.main.transform;
			Assert.True(Vector3.Distance(O("rail_exit").transform.position, cam.position) < 0.1f);	// the camera swims a little
			UnityHost.Click(O("_next"));
			UnityHost.Run(2f);
			Assert.True(Vector3.Distance(O("rail_gunshop").transform.position, cam.position) < 0.1f);
			camMenuChanger rail = O("ps3_camera_rail").GetComponent<camMenuChanger>();
			// The same sub position twice: the first call opens the suit edit, and the second
			// leaves it.
			rail.TryChangeSubPosition(1, 1);
			UnityHost.Run(2f);
			Assert.True(O("color_picker").activeSelf);
			rail.TryChangeSubPosition(1, 1);
			UnityHost.Run(2f);
			Assert.False(O("color_picker").activeSelf);
			Assert.False(O("suit").GetComponent<suitColor>().shown);
			// The corridor's end loads the shooting range.
			rail.TryChangeSubPosition(2, 3);
			Assert.True(UnityHost.RunUntil(() => UnityHost.CurrentScene == "2_SHOOT", 2f));
		}

		// J38: the tuned shooting camera is kept in PlayerPrefs "camstats" and read back in a new range
		[Fact]
		public void CameraStatsAreKeptAndReadBack()
		{
			Enter();
			Assert.True(UnityHost.Press("EXPOSE"));
			UnityHost.Slide(0, 0.25f);
			UnityHost.Slide(3, 50f);
			Assert.True(UnityHost.Press("SAVE STATS"));
			// Slider 0 and slider 3 are stored first and third, '|'-separated.
			Assert.StartsWith("0.25|0|50|", PlayerPrefs.GetString("camstats"));
			Enter();
			// A new range starts with the untuned camera until SAVED is pressed.
			Assert.Equal(0f, GM.shooting_cam.transform.localPosition.y);
			Assert.True(UnityHost.Press("EXPOSE"));
			Assert.True(UnityHost.Press("SAVED"));
			Assert.Equal(0.25f, GM.shooting_cam.transform.localPosition.y);
			Assert.Equal(50f, GM.shooting_cam.GetComponent<Camera>().fieldOfView);
		}

		// J38: the CSV's first row names the keys; every row's cells after its key are read, an empty one as NULL, and
		// kept in the view under their keys; Windows line ends and a last line end leave no carriage return in a key or
		// cell and add no empty row
		[Fact]
		public void CsvRowsAreReadAfterTheirKey()
		{
			UnityHost.LoadScene("TOOLS");
			UnityHost.Frame();
			CSV_Data csv = O("csv_data").GetComponent<CSV_Data>();
			// Windows line ends and a final line end, with Sport 200's level cell empty.
			csv.CSV_Asset = new TextAsset("model,level,length\r\nClub 100,1,98\r\nSport 200,,104\r\n") { name = "rifles" };
			csv.SendMessage("ParseDataset");
			Assert.Equal(new[] { "level", "length" }, csv.view.dataROW.Select(d => d.name));
			// The key row and key column are not counted: 2 rows and 2 cells.
			Assert.Equal(("rifles", 2, 2), (csv.view.name, csv.view.rows, csv.view.cells));
			Assert.True(UnityHost.Logged("[cepanica 1 length: 2 - 2] ..1 .|. 98 .|. "));
			Assert.True(UnityHost.Logged("[cepanica 2 length: 2 - 2] ..NULL .|. 104 .|. "));
			Assert.False(UnityHost.Logged("ERROR LINE"));
			Assert.Equal(new[] { "1", "NULL" }, csv.view.dataROW[0].datas);
			Assert.Equal(new[] { "98", "104" }, csv.view.dataROW[1].datas);
		}

		// J38: the exporter's JSON holds the menu questionare's questions and the language table's words, its SWCT
		// text the same, each written where its code names the file (or the write's error logged, where that is missing)
		[Fact]
		public void LanguageTextsAreComposedFromTheQuestionare()
		{
			BootToMenu();
			GameObject go = O("SWC_Langoo");
			go.SendMessage("Populate_QuestionareArray_MENU");
			go.SendMessage("Compose_JSON");
			go.SendMessage("Compose_SWCT");
			SWC_Langoo langoo = go.GetComponent<SWC_Langoo>();
			quest first = Quest.question[0];
			JsonElement menu = JsonDocument.Parse(langoo.JSON_file).RootElement.GetProperty("MENU");
			Assert.Equal(first.title, menu.GetProperty("menu questions screen").GetProperty(first.name).GetProperty("title").GetString());
			Assert.Equal(Quest.question.Length, menu.GetProperty("menu questions screen").EnumerateObject().Count());
			Assert.Equal("Back", menu.GetProperty("common words").GetProperty("2").GetString());
			// The SWCT text writes the question's ask under "aks".
			Assert.Contains("\t\t\"" + first.name + "\":\n\t\t\t\"title\":\"" + first.title + "\"\n\t\t\t\"aks\":\"" + first.ask + "\"\n", langoo.SWCT_file);
			string dir = Application.persistentDataPath + "/";
			// Where the folder exists, both files must hold exactly the composed texts.
			if (Directory.Exists(dir)) Assert.Equal((langoo.JSON_file, langoo.SWCT_file), (File.ReadAllText(dir + "language_JSON.txt"), File.ReadAllText(dir + "language_SWCT.txt")));
			else Assert.True(UnityHost.Logged("path '" + dir + "language_JSON.txt'") && UnityHost.Logged("path '" + dir + "language_SWCT.txt'"));
		}
	}
}
