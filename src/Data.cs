/*
 * Keeps one lazily loaded save record. The first read of Instance loads save.txt from the working
 * directory as JSON, or starts from the defaults when the file is absent. Save writes the public
 * fields back to that file.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public class Data
{
    public int[] rates = new int[10];
    public int CurrentLevel;
    public bool SoundEnable = true;

    /// <summary>
    /// Json.NET leaves static members out, so this field never appears in the saved JSON.
    /// </summary>
    static Data instance;
    public static Data Instance
    {
        get
        {
            if (Data.instance == null)
                Data.instance = Load();
            return Data.instance;
        }
    }

    public void Save()
    {
        string json = JsonConvert.SerializeObject(this);
        Debug.Log(json);
        File.WriteAllText("save.txt", json);
    }
    static Data Load()
    {
        if (File.Exists("save.txt"))
        {
            return JsonConvert.DeserializeObject<Data>(File.ReadAllText("save.txt"));
        }
        else
        {
            return new Data();
        }
    }
}
