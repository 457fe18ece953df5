/*
 * Runs the pick-up and drop-off objectives on the player's vehicle. Driving into a pick point
 * holds the vehicle still and sends that point's passengers, one every two seconds, to the nearer
 * door. Driving into a finish point sends the same passengers, in order, to that point's stop
 * markers. When the last passenger of a phase is sent, the level's next objective is shown; after
 * the last objective, 300 coins are added and the level-complete panel opens. The counters i and j
 * are zeroed only by Reset, which runs two seconds after a drop-off.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class PickPassenger : MonoBehaviour
{
    public List<GameObject> Children;
    public PassengerAnimation[] Passenger;
    public FinishPoint[] Points;
    public Transform EntryPoint;
    public Transform EntryPoint2;
    public Transform[] SittingPoints;
    public Transform[] TriggerPointsRiksha;
    public int i, j , doorNum;
    float dist, dist2;
    bool trigger;
    public bool Helicopter;
    /// <summary>
    /// Index into the selected level's objectives. selected_Level is 1-based, hence the minus one
    /// on every lookup.
    /// </summary>
    private int objectivesCounter;

    private void Start()
    {
        FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives[objectivesCounter].SetActive(true);

    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("PickPoint"))
        {
            col.GetComponent<bl_MiniMapItem>().HideItem();
            // The collider and renderer are turned off so the same point cannot trigger again.
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;
            print("enter");
            // A kinematic rigidbody is no longer moved by physics, which holds the vehicle in
            // place while passengers board.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Passenger = col.gameObject.transform.GetComponentsInChildren<PassengerAnimation>();
            Children.Add(Passenger[i].gameObject);

            dist = Vector3.Distance(EntryPoint.position, Children[0].transform.position);
            dist2 = Vector3.Distance(EntryPoint2.position, Children[0].transform.position);

            // The door nearer the first passenger is used. For example, distances of 3 to door one
            // and 5 to door two give doorNum 1, and equal distances also pick door one.
            if (dist > dist2)
            {
                doorNum = 2;
            }
            else
            {
                doorNum = 1;
            }
            // Calls Passengers at once and then every two seconds until it cancels itself.
            InvokeRepeating("Passengers", 0.0f, 2.0f);
        }

        if (col.gameObject.CompareTag("FinishPoint"))
        {
            col.GetComponent<bl_MiniMapItem>().HideItem();
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            col.gameObject.GetComponent<MeshRenderer>().enabled = false;

            print("enter");
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Points = col.gameObject.transform.GetComponentsInChildren<FinishPoint>();
            
            InvokeRepeating("Station", 0.0f, 2.0f);
        }
    }

    public void Passengers()
    {
        
         if(doorNum == 1)
         {
            Passenger[i].EntryPoint = EntryPoint;
         }
         else if(doorNum == 2)
         {
             Passenger[i].EntryPoint = EntryPoint2;
         }
         // SittingPoints is indexed by the passenger's index, so it needs at least as many seats
         // as the point has passengers.
         Passenger[i].SittingPoint = SittingPoints[i];
         Passenger[i].Move();
         Passenger[i].ani.SetTrigger("Walk");
         i++;
         if (i == Passenger.Length)
         {
            CancelInvoke();
            // With three objectives, the counter steps from 0 to 1 to 2, and the call that finds
            // it at 2 completes the level.
            if(objectivesCounter < FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives.Length-1)
            {
                objectivesCounter++;
                FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives[objectivesCounter].SetActive(true);
            }
            else if(objectivesCounter == FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives.Length - 1)
            {
                int totalCoins = PlayerPrefs.GetInt("TotalCoins");
                totalCoins += 300;
                PlayerPrefs.SetInt("TotalCoins", totalCoins);
                Mediation.instance.ShowAd();
                Debug.Log("Level Complete");
                FindObjectOfType<GameController>().levelComplete.SetActive(true);
            }
            Debug.Log("Passengers have stopped sitting");
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
         }

    }
    
    public void Station()
    {
        // Passenger still holds the array gathered at the pick point, so a drop-off needs a
        // pick-up first, and Points must have at least that many entries.
        Passenger[j].StopPOint = Points[j].transform;
        Passenger[j].MoveStation();
        Passenger[j].ani.SetTrigger("Walk");
        j++;
        if (j == Passenger.Length)
        {
            CancelInvoke();
            if (objectivesCounter < FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives.Length - 1)
            {
                objectivesCounter++;
                FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives[objectivesCounter].SetActive(true);
            }
            else if (objectivesCounter == FindObjectOfType<GameController>().levels[GameManager.Instance.selected_Level - 1].objectives.Length - 1)
            {
                int totalCoins = PlayerPrefs.GetInt("TotalCoins");
                totalCoins += 300;
                PlayerPrefs.SetInt("TotalCoins", totalCoins);
                Mediation.instance.ShowAd();
                Debug.Log("Level other Complete");
                FindObjectOfType<GameController>().levelComplete.SetActive(true);
                // In this class, only the drop-off completion writes the next level's flag as
                // false.
                PlayerPrefsXY.SetBool("level" + (GameManager.Instance.selected_Level + 1), false);
            }
            Invoke("Reset", 2.0f);
        }
    }
    public void Reset()
    {
        Children.Clear();
        i = 0;
        j = 0;
        doorNum = 0;
        gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }
}
