using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine;

/// <summary>
///  Class used to serialize and deserialize serializable objects.
/// </summary>
public class SaveLoadFile
{
    /// <summary>
    /// Save any serializable object to a file.
    /// </summary>
    /// <param name="filename">The file where the data will be saved.</param>
    /// <param name="obj">The serializable object.</param>
    public static void saveFile(string filename, object obj)
    {
        try
        {
            Debug.Log("Writing Stream to Disk."+filename);

            // FileMode.Create replaces any existing file; failures are only logged as warnings,
            // never thrown to the caller.
            using (Stream stream = File.Open(filename, FileMode.Create))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                bformatter.Serialize(stream, obj);
                stream.Close();
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("SaveFile(): Failed to serialize object to a file " + filename + " (Reason: " + e.ToString() + ")");
        }
    }

    /// <summary>
    /// Creates any serializable object from a file.
    /// </summary>
    /// <param name="filename">The file that contains the data.</param>
    /// <returns>A serializable object</returns>
    public static object loadFile(string filename)
    {
        try
        {
            Debug.Log("Reading Stream from Disk." + filename);

            // Returns null when the file is missing, unreadable or not deserializable; callers
            // must check for null.
            using (Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter bformatter = new BinaryFormatter();
                object obj = bformatter.Deserialize(stream);
                stream.Close();

                return obj;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("LoadFile(): Failed to deserialize a file " + filename + " (Reason: " + e.ToString() + ")");
            return null;
        }
    }
}
