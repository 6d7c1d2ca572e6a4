/*
 * Places pointNum copies of a prefab around a circle in the XY plane, each with a random uniform
 * scale, a random offset and a random rotation.
 */
using UnityEngine;

public class CircleSpawner : MonoBehaviour {

    public GameObject ObjectSpawn;
    public int _point_num;
    public float _radius;
    public Vector2 _random_size;
    public Vector2 _random_pos;
    void Start () {
        SpawnCircle(Vector3.zero,_radius,_point_num);
    }
    public Vector3 SpawnCirclePos(Vector3 center, float radius, float angle)
    {
        float angle_point = (angle);
        Vector3 pos;
        // Angle 0 lands straight above the centre on +y and angles grow clockwise, since sine
        // drives x and cosine drives y.
        pos.x = center.x + radius * Mathf.Sin(angle_point * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(angle_point * Mathf.Deg2Rad);
        pos.z = center.z;

        return pos;
    }

    public void SpawnCircle(Vector3 center, float radius, int pointNum)
    {
        for (int i = 0; i < pointNum; i++)
        {
            // 360 / pointNum is integer division, so pointNum 7 gives 51-degree steps; pointNum 0
            // would divide by zero.
            float angle = ((360 / pointNum) * i);
            Vector3 pos = SpawnCirclePos(center, radius, angle);
            var lookrot = Quaternion.FromToRotation(Vector3.forward, center -pos);

            var go = Instantiate(ObjectSpawn, pos, lookrot);

            float rd = Random.Range(_random_size.x, _random_size.y);
            go.transform.localScale = new Vector3(rd, rd, rd);

            float rd2 = Random.Range(_random_pos.x, _random_pos.y);
            // One random value is used for all three axes, so every copy shifts along the same
            // diagonal.
            go.transform.position += new Vector3(rd2, rd2, rd2); 

            go.transform.rotation = Random.rotation;
        }
    }
}
