/*
 * ScriptableObject asset holding a shooting task's thresholds, limits, localization index and
 * prizes. IsSucceeded and IsFailed judge the shot scores so far against these thresholds and
 * limits.
 */
using UnityEngine;
using LitJson;


public class TaskData : ScriptableObject {
	/// <summary>
	/// None starts at 1, so Good is 2, Excelent 3 and Master 4.
	/// </summary>
	public enum ShooterLevel {None = 1, Good, Excelent, Master}

	/// <summary>
	/// Highest score one shot is assumed to reach; IsFailed uses it to bound what the remaining
	/// shots could add.
	/// </summary>
	public const float ShotMaxValue = 10.9f;
	
	[Tooltip("Your comment on the task")]
	[SerializeField] public string comment;
	[Tooltip("Value of a shot needed to be counted as hit.")]
	[SerializeField] public float shotValueForHit;
	[Tooltip("Value of final result needed to complete the task.")]
	[SerializeField] public float resultValueNeeded;
	[Tooltip("How many hits are needed to complete the task")]
	[SerializeField] public int shotHitsNeeded;
	[Tooltip("Allowed time to complete, in seconds")]
	[SerializeField] public float allowedTime = 420;
	[Tooltip("Allowed shots to take to complete the task")]
	[SerializeField] public int allowedShots = 5;

	[Tooltip("Rask ID, currently unique index into array 0 to 29")]
	[SerializeField] public int indexId;

	[SerializeField] public string taskName;
	[TextArea]
	[SerializeField] public string description;
	[Tooltip("Pellets won on task completed.")]
	[SerializeField] public int prizePellets;
	[Tooltip("Shooter level won on task completed.")]
	[SerializeField] public ShooterLevel prizeShooterLevel = ShooterLevel.None;
	[Tooltip("Tournament enterance won on taks completed.")]
	[SerializeField] public bool prizeTournamentEnterance;


	/// <summary>
	/// Counts shots at or above shotValueForHit and sums every score, and both thresholds must be
	/// met. With shotValueForHit 9, scores {9.5, 8, 10} give 2 hits and a total of 27.5, which
	/// passes for 2 hits needed and a result of 25. An empty array passes only if both thresholds
	/// are zero or less.
	/// </summary>
	public bool IsSucceeded (float[] scores) {
		float totalScore = 0;
		int teoreticalHitsCounter = 0;

		foreach (var singleScore in scores) {
			totalScore += singleScore;
			if (singleScore >= shotValueForHit) {
				teoreticalHitsCounter++;
			}
		}

		return teoreticalHitsCounter >= shotHitsNeeded && totalScore >= resultValueNeeded;
	}

	public bool IsFailed (float[] scores) {
		float totalScore = 0;
		int missesCounter = 0;

		foreach (var singleScore in scores) {
			totalScore += singleScore;
			if (singleScore < shotValueForHit) {
				missesCounter++;
			}
		}

		// Once misses reach this limit, too few shots remain for the needed hits. With 5 allowed
		// shots and 3 hits needed, the limit is 3, and after 3 misses only 2 shots are left.
		int computedMissesLimit = allowedShots - shotHitsNeeded + 1;			// miss limit = allowedShots - shotHitsNeeded + 1
		// If more scores than allowedShots are passed, this goes negative and lowers the bound
		// below.
		int shotsLeft = allowedShots - scores.Length;							// shotsLeft = allowedShots - scores.Length
		
		float theoreticalMaxScore = totalScore + shotsLeft * ShotMaxValue;		// theoreticalMaxScore = totalScore + shotsLeft * ShotMaxValue
		// Approximately makes a bound equal to the needed result, within float error, count as
		// reachable. Total 20 with 2 shots left gives 41.8, so a needed result of 45 means
		// failure.
		bool theoreticalMaxScoreReachable = Mathf.Approximately(theoreticalMaxScore, resultValueNeeded) || theoreticalMaxScore > resultValueNeeded;

		return missesCounter >= computedMissesLimit || !theoreticalMaxScoreReachable;
	}
}
