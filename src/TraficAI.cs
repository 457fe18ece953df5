/*
 * Drives a traffic car or pedestrian with a CharacterController around a looping route made of the
 * children of Points. Each frame it steers toward the current waypoint, and once within 2 units it
 * moves on to the next.
 */
using UnityEngine;

public class TraficAI : MonoBehaviour
{
    public Transform[] tyer;
    public GameObject Points;
    public Transform[] wayPoints;

    public float Tyer_speed = 200;
    public int gravity = 10;

    public int rotationSpeed;
    public bool check;
    public float speed;

    private CharacterController cc;
    private Vector3 des;

    private Transform destination;
    private bool canIMove;
    private int index;
    public bool Human;
    void Awake()
    {
        // wayPoints must already have at least as many slots as Points has children, because this
        // writes into existing slots before the array is trimmed.
        for (int i = 0; i < Points.transform.childCount; i++)
        {
            wayPoints[i] = Points.transform.GetChild(i);
        }
        // Slots past the last child stay empty, so the route keeps only the filled ones.
        System.Array.Resize(ref wayPoints, Points.transform.childCount);

    }
    void Start()
    {
        canIMove = true;
        index = 0;
        cc = this.gameObject.GetComponent<CharacterController>();
        destination = wayPoints[index];
    }

    void Update()
    {
        if (canIMove)
        {
            QuickMove(destination);
        }

        if (Vector3.Distance(transform.position, destination.position) < 2.0f)
        {
            // At the last waypoint, index becomes Length and destination stays put for one frame;
            // on the next frame, still within 2 units, index wraps to 0.
            if (index < wayPoints.Length)
            {
                index++;
            }
            else
            {
                index = 0;
            }

            if (index < wayPoints.Length)
            {
                destination = wayPoints[index];
            }
        }
        // Only vehicles spin tyres.
        if (Human == false)
        {
            // Turns Tyer_speed degrees every frame without scaling by frame time, so the spin rate
            // follows the frame rate.
            tyer[0].Rotate(Tyer_speed, 0, 0);
            tyer[1].Rotate(Tyer_speed, 0, 0);
            tyer[2].Rotate(Tyer_speed, 0, 0);
            tyer[3].Rotate(Tyer_speed, 0, 0);
        }
    }

    void QuickMove(Transform t)
    {
        des = (t.position - transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(t.position - transform.position), Time.deltaTime * rotationSpeed);

        des = des.normalized;

        // Subtracting from the unit direction adds a small downward pull that keeps the controller
        // settling toward the ground.
        des.y -= gravity * Time.deltaTime;

        cc.Move(des * Time.deltaTime * speed);
    }

    void Rotate_Tyer()
    {
        for (int i = 0; i < tyer.Length; i++)
        {
            tyer[i].Rotate(Tyer_speed, 0, 0);
        }
    }

}
