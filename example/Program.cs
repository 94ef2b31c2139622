// The start: does the host's part (builds the game scene, steps frames) and prints what the game
// did. The first run generates the world and saves it in PlayerPrefs; a later run loads it.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Console.WriteLine(PlayerPrefs.GetInt("initWorld") == 0
            ? "First run: the world is generated and saved (" + PlayerPrefs.path + ")"
            : "Later run: the saved world is loaded (" + PlayerPrefs.path + ")");
        GameScene.Build();
        FrameDriver.Step(100, 0.1f);

        foreach (var part in WorldController.Instance.parts)
        {
            Console.WriteLine("Tile " + part.dx + " " + part.dy + " at " + part.transform.position + ":");
            foreach (var point in part.points)
            {
                var island = point.GetComponentInChildren<Island>();
                if (island == null) continue;
                Console.WriteLine("  " + island.name.Replace("(Clone)", "") + " turned " + Mathf.RoundToInt(island.transform.localEulerAngles.y)
                    + " with " + string.Join(", ", island.points.Select(p => p.GetChild(0).name.Replace("(Clone)", ""))));
            }
        }
        var data = GameController.Instance.playerData;
        Console.WriteLine(DayNightSurvival.Instance.dayCounter.text);
        Console.WriteLine("Health " + data.healthCurrent + "/" + data.healthMax + ", energy " + data.energyCurrent + "/" + data.energyMax
            + ", fulness " + data.fulnessCurrent + "/" + data.fulnessMax + ", oxygen " + data.oxygenCurrent + "/" + data.oxygenMax);
        Console.WriteLine("Backpack " + data.InventorySize + "/" + data.InventoryMaxSize + ", weapon " + GameController.Instance.weaponController.currentWeaponType);
    }
}
