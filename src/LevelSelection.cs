/*
 * Drives the level-select screen. On start it restores normal time, asks the shared ad object for
 * an ad, and then, one frame later, sets which level buttons can be pressed from saved flags. A
 * saved flag of true means locked, and a missing flag also counts as locked, so only flags written
 * as false by level completion open a button. Pressing a button records the chosen level on
 * GameManager, where the gameplay code reads it, and loads the gameplay scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    public GameObject loading;
    public int numLevel;

    private void Start()
    {
        // A time scale left at zero by another scene would otherwise freeze this screen.
        Time.timeScale = 1;
        Mediation.instance.ShowAd();
        StartCoroutine(Set_Scene());
    }

    /// <summary>
    /// The number is 1-based: gameplay code reads it back with selected_Level - 1 as an array index
    /// and adds 1 to name the next level's flag.
    /// </summary>
    public void levelToLoad(int a)
    {
        numLevel = a;
        GameManager.Instance.selected_Level = a;
        Debug.Log(GameManager.Instance.selected_Level);
        SceneManager.LoadScene("Gameplay");
        // LoadScene switches scenes after the current frame, so the loading panel can still be
        // turned on after the call.
        loading.SetActive(true);
    }

    public void Back()
    {
        SceneManager.LoadScene("PlayerSelection");
    }
    /// <summary>
    /// The children of the object named Levels are matched by position: child 1 belongs to level2,
    /// up to child 9 for level10, and child 0 is left as the scene sets it. The first pass disables
    /// every button whose flag is true or missing. The second pass enables every button whose flag
    /// is false, so each button ends in exactly one state. For example, with level3 saved as false
    /// and level4 never saved, child 2 becomes pressable and child 3 stays disabled.
    /// </summary>
    IEnumerator Set_Scene()
    {
        // The zero-second wait still yields, so the lookups run after Start has returned rather
        // than inside it.
        yield return new WaitForSeconds(0.0f);
        if (PlayerPrefsXY.GetBool("level2", true))
        {
            GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level3", true))
        {
            GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level4", true))
        {
            GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level5", true))
        {
            GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level6", true))
        {
            GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level7", true))
        {
            GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level8", true))
        {
            GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level9", true))
        {
            GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = false;
        }

        if (PlayerPrefsXY.GetBool("level10", true))
        {
            GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = false;
        }

        if (!PlayerPrefsXY.GetBool("level2", true))
        {
            GameObject.Find("Levels").transform.GetChild(1).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level3", true))
        {
            GameObject.Find("Levels").transform.GetChild(2).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level4", true))
        {
            GameObject.Find("Levels").transform.GetChild(3).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level5", true))
        {
            GameObject.Find("Levels").transform.GetChild(4).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level6", true))
        {
            GameObject.Find("Levels").transform.GetChild(5).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level7", true))
        {
            GameObject.Find("Levels").transform.GetChild(6).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level8", true))
        {
            GameObject.Find("Levels").transform.GetChild(7).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level9", true))
        {
            GameObject.Find("Levels").transform.GetChild(8).GetComponent<Button>().interactable = true;
        }

        if (!PlayerPrefsXY.GetBool("level10", true))
        {
            GameObject.Find("Levels").transform.GetChild(9).GetComponent<Button>().interactable = true;
        }
        yield return new WaitForSeconds(0.3f);
    }
}
