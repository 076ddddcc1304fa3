/*
 * Writes the stored score and high score into two text fields once, in Start, so later changes are
 * not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver_ScoreUpdate : MonoBehaviour

{
	private StorageData StorageData
    {
		get{ return LorvaTor.Singleton<LorvaTor.Managers>.Instance.Global.Storage.StorageData;}
    }

    public Text TextCurrentScore;
	public Text TextBestScore;
	public GameObject[] HideGameObjects;

	void Start () 
    {
		TextCurrentScore.text = StorageData.Score.ToString();
		TextBestScore.text = StorageData.HighScore.ToString();
	}

}
