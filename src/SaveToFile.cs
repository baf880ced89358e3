/*
 * Stores one object of type T as JSON in PlayerPrefs under a key that includes the save version
 * number, and reads it back.
 */
using Newtonsoft.Json;
using UnityEngine;

public class SaveToFile<T> where T : class, new()
{
    private string _fileName;
    /// <summary>
    /// With version 1 and name game_save the key is 1_game_save, so a version change reads a
    /// different key.
    /// </summary>
    private string _fullName => string.Format("{0}_{1}", GameVersion.SaveVersionParam, _fileName);
    
    public SaveToFile (string fileName)
    {
        _fileName = fileName;
    }
    
    public T Load ()
    {
        T t = default;
        string json = PlayerPrefs.GetString(_fullName, string.Empty);

        // A missing key yields an empty string, which gives a new T instead of deserializing.
        if (!string.IsNullOrEmpty (json))
        {
            t = Deserialize (json);
        }
        else
        {
            t = new T ();
        }

        return t;
    }

    private T Deserialize (string data)
    {   
        return JsonConvert.DeserializeObject<T>(data);
    }

    public void SerializeAndSave (object data)
    {
        if (data == null)
        {
            return;
        }

        string json = JsonConvert.SerializeObject (data);

        PlayerPrefs.SetString (_fullName, json);
    }

    public void DeleteSave ()
    {
        PlayerPrefs.DeleteKey (_fullName);
    }
}
