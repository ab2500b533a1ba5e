// Stand-in for the NGUI interface library's widgets, written for this project: colour, alpha,
// sprite name and text are kept, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

/// <summary>Lays out its children in rows of maxPerLine on the Update after repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;
    public bool repositionNow = false;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Vector3 origin = transform.position;
        for (int i = 0; i < transform.childCount; i++)
        {
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            transform.GetChild(i).position = new Vector3(origin.x + column * cellWidth, origin.y - row * cellHeight, origin.z);
        }
    }
}

/// <summary>
/// Setting selection makes the list current and sends functionName to eventReceiver with the
/// new value. On Start with no selection the first item is selected.
/// </summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            mSelectedItem = value;
            if (eventReceiver == null || string.IsNullOrEmpty(functionName)) return;
            UIPopupList before = current;
            current = this;
            eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
            current = before;
        }
    }

    void Start()
    {
        if (string.IsNullOrEmpty(mSelectedItem) && items.Count > 0) selection = items[0];
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public static class UICamera
{
    /// <summary>No text input here, so no input ever has the focus.</summary>
    public static bool inputHasFocus { get { return false; } }
}

/// <summary>Holds the language assets and the chosen language's name.</summary>
public class Localization : MonoBehaviour
{
    public static Localization instance;
    public TextAsset[] languages;
    public string currentLanguage;

    void Awake()
    {
        if (instance == null) instance = this;
    }
}
