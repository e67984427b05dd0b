/*
 * Shows the one shared message box from static values that callers set before enabling it. Awake
 * finds the box's text and buttons once by fixed scene paths, and every OnEnable copies the
 * message and the two button labels into them and shows either the lone OK button or the cancel
 * and yes pair. Because the values are static, each show uses whatever was set last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class messageBoxScript : MonoBehaviour
{
    [NonSerialized]
    public static string msgText = string.Empty;
    [NonSerialized]
    public static string msgConfirmCallback1 = string.Empty;
    [NonSerialized]
    public static string msgConfirmCallback2 = string.Empty;
    [NonSerialized]
    public static string[] msgBtnsText = new string[]
    {
        string.Empty, 
        string.Empty
    };
    [NonSerialized]
    public static MESSAGE_TYPE messageType = MESSAGE_TYPE.OK;
    private Text msgTextText;
    private GameObject okBtnObj;
    private GameObject cancelBtnObj;
    private GameObject yesBtnObj;
    private Text cancelBtnText;
    private Text yesBtnText;

    /// <summary>
    /// Game.Load makes every path looked up here before the scripts start.
    /// </summary>
    public virtual void Awake()
    {
        this.msgTextText = GameObject.Find("Canvas/MessageBox/Text").GetComponent<Text>();
        this.okBtnObj = GameObject.Find("Canvas/MessageBox/OkBtn");
        this.cancelBtnObj = GameObject.Find("Canvas/MessageBox/CancelBtn");
        this.yesBtnObj = GameObject.Find("Canvas/MessageBox/YesBtn");
        this.cancelBtnText = GameObject.Find("Canvas/MessageBox/CancelBtn/Text").GetComponent<Text>();
        this.yesBtnText = GameObject.Find("Canvas/MessageBox/YesBtn/Text").GetComponent<Text>();
    }

    public virtual void OnEnable()
    {
        // The OK and cancel buttons call mainScript.messageBoxOnCancel, the yes button
        // mainScript.messageBoxOnYes.
        this.msgTextText.text = messageBoxScript.msgText;
        // Only one layout is ever shown: the OK button by itself, or the cancel and yes buttons
        // together.
        this.okBtnObj.SetActive(messageBoxScript.messageType == MESSAGE_TYPE.OK);
        this.cancelBtnObj.SetActive(messageBoxScript.messageType == MESSAGE_TYPE.CANCEL_YES);
        this.yesBtnObj.SetActive(messageBoxScript.messageType == MESSAGE_TYPE.CANCEL_YES);
        this.cancelBtnText.text = messageBoxScript.msgBtnsText[0];
        this.yesBtnText.text = messageBoxScript.msgBtnsText[1];
    }
}
