/*
 * Saves and loads one object to a file path with a binary formatter.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SerializerModel : MonoBehaviour
{

    public static T Load<T>(string filename) where T : class
    {
        // Returns null when the file is missing, when reading or deserializing throws (the message
        // is logged), or when the stored object is not a T.
        if (File.Exists(filename))
        {
            try
            {
                using (Stream openFileStream = File.OpenRead(filename))
                {
                    var deserializer = new BinaryFormatter();
                    return deserializer.Deserialize(openFileStream) as T;
                }
            }
            catch (Exception x)
            {
                Debug.Log(x.Message);
            }
        }
        return default(T);
    }
    /// <summary>
    /// Create truncates, so no trailing bytes of an older, longer file stay in place.
    /// </summary>
    public static void Save<T>(string filename, T data) where T : class
    {
        // Errors while creating or writing the file are not caught and reach the caller.
        using (Stream saveFileStream = File.Create(filename))
        {
            var serializer = new BinaryFormatter();
            serializer.Serialize(saveFileStream, data);
        }
    }
}
