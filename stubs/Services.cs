// Stand-in for the outside SDKs and plugins the game calls: the ad SDK (GBNHZshow, GBNHZinit), the
// analytics SDKs (LANRIDORFlurry, Analytics.Flurry), the cloud sheets SDK (LANRIDORCloud), the Adman
// ad types, the AutoTile base class, Localization, and namespaces the game only names in `using`.
// A plain stand-in: no ad is shown and nothing leaves the machine. Ads and analytics record and
// print what they are asked; the cloud reads its books from a local folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Ad display. Shows no ad: records the placement and prints it.</summary>
public class GBNHZshow
{
    static GBNHZshow instance;
    public static GBNHZshow Instance { get { return instance ?? (instance = new GBNHZshow()); } }

    /// <summary>Every placement asked for, in order.</summary>
    public readonly List<string> shown = new List<string>();

    public void Show(string placement)
    {
        shown.Add(placement);
        Debug.Log("GBNHZshow: ad placement '" + placement + "' (no ad shown)");
    }
}

/// <summary>Ad SDK start-up: the privacy policy link and the load-finished callback.</summary>
public static class GBNHZinit
{
    /// <summary>Setting: the link GetPrivacyPolicyUrl gives.</summary>
    public static string privacyPolicyUrl = "http://localhost/privacy-policy";

    static readonly List<Action<bool>> loadListeners = new List<Action<bool>>();

    public static string GetPrivacyPolicyUrl() { return privacyPolicyUrl; }
    public static void AddOnLoadListener(Action<bool> listener) { loadListeners.Add(listener); }
    public static void RemoveOnLoadListener(Action<bool> listener) { loadListeners.Remove(listener); }

    /// <summary>The host announces that the SDK's data loaded (or failed to): calls the listeners now.</summary>
    public static void NotifyLoaded(bool ok)
    {
        foreach (var listener in loadListeners.ToArray()) listener(ok);
    }
}

/// <summary>Analytics events: records each key and value and prints it.</summary>
public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;
    public static LANRIDORFlurry Instance { get { return instance ?? (instance = new LANRIDORFlurry()); } }

    public readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();

    public void pSetEventKeyVal(string key, string val)
    {
        events.Add(new KeyValuePair<string, string>(key, val));
        Debug.Log("LANRIDORFlurry: " + key + " = " + val);
    }
}

namespace Analytics
{
    /// <summary>Timed analytics events: records each ended event and prints it.</summary>
    public class Flurry
    {
        static Flurry instance;
        public static Flurry Instance { get { return instance ?? (instance = new Flurry()); } }

        public readonly List<string> endedEvents = new List<string>();

        public void EndLogEvent(string eventName)
        {
            endedEvents.Add(eventName);
            UnityEngine.Debug.Log("Flurry: end event " + eventName);
        }
    }
}

/// <summary>
/// Cloud sheets, read from a local folder: a book is the sub-folder named by its id, and a sheet is
/// the file &lt;sheet&gt;.tsv in it (a header line of field names, then tab-separated rows).
/// </summary>
public static class LANRIDORCloud
{
    /// <summary>Setting: the folder that holds the books.</summary>
    public static string folder = Path.Combine(AppContext.BaseDirectory, "CloudBooks");

    /// <summary>
    /// Looks for the book and calls back (bookId, found) on the next frame, since a fetch is never
    /// immediate; the frame driver must step for the callback to arrive.
    /// </summary>
    public static void FetchBook(string bookId, Action<string, bool> callback)
    {
        bool found = !string.IsNullOrEmpty(bookId) && Directory.Exists(Path.Combine(folder, bookId));
        if (callback != null) NextFrameCalls.Add(() => callback(bookId, found));
    }

    /// <summary>The sheet's rows as new T objects, fields set by header name; null when the sheet is absent.</summary>
    public static T[] ReadSheet<T>(string bookId, string sheet)
    {
        if (string.IsNullOrEmpty(bookId) || string.IsNullOrEmpty(sheet)) return null;
        string path = Path.Combine(folder, bookId, sheet + ".tsv");
        if (!File.Exists(path)) return null;

        var rows = new List<T>();
        FieldInfo[] columns = null;
        foreach (var raw in File.ReadAllText(path).Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.Trim().Length == 0) continue;
            string[] cells = line.Split('\t');
            if (columns == null)
            {
                columns = new FieldInfo[cells.Length];
                for (int i = 0; i < cells.Length; i++) columns[i] = FindField(typeof(T), cells[i].Trim());
                continue;
            }
            T row = Activator.CreateInstance<T>();
            for (int i = 0; i < cells.Length && i < columns.Length; i++)
            {
                if (columns[i] == null || cells[i].Length == 0) continue;
                try { columns[i].SetValue(row, ConvertCell(cells[i], columns[i].FieldType)); }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
                {
                    Debug.LogWarning("LANRIDORCloud: " + sheet + "." + columns[i].Name + ": cannot read '" + cells[i] + "'");
                }
            }
            rows.Add(row);
        }
        return rows.ToArray();
    }

    static FieldInfo FindField(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Public | BindingFlags.Instance)
            ?? type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
    }

    static object ConvertCell(string cell, Type type)
    {
        if (type == typeof(string)) return cell;
        cell = cell.Trim();
        if (type.IsEnum) return Enum.Parse(type, cell, true);
        if (type == typeof(bool)) return cell == "1" || (cell != "0" && bool.Parse(cell));
        return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
    }
}

/// <summary>Runs the calls queued for the next frame, on a hidden object the frame driver updates.</summary>
internal class NextFrameCalls : MonoBehaviour
{
    static NextFrameCalls runner;
    List<Action> pending = new List<Action>();

    internal static void Add(Action call)
    {
        if (runner == null) runner = new GameObject("[NextFrameCalls]").AddComponent<NextFrameCalls>();
        runner.pending.Add(call);
    }

    void Update()
    {
        var calls = pending.ToArray();
        pending.Clear();
        foreach (var call in calls)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}

namespace Adman
{
    public class AdmanId { }
    public class UserId { }
    public class AdmanData { }
}

/// <summary>Base of the auto-tiles: their gates and contacts, and the two steps they override.</summary>
public abstract class AutoTile : MonoBehaviour
{
    protected bool[] gates;
    protected List<GameObject> contacts;

    protected abstract void UpdateDisplay();
    protected virtual void GetNeighbours() { }
}

/// <summary>Text lookup. There are no translations: the key is the text.</summary>
public static class Localization
{
    public static string Get(string key) { return key; }
}

// Namespaces the game names in `using` but takes nothing from; C# needs a type to make a namespace.
namespace DG.Tweening { internal class Placeholder { } }
namespace DentedPixel { internal class Placeholder { } }
namespace Tayx.Graphy { internal class Placeholder { } }
namespace FyberLitJson { internal class Placeholder { } }
