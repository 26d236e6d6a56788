/*
 * UI text slots in a navigation bar for a content title, chapter and page.
 */
using System;
using UnityEngine.UI;

[System.Serializable]
public struct NavBar
{
    public Text Content_Title_Goes_Here;
    public Text Chapter;
    public Text Page;
}
