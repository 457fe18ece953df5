/*
 * Seeds saved data on the first launch: it flags levels 2 to 10 as locked, turns sound on, and
 * writes isFirstTime so later launches skip this.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockInApps : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        // The default of false makes a fresh install take this branch.
        if (!PlayerPrefsXY.GetBool("isFirstTime", false))
        {
            PlayerPrefsXY.SetBool("level2", true);
            PlayerPrefsXY.SetBool("level3", true);
            PlayerPrefsXY.SetBool("level4", true);
            PlayerPrefsXY.SetBool("level5", true);
            PlayerPrefsXY.SetBool("level6", true);
            PlayerPrefsXY.SetBool("level7", true);
            PlayerPrefsXY.SetBool("level8", true);
            PlayerPrefsXY.SetBool("level9", true);
            PlayerPrefsXY.SetBool("level10", true);
            PlayerPrefsXY.SetBool("isFirstTime", true);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
}
