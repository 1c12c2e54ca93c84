using System.Linq;
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	// J28: training tasks in the practice range, picked from the task menu that the range's "tasks" button opens
	public class TaskTests : RangeTest
	{
		static TaskData[] Tasks { get { return GM.taskPickerMenu.tasks; } }
		static string Name(int i) { return SWC_LangSet.instance.Current["TaskUpdate"]["Tasks"][i]["name"].ToString(); }

		static void OpenTaskMenu()
		{
			Click("tasks");
			UnityHost.Run(0.6f);
			Assert.True(O("task_picker").activeSelf);
		}

		static void Pick(TaskData task)
		{
			// The button is found by its localized name, so this depends on the current language
			// set.
			Assert.True(UnityHost.Press(Name(task.indexId)));
			Assert.Same(task, GM.CurrentTask);
		}

		static bool Asked(string question) { return UnityHost.RunUntil(() => Quest.view_question && Quest.da_question.name == question, 10f); }

		/// <summary>
		/// A fresh save object read back from storage, so the checks see what was persisted rather
		/// than the live Persist.savefile.
		/// </summary>
		static base_savefile Saved()
		{
			base_savefile saved = new base_savefile();
			saved.LoadGAMESTUFF();
			return saved;
		}

		// the first task played to success (with the steadiest rifle): saved as done with its prize, the next task open
		[Fact]
		public void SucceededTaskIsSavedWithItsPrizeAndOpensTheNext()
		{
			Persist.savefile.CHOOSEN_GUN = Scenes.RifleCount - 1;
			Enter();
			OpenTaskMenu();
			Assert.True(UnityHost.ScreenShows("2. " + Name(1) + " (locked)"));
			Pick(Tasks[0]);
			Shot(4f);
			Assert.True(Asked("task_success_1to4"));
			Assert.Equal("Task", O("task_title").GetComponent<UnityEngine.UI.Text>().text);
			base_savefile saved = Saved();
			Assert.True(saved.tasksComplete[0]);
			Assert.Equal(Tasks[0].prizePellets, saved.PLAYER_PELLETS);
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("MENU.common words.3")));
			Assert.True(O("task_picker").activeSelf);
			Assert.True(UnityHost.ScreenShows("1. " + Name(0) + " (done)"));
			Assert.True(UnityHost.ScreenShows("[button] 2. " + Name(1)));
			Assert.False(UnityHost.ScreenShows("2. " + Name(1) + " (locked)"));
		}

		// a task failed twice in a row (its time run out): the second failure shows a trainer tip, kept as shown
		[Fact]
		public void SecondFailureInARowShowsATrainerTip()
		{
			Enter();
			OpenTaskMenu();
			Pick(Tasks[0]);
			// One second past the allowed time, so the timeout failure fires.
			UnityHost.Run(Tasks[0].allowedTime + 1);
			Assert.True(Asked("task_failed"));
			Assert.True(UnityHost.Press(SWC_LangSet.instance.GetTranslationById("GAME.main game.Monitor.8")));
			UnityHost.Run(Tasks[0].allowedTime + 1);
			Assert.True(Asked("trainer_tip_1"));
			base_savefile saved = Saved();
			Assert.True(saved.trainerTipsShown[0]);
			Assert.False(saved.tasksComplete[0]);
		}

		// the task whose prize is the tournament entrance gives it without a purchase, and the save file keeps it
		[Fact]
		public void TournamentEntrancePrizeIsGivenAndKept()
		{
			Persist.savefile.CHOOSEN_GUN = Scenes.RifleCount - 1;
			Enter();
			// Single throws unless exactly one task has this prize.
			TaskData task = Tasks.Single(t => t.prizeTournamentEnterance);
			// Marks the preceding task done so this one is unlocked in the picker.
			Persist.savefile.tasksComplete[task.indexId - 1] = true;
			OpenTaskMenu();
			Pick(task);
			// Stops early once the game is over, since the task can end before all its shots are
			// fired.
			for (int i = 0; i < task.allowedShots && !GM.GAME_OVER; i++) Shot(4f);
			Assert.True(GM.IsCurrentTaskOverAndSuccess());
			Assert.Equal(base_savefile.TournamentStatus.Given, Persist.savefile.HAS_TOURNAMENT);
			// Checked both in memory and after reading the save back.
			Assert.Equal(base_savefile.TournamentStatus.Given, Saved().HAS_TOURNAMENT);
		}
	}
}
