/*
 * Serializable record of a score band from minScore to maxScore, with a memberCapacity defaulting
 * to 100 and a list of scores, each pairing a score with a bot id.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class FitnessSortingBlockData : ICTSerializedData {
	public float minScore;
	public float maxScore;
	public int memberCapacity = 100;
	public List<ScoreData> scores = new List<ScoreData> ();

	[Serializable]
	public class ScoreData {
		public float score;
		public string botId;

		public ScoreData (float _score, string _botId) {
			score = _score;
			botId = _botId;
		}
	}

}
