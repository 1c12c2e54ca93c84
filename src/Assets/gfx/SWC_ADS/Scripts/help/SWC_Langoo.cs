/*
 * Turns the questionnaire and word lists held in ljson into two text exports, a JSON document and
 * a brace-free indented SWCT variant, and writes each to the app's persistent data folder. The
 * Populate methods copy name, title and ask from quest into ljson's two question arrays. The
 * Compose methods read whatever ljson holds at that moment, so populate first when questions have
 * changed. Both Compose methods build the text by string concatenation through shared block
 * helpers, keep the result in JSON_file or SWCT_file, and pass it to WriteFile, which also copies
 * it into prew_file.
 */
using UnityEngine;
using System.IO;


[System.Serializable]
[ExecuteInEditMode]
public class SWC_Langoo : MonoBehaviour {

	public questionare quest;

	public string JSON_file; //kopirati u json
	public string SWCT_file; //kopirati u swct
	public string prew_file = "";

	public lang_json ljson = new lang_json();

	private static jsonPRASE prase = new jsonPRASE(); //escapes the texts it quotes

	public virtual void OnEnable () {}

	// Use this for initialization
	public virtual void Start () {}
	
	/// <summary>
	/// Replaces questions_screen with a fresh array sized to quest.question, copying name, title
	/// and ask for each index; earlier entries are discarded, and a null quest or question array
	/// throws here.
	/// </summary>
	public virtual void Populate_QuestionareArray_MENU () {
		int num_of_qu = quest.question.Length;
		ljson.questions_screen = new questionare_words[num_of_qu];
		
		for ( int i=0; i<num_of_qu; i++) ljson.questions_screen[i] = new questionare_words();
		for ( int i=0; i<num_of_qu; i++) ljson.questions_screen[i].name = quest.question[i].name;
		for ( int i=0; i<num_of_qu; i++) ljson.questions_screen[i].title = quest.question[i].title;
		for ( int i=0; i<num_of_qu; i++) ljson.questions_screen[i].ask = quest.question[i].ask;
	}

	/// <summary>
	/// Fills main_game_questionare from the same quest source, so after both calls the menu and
	/// game question lists hold identical entries.
	/// </summary>
	public virtual void Populate_QuestionareArray_GAME () {
		int num_of_qu = quest.question.Length;
		ljson.main_game_questionare = new questionare_words[num_of_qu];
		
		for ( int i=0; i<num_of_qu; i++) ljson.main_game_questionare[i] = new questionare_words();
		for ( int i=0; i<num_of_qu; i++) ljson.main_game_questionare[i].name = quest.question[i].name;
		for ( int i=0; i<num_of_qu; i++) ljson.main_game_questionare[i].title = quest.question[i].title;
		for ( int i=0; i<num_of_qu; i++) ljson.main_game_questionare[i].ask = quest.question[i].ask;
	}

	public virtual void ExportLanguage_JSON () {
	}

	/// <summary>
	/// The separators passed in keep each object free of a trailing comma: in MENU every block but
	/// main essentials ends with a comma, and in GAME only main game does.
	/// </summary>
	public virtual void Compose_JSON () {
		string json = "{\n";
		json += "\t\"INFO\":{\n";
		json += "\t\t\"game\":\"SWC\",\n";
		json += "\t\t\"name\":\"" + ljson.name + "\",\n";
		json += "\t\t\"language\":\"" + ljson.language + "\"\n";
		json += "\t},\n";
		json += "\t\"MENU\":{\n";
		json += "\t\t\"" + ljson.common_words.name + "\":{\n" + Return_words_block(ljson.common_words._word, "\t\t\t", ",") + "\t\t},\n";
		json += "\t\t\"" + ljson.load_screen_words.name + "\":{\n" + Return_words_block(ljson.load_screen_words._word, "\t\t\t", ",") + "\t\t},\n";
		json += "\t\t\"" + ljson.profile_screen_words.name + "\":{\n" + Return_words_block(ljson.profile_screen_words._word, "\t\t\t", ",") + "\t\t},\n";
		json += "\t\t\"" + ljson.notify_screen_words.name + "\":{\n" + Return_words_block(ljson.notify_screen_words._word, "\t\t\t", ",") + "\t\t},\n";
		json += "\t\t\"" + ljson.awards_screen_words.name + "\":{\n" + Return_words_block(ljson.awards_screen_words._word, "\t\t\t", ",") + "\t\t},\n";
		json += Return_question_JSON("menu questions screen", ljson.questions_screen, ",");
		json += Return_m_sub_class_JSON("main menu screens", ljson.main_screens, ",");
		json += Return_m_sub_class_JSON("main essentials", ljson.main_essentials, "");
		json += "\t},\n";
		json += "\t\"GAME\":{\n";
		json += Return_m_sub_class_JSON("main game", ljson.main_game, ",");
		json += Return_question_JSON("game questions screen", ljson.main_game_questionare, "");
		json += "\t}\n";
		json += "}";

		Debug.Log(json);
		JSON_file = json;
		string path = Application.persistentDataPath + "/language_JSON.txt";
		WriteFile(path, JSON_file);
	}

	/// <summary>
	/// Writes one object per question with title and aks keys and escapes both values. Every entry
	/// but the last closes with a comma, and dot follows the outer brace. For two questions with
	/// dot as a comma, the output is }, then }, then the outer },.
	/// </summary>
	public virtual string Return_question_JSON (string titl, questionare_words[] ms, string dot) {
		string block = "\t\t\"" + titl + "\":{\n";
		for (int i = 0; i < ms.Length; i++) {
			block += "\t\t\t\"" + ms[i].name + "\":{\n";
			block += "\t\t\t\t\"title\":\"" + prase.EscapeForJSON(ms[i].title) + "\",\n";
			block += "\t\t\t\t\"aks\":\"" + prase.EscapeForJSON(ms[i].ask) + "\"\n";
			block += (i == ms.Length - 1) ? "\t\t\t}\n" : "\t\t\t},\n";
		}
		block += "\t\t}" + dot + "\n";
		return block;
	}

	/// <summary>
	/// Each sub class becomes an object of index-keyed words from Return_words_block, one tab
	/// deeper than the word groups composed directly in Compose_JSON.
	/// </summary>
	public virtual string Return_m_sub_class_JSON (string titl, menu_screens ms, string dot) {
		string block = "\t\t\"" + titl + "\":{\n";
		for (int i = 0; i < ms.m_sub_class.Length; i++) {
			block += "\t\t\t\"" + ms.m_sub_class[i].name + "\":{\n";
			block += Return_words_block(ms.m_sub_class[i]._word, "\t\t\t\t", ",");
			block += (i == ms.m_sub_class.Length - 1) ? "\t\t\t}\n" : "\t\t\t},\n";
		}
		block += "\t\t}" + dot + "\n";
		return block;
	}

	/// <summary>
	/// SWCT form of the same nesting: names followed by a colon and indentation instead of braces,
	/// words joined with no separator, and dot written on its own closing line.
	/// </summary>
	public virtual string Return_m_sub_class_SWCT (string titl, menu_screens ms, string dot) {
		string block = "\t\"" + titl + "\":\n";
		for (int i = 0; i < ms.m_sub_class.Length; i++) {
			block += "\t\t\"" + ms.m_sub_class[i].name + "\":\n";
			block += Return_words_block(ms.m_sub_class[i]._word, "\t\t\t", "");
			block += "\t\t\t\n";
		}
		block += "\t\t" + dot + "\n";
		return block;
	}

	/// <summary>
	/// Follows Compose_JSON's order of sections; unlike the JSON path, question titles and asks are
	/// inserted without escaping.
	/// </summary>
	public virtual void Compose_SWCT () {
		string swct = "";
		swct += "\"INFO\":\n";
		swct += "\t\"game\":\"SWC\",\n";
		swct += "\t\"name\":\"" + ljson.name + "\",\n";
		swct += "\t\"language\":\"" + ljson.language + "\"\n";
		swct += "\"MENU\":\n";
		swct += "\t\"" + ljson.common_words.name + "\":\n" + Return_words_block(ljson.common_words._word, "\t\t", "") + "\t\n";
		swct += "\t\"" + ljson.load_screen_words.name + "\":\n" + Return_words_block(ljson.load_screen_words._word, "\t\t", "") + "\t\n";
		swct += "\t\"" + ljson.profile_screen_words.name + "\":\n" + Return_words_block(ljson.profile_screen_words._word, "\t\t", "") + "\t\n";
		swct += "\t\"" + ljson.notify_screen_words.name + "\":\n" + Return_words_block(ljson.notify_screen_words._word, "\t\t", "") + "\t\n";
		swct += "\t\"" + ljson.awards_screen_words.name + "\":\n" + Return_words_block(ljson.awards_screen_words._word, "\t\t", "") + "\t\n";
		swct += "\t\"menu questions screen\":\n";
		swct += Return_questions_SWCT(ljson.questions_screen, ",");
		swct += "\t\t\n";
		swct += Return_m_sub_class_SWCT("main menu screens", ljson.main_screens, "");
		swct += Return_m_sub_class_SWCT("main essentials", ljson.main_essentials, "");
		swct += "\t\n";
		swct += "\t\"GAME\":\n";
		swct += Return_m_sub_class_SWCT("main game", ljson.main_game, "");
		swct += "\t\"game questions screen\":\n";
		swct += Return_questions_SWCT(ljson.main_game_questionare, "");
		swct += "\t\t\n";

		Debug.Log(swct);
		SWCT_file = swct;
		string path = Application.persistentDataPath + "/language_SWCT.txt";
		WriteFile(path, SWCT_file);
	}

	public virtual void Update () {
	}

	/// <summary>
	/// Keeps the text in prew_file before writing, then creates or overwrites the target file.
	/// </summary>
	public virtual void WriteFile(string filepathIncludingFileName, string fajl) {
		prew_file = fajl;
		StreamWriter sr = new StreamWriter(filepathIncludingFileName);
		sr.Write(fajl);
		sr.Flush();
		sr.Close();
		Debug.Log("FILE WRITTEN");
	}

	public virtual void ReadFile(string filepathIncludingFileName) {
	}

	// one "index":"word" line per word; every line but the last ends with the separator
	private static string Return_words_block<T> (T[] words, string indent, string separator) {
		string block = "";
		for (int i = 0; i < words.Length; i++) {
			string ending = (i == words.Length - 1) ? "\"\n" : "\"" + separator + "\n";
			block += indent + "\"" + i + "\":\"" + prase.EscapeForJSON("" + words[i]) + ending;
		}
		return block;
	}

	/// <summary>
	/// Between entries a line holding only the indent and separator is written; the last entry gets
	/// a bare indent line instead.
	/// </summary>
	private static string Return_questions_SWCT (questionare_words[] list, string separator) {
		string block = "";
		for (int i = 0; i < list.Length; i++) {
			block += "\t\t\"" + list[i].name + "\":\n";
			block += "\t\t\t\"title\":\"" + list[i].title + "\"\n";
			block += "\t\t\t\"aks\":\"" + list[i].ask + "\"\n";
			block += (i == list.Length - 1) ? "\t\t\t\n" : "\t\t\t" + separator + "\n";
		}
		return block;
	}
	
}
