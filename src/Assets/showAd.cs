/*
 * Draws a single 200 by 200 "Show Ads" button at (50, 50) that asks AdManager to show an ad. The
 * "click" label appears only in the frame in which the button is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class showAd : MonoBehaviour
{
    public showAd()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(50, 50, 200, 200), "Show Ads"))
        {
            AdManager.showAdMobAd();
            GUI.Label(new Rect(0, 0, 100, 100), "click");
        }
    }
    public virtual void Main()
    {
    }

}
