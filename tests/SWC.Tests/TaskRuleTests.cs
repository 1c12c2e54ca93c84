/*
 * Builds task rules directly in code and checks their success and failure verdicts on fixed shot
 * lists, without loading a scene.
 */
using UnityEngine;
using Xunit;

namespace SWC.Tests
{
	public class TaskRuleTests
	{
		static TaskData Task(float hitValue, int hitsNeeded, float resultNeeded, int shots)
		{
			TaskData t = ScriptableObject.CreateInstance<TaskData>();
			t.shotValueForHit = hitValue;
			t.shotHitsNeeded = hitsNeeded;
			t.resultValueNeeded = resultNeeded;
			t.allowedShots = shots;
			return t;
		}

		[Fact]
		public void SucceedsOnlyWithEnoughHitsAndEnoughTotal()
		{
			TaskData t = Task(9f, 2, 19f, 3);
			// 9.5 and 9.6 give two hits totalling 19.1; the next list has one hit despite
			// totalling 27.3, and the last totals only 18.
			Assert.True(t.IsSucceeded(new[] { 9.5f, 9.6f }));
			Assert.False(t.IsSucceeded(new[] { 9.5f, 8.9f, 8.9f }));
			Assert.False(t.IsSucceeded(new[] { 9.0f, 9.0f }));
		}

		[Fact]
		public void FailsWhenMissesPassTheLimitOrTheTotalCanNoLongerBeReached()
		{
			TaskData t = Task(9f, 2, 19f, 3);
			Assert.False(t.IsFailed(new[] { 8f }));
			// Two shots under 9 leave one of three shots, too few for the two hits needed.
			Assert.True(t.IsFailed(new[] { 8f, 8.5f }));
			TaskData total = Task(5f, 1, 30f, 3);
			Assert.False(total.IsFailed(new[] { 8.2f }));
			Assert.True(total.IsFailed(new[] { 5f, 5f }));
		}
	}
}
