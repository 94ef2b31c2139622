using UnityEngine;

public class FloatedText : MonoBehaviour
{
    public Object textPrefab;

    private static FloatedText _instance;
    public static FloatedText Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FloatedText>();
                if (_instance == null)
                {
                    _instance = FindObjectOfType<FloatedText>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Creates floting text above player
    /// </summary>
    /// <param name="inputText">Text to be displayed</param>
    public void PrintText(string inputText)
    {
        GameObject textObject = Instantiate(textPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        textObject.GetComponent<UnityEngine.UI.Text>().text = inputText;
        textObject.transform.SetParent(this.transform);
        textObject.transform.localPosition = new Vector3(130, 0,0);
    }
}

/// <summary>
/// Item that floats and dies over time
/// </summary>
public class FloatedTextItem : MonoBehaviour
{
    void Update()
    {
        //Moves the text down by delta time (makes if float) in 20 units per second 
        Vector3 position = transform.position;
        position.y -= 20 * Time.deltaTime;
        transform.position = position;

        //Makes the text fade in speed 0.5 alpha units per second
        Color color = GetComponent<UnityEngine.UI.Text>().color;
        color.a -= 0.5f * Time.deltaTime;
        GetComponent<UnityEngine.UI.Text>().color = color;

        //Remove the item if it's alpha is fully transparent
        if (color.a <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
