/*
 * Wraps PlayerPrefs reads and writes for the game's saved values, each under its own fixed key.
 * Getters return the PlayerPrefs defaults (0 for ints) until the matching Save method has run.
 * Nothing here calls PlayerPrefs.Save, so flushing to disk is left to PlayerPrefs itself.
 * SceneLoader and SaveItems read and write through these methods.
 */
using UnityEngine;

public static class PlayerPrefsData
{
   /// <summary>
   /// Holds the five bottle fields together. GetBottleData returns it by value.
   /// </summary>
   public struct GunData
    {
        public int id;
        public string Name;
        public int Power;
        public int Rate;
        public int Ammo;
    }

  

    /// <summary>
    /// Scratch value that is refilled on every GetBottleData call. Because it is a struct, callers
    /// receive a copy and cannot change this field through it.
    /// </summary>
    static GunData _savedGunData;

    public static string GetPreviousScene()
    {
        return PlayerPrefs.GetString("previousScene");
    }
    public static void SavePreviousScene(string scene)
    {
        PlayerPrefs.SetString("previousScene", scene);
    }

    public static int GetRatingWindowShown()
    {
        // Returns 0 until SaveRatingWindowShown stores 1. In SlotScene, SceneLoader stops its
        // Update early while this is 0.
        return PlayerPrefs.GetInt("ratingWindow");
    }
    public static void SaveRatingWindowShown()
    {
        PlayerPrefs.SetInt("ratingWindow", 1);
    }


    public static int GetBestScore()
    {
        return PlayerPrefs.GetInt("bestScore");
    }
    public static void SaveBestScore(int score)
    {
        PlayerPrefs.SetInt("bestScore", score);
    }

    public static int GetLastScore()
    {
        return PlayerPrefs.GetInt("lastScore");
    }
    public static void SaveLastScore(int score)
    {
        PlayerPrefs.SetInt("lastScore", score);
    }

    public static PlayerPrefsData.GunData GetBottleData()
    {
            _savedGunData.id = PlayerPrefs.GetInt("bottleId");
            _savedGunData.Name = PlayerPrefs.GetString("bottleName");
            // Field names and keys differ: Power is read from bottleForce and Rate from
            // bottleTorque, which matches the keys SaveBottleData writes.
            _savedGunData.Power = PlayerPrefs.GetInt("bottleForce");
            _savedGunData.Rate = PlayerPrefs.GetInt("bottleTorque");
            _savedGunData.Ammo = PlayerPrefs.GetInt("ammo");
            return _savedGunData;
    }
   
    public static void SaveBottleData(int id,string name, int power, int rate,int ammo)
    {
        PlayerPrefs.SetInt("bottleId",id);
        PlayerPrefs.SetString("bottleName", name);
        PlayerPrefs.SetInt("bottleForce", power);
        PlayerPrefs.SetInt("bottleTorque", rate);
        PlayerPrefs.SetInt("ammo", ammo);
    }

    public static string GetTable()
    {
        return PlayerPrefs.GetString("selectedTable");
    }
    public static void SaveTable(string table)
    {
        PlayerPrefs.SetString("selectedTable", table);
    }

    public static string GetBackground()
    {
        return PlayerPrefs.GetString("selectedBackground");
    }
    public static void SaveBackground(string bg)
    {
        PlayerPrefs.SetString("selectedBackground", bg);
    }

    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("coins");
    }
    public static void SaveCoins(int coins)
    {
        PlayerPrefs.SetInt("coins", coins);
    }

    public static void SaveTotalCoins(int coins)
    {
        // Adds to the stored running total instead of replacing it. With 120 stored,
        // SaveTotalCoins(30) leaves 150.
        int currentCoins = PlayerPrefs.GetInt("totalcoins", 0);
        currentCoins += coins;
        PlayerPrefs.SetInt("totalcoins", currentCoins);
    }

    public static string GetLoadItems()
    {
        // Holds the JSON that SaveItems builds from its card, challenge and level-try lists.
        return PlayerPrefs.GetString("loadItems");
    }
    public static void SaveLoadItems(string items)
    {
        PlayerPrefs.SetString("loadItems", items);
    }


    public static void SaveThrows(int min=0)
    {
        // Zero, the default, resets the counter. Any other argument adds exactly one whatever its
        // value, so SaveThrows(5) moves 7 to 8.
        if(min==0){
      PlayerPrefs.SetInt("throws", 0);
        }else{
            int c=PlayerPrefs.GetInt("throws", 0);
            c++;
             PlayerPrefs.SetInt("throws", c);
        }
    }
    public static int GetThrows()
    {
        return PlayerPrefs.GetInt("throws");
    }

        public static void SaveBalloon(int id){
         PlayerPrefs.SetInt("balloon", id);
        }
        
        public static int GetBalloon(){
            // Returns 0 when no balloon has been saved.
            return PlayerPrefs.GetInt("balloon",0);
        }
}
