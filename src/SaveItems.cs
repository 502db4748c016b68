/*
 * Keeps three int lists in memory (card counts, challenge progress and level tries) and persists
 * them together as one JSON string under the loadItems key. LoadItems must run first. It rebuilds
 * the lists from the stored JSON, or creates zero-filled ones on first run. Until it runs, every
 * getter and setter hits a null list. Each setter changes a list and then rewrites the whole JSON
 * through Save.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SaveItems
{
    /// <summary>
    /// Expected length of the cards list. Shorter saved lists are padded to this length with zeros.
    /// </summary>
    private static int currentItems = 5;
    /// <summary>
    /// Expected length of both the challenges list and the levelTries list.
    /// </summary>
    private static int currentChallenges = 3;
    private static List<int> loadedCards;
    private static List<int> loadedChallenges;
    private static List<int> loadedLevelTries;

    public static void LoadItems()
    {
        loadedCards = new List<int>();
        loadedChallenges = new List<int>();
        loadedLevelTries = new List<int>();

        // A stored string means there is earlier progress to restore. Otherwise the else branch
        // seeds fresh data.
        if (PlayerPrefsData.GetLoadItems() != string.Empty)
        {
            Items i = JsonUtility.FromJson<Items>(PlayerPrefsData.GetLoadItems());
            
            // A list missing from the JSON comes back null. The capacity argument only reserves
            // space, so Count stays 0 and the padding below fills the list.
            if (i.cardsFound == null)
            {
                i.cardsFound = new List<int>(currentItems);
            }

            if (i.challenges == null)
            {
                i.challenges = new List<int>(currentChallenges);
            }

            if (i.levelTries == null)
            {
                i.levelTries = new List<int>(currentChallenges);
            }
            
            loadedCards = i.cardsFound;
            loadedChallenges = i.challenges;
            loadedLevelTries = i.levelTries;
          

            // Pads with zero entries so that indexes up to currentItems - 1 are valid. A saved
            // list of 3 gets two zeros, giving 5, and the result is written back.
            if (loadedCards.Count < currentItems ) {
                
                for (int missing = currentItems - loadedCards.Count, j = 0; j < missing; j++)
                {
                    loadedCards.Add(0);
                }
               
                Save();
            }

            if (loadedChallenges.Count < currentChallenges)
            {
                for (int missing = currentChallenges - loadedChallenges.Count, j = 0; j < missing; j++)
                {
                    loadedChallenges.Add(0);
                }

                Save();
            }

            if (loadedLevelTries.Count < currentChallenges)
            {
                for (int missing = currentChallenges - loadedLevelTries.Count, j = 0; j < missing; j++)
                {
                    loadedLevelTries.Add(0);
                }

                Save();
            }
        }
        else
        {
           
            Items i2 = new Items
            {
                cardsFound = new List<int>(currentItems),
                challenges = new List<int>(currentChallenges),
                levelTries = new List<int>(currentChallenges)
            };

            for (int j = 0; j < currentItems; j++)
            {
                i2.cardsFound.Add(0);
            }

            for (int j = 0; j < currentChallenges; j++)
            {
                i2.challenges.Add(0);
            }

            for (int j = 0; j < currentChallenges; j++)
            {
                i2.levelTries.Add(0);
            }
            
            loadedCards = i2.cardsFound;
            loadedChallenges = i2.challenges;
            loadedLevelTries = i2.levelTries;
            
            string json = JsonUtility.ToJson(i2);

            PlayerPrefsData.SaveLoadItems(json);
            
            // Gives card index 0 a starting count of 1 on first run and saves the data again.
            AddCards(0,1);
        }
    }

    public static void AddCards(int index, int cards)
    {
        // The index must be below the list length (5 for cards), or the indexer throws.
        loadedCards[index]+=cards;
        Save();
    }

    public static void SetCard(int index, int cards)
    {
        loadedCards[index] = cards;
        Save();
    }

    public static int GetCards(int index)
    {
        return loadedCards[index];
    }

    public static void SetChallenge(int index, int stars)
    {
        // Only raises progress, and never above 4. With 2 stored, 3 is saved, while 2, 1 or 5 are
        // ignored.
        if (GetChallenge(index) >= stars || stars>4)
        {
            return;
        }
        loadedChallenges[index] = stars;
        Save();
    }
    
    public static int GetChallenge(int index)
    {
        return loadedChallenges[index];
    }

    public static void AddLevelTries(int index, int tries)
    {
        loadedLevelTries[index]+=tries;
        Save();
    }
    
    public static int GetLevelTries(int index)
    {
        return loadedLevelTries[index];
    }
    
    private static void Save()
    {
        // Serializes the live lists themselves, so the JSON always mirrors the in-memory state.
        Items i2 = new Items
        {
            cardsFound = loadedCards,
            challenges = loadedChallenges,
            levelTries = loadedLevelTries
        };

        string json = JsonUtility.ToJson(i2);

        // Uses the same key that PlayerPrefsData.GetLoadItems reads back in LoadItems.
        PlayerPrefs.SetString("loadItems", json);
    }
}

/// <summary>
/// JsonUtility maps these fields by name, so renaming one leaves saved data under the old name
/// unread.
/// </summary>
[System.Serializable]
public class Items
{
    [SerializeField]
    public List<int> cardsFound;
    [SerializeField]
    public List<int> challenges;
    [SerializeField]
    public List<int> levelTries;
}
