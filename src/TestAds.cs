/*
 * Shows a loading panel while two separate loads finish. One is a sheet of character rows fetched
 * through LANRIDORCloud under bookId; the other is a load callback from GBNHZinit. Each callback
 * adds a status line to charText and sets its own flag. Whichever callback arrives second hides
 * the panel, so their order does not matter.
 */
using FyberLitJson;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    [Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }

    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;
    [SerializeField] private string bookId;

    private bool adsLoaded = false;
    private bool balanceLoaded = false;

    void Start()
    {
        loadingPanel.SetActive(true);
        LANRIDORCloud.FetchBook(bookId, OnLoad);
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        charText.text = "Загрузка данных..\n";
    }
    private void OnDestroy()
    {
        // Unsubscribes so a destroyed screen is not called back after the scene reloads.
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }
    private void OnAdsLoad(bool ok)
    {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;
        if (balanceLoaded)
        {
            loadingPanel.SetActive(false);
        }
    }
    
    private void OnLoad(string id, bool succsess)
    {
        // Callbacks for other books are ignored.
        if (id == bookId)
        {
            // Rows are read whether or not the fetch succeeded. The success flag only picks the
            // message that says whether the data came from the cloud or from a file.
            CharInfo[] charInfo = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");
            if (charInfo != null)
            {
                charText.text += succsess ? "Облако доступно\nЗагружены данные из <b>облака</b>\n": "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";
                for (int i = 0; i < charInfo.Length; i++)
                    charText.text += i.ToString() + " - " + charInfo[i].name + " (" + charInfo[i].age + ") <color=red>" + charInfo[i].health + "</color>\n";
            }
            else
            {
                charText.text += succsess ? "Облако доступно\nДанных нет\n" : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            }

            // Set even when no rows were read, so an empty or failed load still lets the panel
            // close.
            balanceLoaded = true;
            if (adsLoaded)
            {
                loadingPanel.SetActive(false);
            }
        }
    }

    public void Restart()
    {
        loadingPanel.SetActive(true);
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        // Replaces the whole log text rather than appending to it.
        charText.text = "Reward\n";
    }
}
