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
			// This run's score takes the slot of the first stored score below it, and from there
			// entries move one slot later. When the table is full, the last one drops.
			if (!newHighScore && score > highScores[a])
			{
				newHighScore = true;
				newArray[a] = score;
			}

			if (newHighScore && a + 1 < newArray.Length)
			{
				newArray[a + 1] = highScores[a];
			}
			else if (!newHighScore)
			{
				newArray[a] = highScores[a];
			}
		}

		// A score no higher than any stored one goes last, if the table has room.
		if (!newHighScore && highScores.Length < newArrayLength)
		{
			newArray[highScores.Length] = score;
		}

		SaveData.SetIntArray("HighScores", newArray);

		SaveData.SetInt ("PreviousScore", score);


	}
}
