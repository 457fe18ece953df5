/*
 * Runs the car-selection screen. It shows one car from Players at a time, draws its stat bars and
 * lock state, and Previous and Next step through the array. Ownership is saved in PlayerPrefs
 * under a key made from the car object's string form, with 1 for owned and 0 or missing for
 * locked; coins are saved under TotalCoins. PlayLevel records the chosen car on GameManager and
 * loads level selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//UI elements of the selection screen//
[System.Serializable]
public class Selection_Elements
{
    public Image Speed_Bar, Handling_Bar, Acceleration_Bar;
    public Text InfoText, PriceText;

    [Header("UI Buttons")]
    public Button PlayBtn, BuyBtn;
    public GameObject NextBtn, PrevBtn;
}

//stats and price of one car//
[System.Serializable]
public class PlayerAttributes
{
    public GameObject PlayerObject;
    public int Speed, Handling, Acceleration;//0 to 100, as the bars read them
    public string Info;
    public int coinsRequired;
    public bool locked;
}

public class PlayerSelection : MonoBehaviour
{
    /// <summary>
    /// Refreshed from saved data every frame in Update, so BuyPlayer checks the current balance.
    /// </summary>
    public int totalCoins;

    [Header("UI Elements")]
    public Selection_Elements Selection_UI;//selection ui elements var

    [Header("Player Attributes")]
    public PlayerAttributes[] Players;//car attributes var

    private AsyncOperation async;
    private int current; //selected car//

    private void Start()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        Mediation.instance.ShowAd();
        GetPlayerInfo();
    }

    private void Update()
    {
        totalCoins = PlayerPrefs.GetInt("TotalCoins", 0);
        // PriceText shows the player's coin balance, not the car's price.
        Selection_UI.PriceText.text = totalCoins.ToString();
        Debug.Log("value of current player prefs : " + PlayerPrefs.GetInt(Players[current].PlayerObject.ToString(), 0) + "current player : " + Players[current].PlayerObject);
        
    }

    //usefull for getting the data from player prefs and update the ui//
    private void GetPlayerInfo()
    {
        for (int i = 0; i < Players.Length; i++)
        {
            if (i == current)
            {
                Players[i].PlayerObject.SetActive(true);
            }
            else if (i != current)
            {
                Players[i].PlayerObject.SetActive(false);
            }
        }

        // Stats are divided by 100 to fill the bars; for example, a Speed of 75 fills 0.75 of its
        // bar.
        Selection_UI.Speed_Bar.fillAmount = Players[current].Speed / 100f;
        Selection_UI.Handling_Bar.fillAmount = Players[current].Handling / 100f;
        Selection_UI.Acceleration_Bar.fillAmount = Players[current].Acceleration / 100f;
        // The key is the GameObject's string form, which contains its name, so renaming a car
        // object changes its key. Values other than 0 or 1 match neither branch and leave the
        // buttons and text as they were.
        if (PlayerPrefs.GetInt(Players[current].PlayerObject.ToString(), 0) == 0)
        {
            Debug.Log("Car is locked");
            Selection_UI.InfoText.text = Players[current].Info;
            Selection_UI.PlayBtn.interactable = false;
            Selection_UI.BuyBtn.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt(Players[current].PlayerObject.ToString(), 0) == 1)
        {
            Debug.Log("Car is not locked");
            Selection_UI.InfoText.text = string.Empty;
            Selection_UI.PlayBtn.interactable = true;
            Selection_UI.BuyBtn.gameObject.SetActive(false);
        }

        //checking for the boundaries//
        if (current == 0)
        {
            Selection_UI.PrevBtn.SetActive(false);
            Selection_UI.NextBtn.SetActive(true);
        }
        else if (current == Players.Length - 1)
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(false);
        }
        else
        {
            Selection_UI.PrevBtn.SetActive(true);
            Selection_UI.NextBtn.SetActive(true);
        }
    }

    //for buying players//
    public void BuyPlayer()
    {
        // Buying needs enough coins and a car not yet owned. For example, 500 coins and a price of
        // 300 save 200 coins and store 1 under the car's key.
        if (totalCoins >= Players[current].coinsRequired && PlayerPrefs.GetInt(Players[current].PlayerObject.ToString(), 0) == 0)
        {
            PlayerPrefs.SetInt("TotalCoins", totalCoins - Players[current].coinsRequired);
            Players[current].locked = false;
            PlayerPrefs.SetInt(Players[current].PlayerObject.ToString(), 1);
            Selection_UI.PlayBtn.interactable = true;
            Selection_UI.InfoText.text = string.Empty;
            Selection_UI.BuyBtn.gameObject.SetActive(false);
        }
    }

    //for selecting prev car//
    public void Previous()
    {
        // There is no bounds check here; stepping past either end is prevented only because
        // GetPlayerInfo hides PrevBtn at the first car and NextBtn at the last.
        current -= 1;
        GetPlayerInfo();
    }
    //for selecting next car//
    public void Next()
    {
        current += 1;
        GetPlayerInfo();
    }

    //storing the selected car and loading the level selection//
    public void PlayLevel()
    {
        // Stored 1-based, so the first car is saved as 1.
        GameManager.Instance.selected_Player = (current + 1);
        StartCoroutine(LevelStart());
    }

    IEnumerator LevelStart()
    {
        async = SceneManager.LoadSceneAsync("LevelSelection");
        yield return async;
    }

    public void BackBtn()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
