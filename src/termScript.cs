using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class termScript : MonoBehaviour
{
    [NonSerialized]
    public static int termToShow;
    private string[] termsArray;
    private Text termText;

    public termScript()
    {
        // Indexed by the codes of mainScript.decideTerm.
        this.termsArray = new string[]
        {
            "STRIKE!", 
            "SPARE!", 
            "DOUBLE!", 
            "TURKEY!", 
            "GUTTERBALL!"
        };
    }

    public virtual void Awake()
    {
        this.termText = this.GetComponent<Text>();
    }

    public virtual void OnEnable()
    {
        this.termText.text = this.termsArray[termScript.termToShow];
        // Hidden again well before the next roll is scored, which is 3.5 seconds after it ends.
        this.CancelInvoke("hideTerm");
        this.Invoke("hideTerm", 2f);
    }

    public virtual void hideTerm()
    {
        this.gameObject.SetActive(false);
    }
}
