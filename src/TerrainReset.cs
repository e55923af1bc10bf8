/*
 * At scene start, writes two flat heights to the terrain and scatters randomly chosen pickup
 * prefabs over it as children.
 */
using UnityEngine;

public class TerrainReset : MonoBehaviour
{

    public GameObject[] powerupPrefabs;

    // Use this for initialization
    void Start()
    {
        Terrain terrain = (Terrain)gameObject.GetComponent("Terrain");
        // 513 samples per side, matching the 512 steps the miners map positions onto.
        float[,] heightMap = new float[513, 513];

        for (int h = 0; h < 513; h++)
        {
            for (int w = 0; w < 513; w++)
            {

                if (w < 30)
                {
                    // SetHeights reads the first index as the row, so the first 30 rows get the
                    // lower height, the same one a dig writes.
                    heightMap[w, h] = 0.26f;
                }
                else
                {
                    heightMap[w, h] = 0.29f;
                }

            }

        }

        terrain.terrainData.SetHeights(0, 0, heightMap);

        spawnPowerups();

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void spawnPowerups() {

        // Integer Random.Range excludes its maximum, giving 300 to 699 pickups and a prefab index
        // within the array. Float ranges include both ends.
        int count = Random.Range(300, 700);

        for (int f = 0; f < count; f++) {

            Vector3 pos = new Vector3(Random.Range(0f, 200f), 52.42f, Random.Range(15f, 200f));

            Instantiate(powerupPrefabs[Random.Range(0, powerupPrefabs.Length)], pos, Quaternion.identity, transform);

        }

    }

}
