using UnityEngine;

/// <summary>
/// Marker component; PickPassenger finds drop spots by looking for it under a FinishPoint trigger.
/// </summary>
public class FinishPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
