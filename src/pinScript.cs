using System;
using UnityEngine;

[Serializable]
public class pinScript : MonoBehaviour
{
    private mainScript ballScript;
    private int pinNumber;

    public virtual void Start()
    {
        this.ballScript = GameObject.Find("ball").GetComponent<mainScript>();
        // The pin's number comes from its name, pin0 to pin9.
        this.pinNumber = int.Parse(this.name.Substring(3));
    }

    public virtual void OnTriggerExit(Collider other)
    {
        // Leaving the trigger at its standing place means the pin has fallen.
        if (other.name == "fallTrigger")
        {
            this.ballScript.fallTriggerOnExit(this.pinNumber);
        }
    }
}
