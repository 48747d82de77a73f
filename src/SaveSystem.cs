/*
 * Writes and reads the game's state as a BinaryFormatter file named GameData.sh in the
 * application's persistent data folder. SaveData builds a GameData snapshot from GameStatus and
 * replaces the file. LoadData reads it back through a binder that admits only GameData and
 * primitive or string values and their arrays. When no file exists, LoadData starts a new save on
 * the given GameStatus and returns null.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveSystem
{
    public static void SaveData(GameStatus gameStatus)
    {
        Debug.Log("Saving Game Data");

        BinaryFormatter formatter = new BinaryFormatter();
        Debug.Log("Saving (1/6)");

        string path = Application.persistentDataPath + "/GameData.sh";
        Debug.Log("Saving (2/6)");

        // The save is written in memory first, so a failure leaves any earlier save file as it was.
        MemoryStream stream = new MemoryStream();
        Debug.Log("Saving (3/6)");

        GameData data = new GameData(gameStatus);
        Debug.Log("Saving (4/6)");

        formatter.Serialize(stream, data);
        // overwrites any earlier save file completely
        File.WriteAllBytes(path, stream.ToArray());
        Debug.Log("Saving (5/6)");

        stream.Close();
        Debug.Log("Saving (6/6)");

        Debug.Log("Game Data Saved");
    }

    public static GameData LoadData(GameStatus gameStatus)
    {
        Debug.Log("Starting Data Load");

        string path = Application.persistentDataPath + "/GameData.sh";
        Debug.Log("Loading 1/6");

        if (File.Exists(path))
        {
            Debug.Log("Loading 2/6");

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new GameDataBinder();
            Debug.Log("Loading 3/6");

            MemoryStream stream = new MemoryStream(File.ReadAllBytes(path));

            // if there is no file stream
            if (stream.CanRead == false)
            {
                Debug.Log("No File Stream");
            }

            Debug.Log("Loading 4/6");

            // Deserialize throws if the binder rejects a type or the data cannot be read, and
            // nothing here catches the exception. The as cast yields null when the root object is
            // not GameData.
            GameData data = formatter.Deserialize(stream) as GameData;
            Debug.Log("Loading 5/6");

            stream.Close();
            Debug.Log("Saving (6/6)");

            Debug.Log("Game Loaded");

            return data;
        }
        else
        {
            Debug.LogError("Save file not found in " + path + ". Resetting Save Data");
            // NewSave writes a fresh file and calls Load, which re-enters this method and now
            // finds the file; this call still returns null.
            gameStatus.NewSave();
            return null;
        }
    }

    public static void DeleteData()
    {
        // File.Delete raises no error when the file is absent.
        File.Delete(Application.persistentDataPath + "/GameData.sh");

        Debug.Log("File Deleted");
    }

    // only lets the save data type and simple values be read back from the file
    private sealed class GameDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // GameData is matched on its full name alone, so the assembly name recorded in the
            // file does not matter for it.
            if (typeName == typeof(GameData).FullName)
            {
                return typeof(GameData);
            }

            Type type = Type.GetType(typeName + ", " + assemblyName);
            // For example, System.Int32 and System.Single[] pass, while a jagged array or any
            // other class is refused.
            if (type != null && (IsSimple(type) || (type.IsArray && IsSimple(type.GetElementType()))))
            {
                return type;
            }

            throw new SerializationException("Unexpected type in save data: " + typeName);
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type == typeof(string);
        }
    }

}
