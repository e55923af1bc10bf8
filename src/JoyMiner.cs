/*
 * Joystick dig targeting and terrain digging. Each frame outside the dead zone, the right stick
 * places a highlight light around the player, and a downward raycast sets its height and the
 * remembered dig point. Inside the dead zone, the last point is kept. Inventory calls mine every
 * frame dig input is held; once accumulated time passes TimeToMine, mine flattens a 10 by 10
 * heightmap patch at that point. Equipped tools change TimeToMine through setMineSpeed.
 */
using UnityEngine;

public class JoyMiner : MonoBehaviour, Miner
{
    public float Distance = 1.5f;
    public float Deadzone = 0.1f;
    public float TimeToMine = 2.0f;
    public int durability = 50;
    public Light highlight;
    public Terrain terrain;
    private float timer;
    private Vector3 lastPoint;
    void Update()
    {
        var right_x = Input.GetAxis("HorizontalRightJoy");
        var right_y = Input.GetAxis("VerticalRightJoy");

        if (!(right_x < Deadzone && right_x > -Deadzone && right_y < Deadzone && right_y > -Deadzone))
        {

            // The offset is Distance times each stick axis, 2.5 units up. It places the highlight
            // locally and, through TransformPoint, starts the ray from this mesh's space.
            var dir = new Vector3(right_x*Distance, 2.5f, right_y*Distance);

            highlight.transform.localPosition = (dir);
            
            var ray = new Ray(transform.TransformPoint(dir), Vector3.down);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 15.0f))
            {
                Vector3 pos = highlight.transform.position;

                // The highlight hovers 1.5 times the parent's vertical scale above the hit.
                pos.y = hit.point.y + 1.5f * transform.parent.localScale.y;
                highlight.transform.position=(pos);

                lastPoint = pos;
            }
            else
            {
                return;
            }
        }

    }

    public bool mine() {

        // Time accumulates only on frames mine is called, so releasing the input pauses the timer
        // without resetting it.
        timer += Time.deltaTime;

        if (timer > TimeToMine)
        {
            timer = 0;

            // World x and z map to heightmap samples as 512 steps over 200 units. For example, x =
            // 100 gives sample 256, so the patch starts at 251.
            int xPos = (int)(512 * (lastPoint.x / 200));
            int yPos = (int)(512 * (lastPoint.z / 200));

            // Starts the 10 by 10 patch 5 samples before the target and clamps it at both edges so
            // the read stays inside the heightmap.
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

            for (int f1 = 0; f1 < 10; f1++)
            {
                for (int f2 = 0; f2 < 10; f2++)
                {
                    // Every sample gets the same value, so the array's row and column order does
                    // not matter.
                    heights[f1, f2] = 0.26f;
                }
            }

            terrain.terrainData.SetHeights(x, y, heights);

            durability--;
            return true;
        }
        return false;

    }

    public void setMineSpeed(float f) {
        TimeToMine = f;
    }

    public float getMineSpeed() {
        return TimeToMine;
    }

}
