using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	public static ScoreManager Instance;

	public TextMesh chalkboardTextMesh;
	public TextMesh paperTextMesh;

	private int score;
	private int[] highScores;

	private int highScoreLimit = 8;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Loaded in Start, so SaveScore before Start has no array to work with.
		highScores = SaveData.GetIntArray ("HighScores");

		//Set previous score on paper
		string prevScoreText = SaveData.GetInt ("PreviousScore").ToString ();
		paperTextMesh.text = prevScoreText;
	}

	public void AddScore()
	{
		score++;
		chalkboardTextMesh.text = score.ToString ();
	}

	public void SaveScore()
	{
		// Grows by one per save up to highScoreLimit. For example, 3 stored gives 4, and 8 stored
		// stays 8.
		int newArrayLength = highScores.Length + 1;

		if (newArrayLength > highScoreLimit)
		{
			newArrayLength = highScoreLimit;
		}

		int[] newArray = new int[newArrayLength];
		bool newHighScore = false;
		for (int a = 0; a < highScores.Length; a++)
		{
			// From the first stored score above this run's score, entries move one slot later.
			if (score < highScores[a])
			{
				newHighScore = true;
			}

			if (newHighScore && a + 1 < newArray.Length)
			{
				newArray[a + 1] = highScores[a];
			}
			else
			{
				newArray[a] = highScores[a];
			}
		}

		SaveData.SetIntArray("HighScores", newArray);

		SaveData.SetInt ("PreviousScore", score);


	}
}
