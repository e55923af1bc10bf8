/*
 * Mouse dig targeting and terrain digging. Each frame, the mouse ray's hit places a highlight
 * light above it and becomes the remembered dig point. Inventory calls mine every frame dig input
 * is held; once accumulated time passes TimeToMine, mine flattens a 10 by 10 heightmap patch
 * there. Equipped tools set TimeToMine.
 */
using UnityEngine;

public class PCMiner : MonoBehaviour, Miner
{
    public Camera cam;
    public float TimeToMine = 2.0f;
    public int durability = 50;
    public Light highlight;
    public Terrain terrain;
    private float timer;
    private Vector3 lastPoint;
    void Update()
    {

        var ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        Vector3 point;

        // With no hit within 100 units, lastPoint keeps its old value, so a dig still lands at the
        // last hovered spot.
        if (Physics.Raycast(ray, out hit, 100))
        {
            point = hit.point;
            point.y += 1.5f*transform.parent.localScale.y;

            highlight.gameObject.transform.position = point;

            lastPoint = point;
        }
        else
        {
            return;
        }
        
    }

    public bool mine() {

        // The timer only grows on frames mine is called, so a dig can be finished across separate
        // presses.
        timer += Time.deltaTime;

        if (timer > TimeToMine) {
            timer = 0;

            // 512 steps over 200 units: z = 50 gives sample 128 and a patch starting at 123.
            int xPos = (int)(512 * (lastPoint.x / 200));
            int yPos = (int)(512 * (lastPoint.z / 200));

            // Clamped at both edges so the 10 by 10 patch stays inside the heightmap.
            int x = xPos - 5;
            if (x < 0)
            {
                x = 0;
            }
            else if (x > terrain.terrainData.heightmapResolution - 10)
            {
                x = terrain.terrainData.heightmapResolution - 10;
            }

            int y = yPos - 5;
            if (y < 0)
            {
                y = 0;
            }
            else if (y > terrain.terrainData.heightmapResolution - 10)
            {
                y = terrain.terrainData.heightmapResolution - 10;
            }

            float[,] heights = terrain.terrainData.GetHeights(x, y, 10, 10);

            for (int f1 = 0; f1 < 10; f1++) {
                for (int f2 = 0; f2 < 10; f2++) {
                    // Every sample gets the same value, so row and column order does not matter.
                    heights[f1, f2] = 0.26f;
                }
            }

            terrain.terrainData.SetHeights(x, y, heights);

            durability--;
            return true;
        }
        return false;

    }

    public void setMineSpeed(float f)
    {
        TimeToMine = f;
    }

    public float getMineSpeed()
    {
        return TimeToMine;
    }
}
