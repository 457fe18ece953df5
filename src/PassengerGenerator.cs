/*
 * Spawns one to three random passenger prefabs at the first generation points and parents them
 * under this object. Range with integers excludes its upper bound, so GenerationPoint needs at
 * least three entries.
 */
using UnityEngine;

public class PassengerGenerator : MonoBehaviour
{
    public GameObject[] Passengers;
    public Transform[] GenerationPoint;
    private int randNumber;
    private int posCount;
    // Start is called before the first frame update
    void Start()
    {
        randNumber = UnityEngine.Random.Range(1, 4);
        for (int i = 0; i < randNumber; i++)
            {
            GameObject passenger = Instantiate(Passengers[UnityEngine.Random.Range(0, Passengers.Length)], GenerationPoint[posCount].position, GenerationPoint[posCount].rotation);
            passenger.transform.parent = gameObject.transform;
            posCount++;
            }
        
    }


}
