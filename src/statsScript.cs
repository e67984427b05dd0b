using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class statsScript : MonoBehaviour
{
    private Text statsText;

    public virtual void Awake()
    {
        this.statsText = GameObject.Find("Canvas/Stats/Texts").GetComponent<Text>();
    }

    public virtual void OnEnable()
    {
        // Written each time the screen is shown, so that it holds the figures of the games since.
        this.statsText.text = string.Concat(new object[]
        {
            "STRIKES :  ", 
            mainScript.totalStrikesVal, 
            "\nSPARES :  ", 
            mainScript.totalSparesVal, 
            "\nTHROWS :  ", 
            mainScript.totalThrowsVal, 
            "\nGAMES PLAYED :  ", 
            mainScript.totalGamesPlayed, 
            "\nAVERAGE SCORE :  ", 
            mainScript.averageScore, 
            "\nBEST SCORE :  ", 
            mainScript.bestScore
        });
    }
}
