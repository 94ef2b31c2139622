/*
 * Spawns bots from this point on a timer, and only while the player is within a distance window.
 * Start removes the marker mesh, finds the player and the water, and turns points more than one
 * unit below the water into fish points. CreateBot checks the scene-wide and per-point caps, the
 * distance window and the spacing from existing bots, then picks a prefab by weight. allBots is
 * static and shared by all points.
 */
using UnityEngine;
using System.Collections.Generic;


public class BotSpawnPoint : MonoBehaviour {
	public float maxInstanceDistance = 180F;
	public float minInstanceDistance = 70F;
	[Header("Основные параметры")]
	public BotType botType;
	public float timer = 3F;
	public int randomInstancePercent = 50;
	public int maxBotsInSpawnPoint = 4;
	[Tooltip("Расчет вероятности по частям")]
	public int[] p;
	[Header("Списки префабов ботов")]
	public GameObject[] botAnimals;
	public GameObject[] botBirds;
	public GameObject[] botFishes;
	[Header("Список ботов текущей точки")]
	public List<GameObject> bots;
	public static List<GameObject> allBots;
	static public int maxBotsInScene = 10;
	Transform pltr;
	Transform waterTransform;
	float distance;
	float nearestBotDistance;
	float t;
	GameObject newBot;
	int rnd;
	// Use this for initialization
	void Start () {
		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());
		if(GameObject.FindGameObjectWithTag("Player") == null){return;}
		pltr = GameObject.FindGameObjectWithTag("Player").transform;
		waterTransform = GameObject.Find("WaterProDaytime").transform;
		bots = new List<GameObject>();
		allBots = new List<GameObject>();
		if(transform.position.y < waterTransform.position.y - 1F) {
			botType = BotType.Fish;
		}
		// A random start offset staggers the points. With timer 3, t starts in [-3, 0], so the
		// first roll comes after 3 to 6 seconds.
		t = Random.Range(-3, timer - 3);
	}
	
	// Update is called once per frame
	void Update () {
		if(!pltr){return;}
		t += Time.deltaTime;
		if(t > timer){
			t = 0F;
			// Integer Random.Range excludes its upper bound, giving 1–99. With
			// randomInstancePercent at 50, a roll of 1–50 spawns a bot.
			rnd = Random.Range (1,100);
			if(rnd <= randomInstancePercent) {
				CreateBot(botType);
			}
		}
	}

	void CreateBot(BotType type) {
		if(allBots.Count < maxBotsInScene){
			if(bots.Count < maxBotsInSpawnPoint){
				distance = Vector3.Distance(pltr.position, transform.position);
				if(distance > minInstanceDistance && distance <maxInstanceDistance){
					nearestBotDistance = 99999F;
					for(int i = 0; i < bots.Count; i++) {
						if(bots[i] != null) {
							distance = Vector3.Distance(bots[i].transform.position, transform.position);
							if(distance > 0.001F && distance < nearestBotDistance){
								nearestBotDistance = distance;
							}
						} else { bots.RemoveAt(i--);}
					}
					// At fish points, 90% of attempts are stopped by forcing the spacing test to
					// fail.
					if(type == BotType.Fish && Random.Range(0,100) < 90) { nearestBotDistance = 0F; }
					// A bot spawns only if the nearest tracked bot is more than 8 units away. With
					// no bots, nearestBotDistance stays at 99999.
					if(nearestBotDistance > 8F) {
						int j, total = 0;
						for(j = 0; j < p.Length; j ++)
							total = total + p[j];
						// Weighted pick: with p = {1, 3}, total is 4. A randomPoint below 1
						// selects prefab 0 and anything else selects prefab 1, a 25% to 75% split.
						float randomPoint = total * Random.Range(0f, 1f);
						total=0;
						for(j = 0;j < p.Length; j ++) {
							total = total + p[j];
							if(total > randomPoint)
								break;
						}
						newBot = Instantiate((type == BotType.Fish ? botFishes : type == BotType.Bird ? botBirds : botAnimals)[j], transform.position + new Vector3(0, 1F, 0), Quaternion.Euler(new Vector3(0, Random.Range(0, 359), 0)));
						BotController botController = newBot.GetComponent<BotController>();
						if(botController){botController.WaterHeight = waterTransform.position.y - 2F;}
						newBot.transform.SetParent(transform);
						bots.Add(newBot);
						allBots.Add(newBot);
					}

				}
			}
		}
	}

	public void RemoveBot(GameObject bot) {
		if(bot != null){
			bots.Remove(bot);
			allBots.Remove(bot);
		}
	}
}
