/*
 * Grants 20 coins and shows the free-coins panel when today's day-of-year differs from the one
 * saved at the previous start.
 */
using System;
using UnityEngine;

public class CountDays : MonoBehaviour
{
    int daysSinceLastConnection;

    [SerializeField]
    GameObject _panelFreeCoins;
    // Start is called before the first frame update
    void Start()
    {
        int lastDay = PlayerPrefs.GetInt(Constants.lastPlayedDay,0);
        int currentDay = DateTime.Now.DayOfYear;

        daysSinceLastConnection = currentDay - lastDay;
        // Any change counts: a first run (saved 0) rewards, and so does 365 to 1 (−364).
        if( daysSinceLastConnection != 0)
        {
            int coins = PlayerPrefs.GetInt(Constants.coinsKeyName,0);
            coins += 20;
            PlayerPrefs.SetInt(Constants.coinsKeyName,coins);
            _panelFreeCoins.SetActive(true);
        }
        // Saved on every start, so a second launch the same day gives 0.
        PlayerPrefs.SetInt(Constants.lastPlayedDay,currentDay); 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
