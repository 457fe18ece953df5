/*
 * Handles a character meeting the car in levels 1 to 4. On touching the car, the character hides
 * its mesh and stores itself as the carried character; on reaching the drop stand, it idles and
 * unlocks the next level. Pick and Drop turn on a side camera chosen by "Left" or "Right" and
 * start the walk, and Drop also places the character at that side's start point. Drop and the
 * stand trigger both use the character stored on car contact, so that contact must happen first.
 */
using UnityEngine;

public class PickDrop : MonoBehaviour
{
	GameObject character;
	public GameObject leftCamera;
	public GameObject rightCamera;
	public Transform pickPoint, dropPoint;
	public Transform leftStartPoint;
	public Transform rightStartPoint;

	void OnTriggerEnter(Collider other)
	{
        switch (GameManager.Instance.selected_Level)
        {
            case 1:
			case 2:
			case 3:
			case 4:
				if (other.CompareTag("Car"))
				{
					leftCamera.SetActive(false);
					rightCamera.SetActive(false);
					other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
					Debug.Log(this.gameObject.name + " hit with " + other.gameObject.name);
					this.gameObject.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled = false;
					character = this.gameObject;
					character.GetComponent<Animator>().SetTrigger("Idle");
				}
				if (other.CompareTag("DropPointStand"))
				{
					Debug.Log("Character Entered in the Stand Trigger");
					character.GetComponent<Animator>().SetTrigger("Idle");
					// Writing the next level's flag as false makes the level select treat it as
					// unlocked; in level 2 this writes level3.
					PlayerPrefsXY.SetBool("level" + (GameManager.Instance.selected_Level + 1), false);
				}
				break;
		}
	}

	public void Pick(string whichCam)
	{
		switch (whichCam)
		{
			case "Left":
				leftCamera.SetActive(true);
				break;
			case "Right":
				rightCamera.SetActive(true);
				break;
		}
		Look(pickPoint);
		this.gameObject.GetComponent<Animator>().SetTrigger("Walk");
	}

	public void Drop(string whichCam)
	{
		Transform startPoint = null;
		switch (whichCam)
		{
			case "Left":
				leftCamera.SetActive(true);
				startPoint = leftStartPoint;
				break;
			case "Right":
				rightCamera.SetActive(true);
				startPoint = rightStartPoint;
				break;
		}
		// Only "Left" and "Right" set startPoint; any other string leaves it null.
		character.GetComponent<CapsuleCollider>().isTrigger = true;
		character.transform.position = startPoint.position;
		Look(dropPoint);

		Debug.Log("char name is " + character.name);
		character.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().enabled = true;
		character.GetComponent<Animator>().SetTrigger("Walk");
	}

	public void Look(Transform target)
	{
		// The target's height is replaced with this object's own, so the character turns only
		// around its vertical axis.
		Vector3 targetPosition = new Vector3(target.position.x, this.transform.position.y, target.position.z);
		this.transform.LookAt(targetPosition);
	}
}
