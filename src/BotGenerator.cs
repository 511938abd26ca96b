/*
 * Spawns bots from prefab sets tied to spawn points of each bot type. Bots appear either at start
 * points or, as reinforcements, at generate points with a random target point to run to. Start
 * hides the mesh renderers of every marker transform. Update adds swat on a timer up to a cap set
 * through SetSwatMax. Each spawned bot gets its type, is registered with BotController by that
 * type and is parented under a container object created in Awake.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class BotGenerator : MonoBehaviour
{
    public SpawnPoint[] spawnPoints;


    private int swatMax;
    private int swatCounter;
    private const float swatSpawnTime = 10;
    private float swatSpawnTimer;
    private const int swatSpawnChance = 50;
    private Building building;
    private Transform botContainer;

    /// <summary>
    /// GetSpawnPoint uses the first entry whose bottype matches.
    /// </summary>
    [Serializable]
    public class SpawnPoint
    {
        public BotType bottype;
        public Transform[] startPoint;
        public Transform[] generatePoint;
        public Transform[] targetPoint;
        public GameObject[] botTypePrefabs;
    }

    public enum BotType
    {
        terrorist,
        swat,
        hostages
    }

    public enum SpawnType
    {
        startSpawn,
        addSpawn
    }

    private void Awake()
    {
        botContainer = new GameObject("BotContainer").transform;
        swatSpawnTimer = swatSpawnTime;
    }

    private void Start()
    {
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            DisableMesh(spawnPoints[i].startPoint.Select(p => p.gameObject).ToArray());
            DisableMesh(spawnPoints[i].generatePoint.Select(p => p.gameObject).ToArray());
            DisableMesh(spawnPoints[i].targetPoint.Select(p => p.gameObject).ToArray());
        }
    }


    private void DisableMesh(GameObject[] arr)
    {
        foreach (var marker in arr)
        {
            if (marker.GetComponent<MeshRenderer>() != null)
            {
                marker.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }


    public void SetSwatMax(int max) { this.swatMax = max; }

    public void SetBuilding(Building newBuilding) { building = newBuilding; }

    // Update is called once per frame
    private void Update()
    {
        // Every swatSpawnTime seconds, with swatSpawnChance in 100, one more swat comes, up to swatMax.
        swatSpawnTimer -= Time.deltaTime;
        if (swatSpawnTimer <= 0)
        {
            swatSpawnTimer = swatSpawnTime;
            // The timer resets whether or not a swat spawns, and swatMax stays zero until
            // SetSwatMax is called. Random.Range(0, 100) gives an integer from 0 to 99, so 50 of
            // the 100 values pass.
            if (swatCounter < swatMax && Random.Range(0, 100) < swatSpawnChance)
            {
                SpawnSwat();
                swatCounter++;
            }
        }
    }

    /// <summary>
    /// LINQ First throws InvalidOperationException when no entry has that type.
    /// </summary>
    public SpawnPoint GetSpawnPoint(BotType type) { return spawnPoints.First(p => p.bottype == type); }

    public void SpawnSwat()
    {
        SpawnBot(BotType.swat, SpawnType.addSpawn);
    }
        public void SpawnBotsInBuilding(int counts, BotType type, SpawnType spawnType)
    {
        for (int i = 0; i < counts; i++)
        {
            SpawnBot(type, spawnType);
        }
    }

    private void SpawnBot(BotType type, SpawnType spawnType)
    {
        int botTypeID = 0;
        Bot bot = null;
        SpawnPoint sp = GetSpawnPoint(type);

        // Each horizontal component lies in -1 to 1, so bots spawned at one point do not stand on
        // the same spot.
        Vector3 offsetVector = Vector3.left * Random.Range(-1f, 1) + Vector3.forward * Random.Range(-1f, 1);
        if (spawnType == SpawnType.startSpawn)
        {
            // Ordering by a random key and taking the first picks one start point at random. A
            // start-spawned bot gets no target point, so Bot.Start puts it in stay.
            Transform startPoint = sp.startPoint.OrderBy(p => Random.Range(0, 1f)).First();
            botTypeID = Random.Range(0, sp.botTypePrefabs.Length);
            bot = Instantiate(sp.botTypePrefabs[botTypeID], startPoint.transform.position + offsetVector,
                Quaternion.identity).GetComponent<Bot>();
            bot.transform.rotation = startPoint.rotation;
        }
        else if (spawnType == SpawnType.addSpawn)
        {
            Transform addspawnPoint = sp.generatePoint.OrderBy(p => Random.Range(0, 1f)).First();
            botTypeID = Random.Range(0, sp.botTypePrefabs.Length);

            bot = Instantiate(sp.botTypePrefabs[botTypeID], addspawnPoint.transform.position + offsetVector,
                Quaternion.identity).GetComponent<Bot>();
            // The integer Random.Range excludes its upper bound, so any index of the array can be
            // picked.
            bot.targetPoint = sp.targetPoint[Random.Range(0, sp.targetPoint.Length)];
        }


        // Set before Bot.Start and before registration, since BotController.GetBots chooses
        // opponents by type.
        bot.type = type;

        //add to controller
        if (bot != null)
        {
            switch (type)
            {
                case BotType.terrorist:
                    BotController.instance.AddTerrorist(bot);
                    break;
                case BotType.swat:
                    BotController.instance.AddSwat(bot);
                    break;
                case BotType.hostages:
                    BotController.instance.AddHostage(bot);
                    break;
            }

            bot.transform.SetParent(botContainer);
        }
    }
}
