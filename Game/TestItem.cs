/*
 * Holds a title and a description string.
 */
using UnityEngine;

public class TestItem  {

    public string mTitle;
    public string mDesc;
    public TestItem(string title, string desc)
    {
        mTitle = title;
        mDesc = desc;
    }
}
