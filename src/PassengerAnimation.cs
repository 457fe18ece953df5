/*
 * Moves one passenger on foot. Move walks it to the vehicle door and seats it, and MoveStation
 * walks it to a drop-off point and leaves it standing. Update runs whichever flag is set and steps
 * speed times the frame time toward the target, so at speed 3 and 60 frames per second each step
 * is 0.05 units.
 */
using UnityEngine;

public class PassengerAnimation : MonoBehaviour
{
    public Transform EntryPoint;
    public Transform StopPOint;
    public Transform SittingPoint;
    public float speed;
    public bool move;
    public bool moveStop;
    public Animator ani;
    float dist = 5;
    // Start is called before the first frame update
    void Start()
    {
        ani = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            transform.LookAt(EntryPoint);
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, EntryPoint.position, step);
            dist = Vector3.Distance(EntryPoint.position, transform.position);
            if (dist < 0.1)
            {
               // Within 0.1 units the walk ends: the passenger snaps to its seat and is parented
               // to the object tagged Player, so it rides along with it.
               OnPassengerSit();
            }
        }

        if (moveStop)
        {
            transform.LookAt(StopPOint);
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, StopPOint.position, step);
            dist = Vector3.Distance(StopPOint.position, transform.position);
            // The drop-off walk stops at a looser 1 unit. The passenger then snaps onto the stop
            // point and is unparented from the vehicle.
            if (dist < 1)
            {
                OnPassengerStop();
            }
        }
    }

    public void Move()
    {
        move = true;
    }

    public void OnPassengerSit()
    {
        move = false;
        transform.position = SittingPoint.position;
        transform.rotation = SittingPoint.rotation;
        ani.SetTrigger("Sit");
        gameObject.transform.parent = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void MoveStation()
    {
        moveStop = true;
    }

    public void OnPassengerStop()
    {
        moveStop = false;
        transform.position = StopPOint.position;
        transform.rotation = StopPOint.rotation;
        ani.SetTrigger("Idle");
        gameObject.transform.parent = null;
    }
}
