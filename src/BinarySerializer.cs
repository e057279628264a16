/*
 * Saves and loads four kinds of game state (music settings, player, enemies and graphics), each as
 * one BinaryFormatter stream in its own fixed file under Application.dataPath with the shared
 * endPath extension. The Serialize methods write their object straight to the file, while every
 * Deserialize method reads back through SaveBinder, so types are checked on reading, not writing.
 * When a file is missing, the settings, player and enemy loaders log a message and return a new
 * default object, but the graphics loader returns null. Restore overwrites the settings file with
 * defaults and hands that object back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Assets.BinarySerializer.ModelsSave;
using Assets.Characters.Player;

using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class BinarySerializer
{
    /// <summary>
    /// Extension appended to every save path; changing it means existing saves are no longer found,
    /// since loaders only look for files ending in it.
    /// </summary>
    private const string endPath = ".dll2";

    /// <summary>
    /// Lets a save file build only the save models, enums, primitives and the lists, dictionaries
    /// and tuples of them, so an altered file cannot create any other type while loading.
    /// </summary>
    private class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Exact non-generic classes allowed; a new save model, or a new class type stored inside
        /// one, must be added here or its file fails to load with a SerializationException.
        /// </summary>
        private static readonly Type[] models = { typeof(GameData), typeof(DataPlayerSerializer), typeof(DataEnemySerialized),
            typeof(DataEnemySerialized.DataEnemy), typeof(DataGraphicsSerializer) };
        /// <summary>
        /// Open generic definitions allowed as containers; a closed type built from one passes only
        /// if each of its type arguments also passes IsSaveType.
        /// </summary>
        private static readonly Type[] containers = { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>),
            typeof(ValueTuple<,>), typeof(ValueTuple<,,>) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, which IsSaveType rejects, so
            // unknown names end in the same exception as disallowed ones.
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (!IsSaveType(type))
            {
                throw new SerializationException("Недопустимый тип в сохранении: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Recursive check; for example, the List&lt;(int,int)&gt; in DataEnemy passes because
        /// List&lt;&gt; is in containers, its argument ValueTuple&lt;int,int&gt; matches
        /// ValueTuple&lt;,&gt;, and int is primitive.
        /// </summary>
        private static bool IsSaveType(Type type)
        {
            if (type == null) return false;
            // Arrays are judged by their element type, so int[] passes and an array of a
            // disallowed class fails.
            if (type.IsArray) return IsSaveType(type.GetElementType());
            if (type.IsGenericType)
            {
                // A dictionary's default comparer derives from EqualityComparer<T>.
                var container = containers.Contains(type.GetGenericTypeDefinition())
                    || type.BaseType?.IsGenericType == true && type.BaseType.GetGenericTypeDefinition() == typeof(EqualityComparer<>);
                return container && type.GetGenericArguments().All(IsSaveType);
            }
            // Non-generic leaf: primitives, any enum type, string, or one of the listed models.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || models.Contains(type);
        }
    }
    public static void Serialize(GameData data)
    {
        // Fixed name, so each call writes to the same single settings file.
        var path = Application.dataPath + "/09B475A0D26C4516F41904BC66BC9EC9" + endPath;
        using (var writerRelease = new FileStream(path, FileMode.OpenOrCreate))
        {
            var binFormat = new BinaryFormatter();
            binFormat.Serialize(writerRelease, data);
        }
    }

    public static GameData Deserialize()
    {
        var path = Application.dataPath + "/09B475A0D26C4516F41904BC66BC9EC9" + endPath;
        GameData dataDefault;
        if (File.Exists(path))
        {
            using (var readerRelease = new FileStream(path, FileMode.Open))
            {
                // The cast throws InvalidCastException if the file holds an allowed type other
                // than GameData.
                var binFormat = new BinaryFormatter { Binder = new SaveBinder() };
                dataDefault = (GameData)binFormat.Deserialize(readerRelease);
            }
        }
        else
        {
            // A missing file is not an error: the caller gets the GameData defaults, volume 0.15
            // and pitch 1.
            GameData data = new GameData();
            Debug.Log("Нет файла DeserializeSettings");
            return data;
        }
        return dataDefault;
    }

    public static GameData Restore()
    {
        var path = Application.dataPath + "/09B475A0D26C4516F41904BC66BC9EC9" + endPath;
        using (var writerRelease = new FileStream(path, FileMode.OpenOrCreate))
        {
            var binFormat = new BinaryFormatter();
            GameData data = new GameData();
            
            // These equal the property initializers in GameData, so a restored file loads the same
            // values as a freshly created object.
            data.MusicVolume = 0.15f;
            data.MusicPitch = 1;
            data.MusicStereo = 0;
            data.MusicBlend = 0;
            
            binFormat.Serialize(writerRelease, data);
            // Returned so the caller can push the defaults into the UI without reading the file
            // again.
            return data;
        }
    }
    // ---------------------  PLAYER ------------------  //
    public static void SerializePlayer(DataPlayerSerializer data)
    {
        var path = Application.dataPath + "/C199DEFEE8944EA88CFA66F876D5C7CF" + endPath;
        using (var writerRelease = new FileStream(path, FileMode.OpenOrCreate))
        {
            var binFormat = new BinaryFormatter();
            binFormat.Serialize(writerRelease, data);
        }
    }

     public static DataPlayerSerializer DeserializePlayer()
    {
        var path = Application.dataPath + "/C199DEFEE8944EA88CFA66F876D5C7CF" + endPath;
        DataPlayerSerializer dataDefault;
        if (File.Exists(path))
        {
            using (var readerRelease = new FileStream(path, FileMode.Open))
            {
                var binFormat = new BinaryFormatter { Binder = new SaveBinder() };
                dataDefault = (DataPlayerSerializer)binFormat.Deserialize(readerRelease);
            }
        }
        else
        {
            DataPlayerSerializer data = new DataPlayerSerializer();
            Debug.Log("Нет файла DeserializePlayer");
            return data;
        }
        return dataDefault;
    }

    // ---------------------  Enemy ------------------  //
    public static void SerializeEnemy(DataEnemySerialized data)
    {
        var path = Application.dataPath + "/9fb32941ee9242cd8f8b0637184263fa" + endPath;
        using (var writerRelease = new FileStream(path, FileMode.OpenOrCreate))
        {
            var binFormat = new BinaryFormatter();
            binFormat.Serialize(writerRelease, data);
        }
    }

     public static DataEnemySerialized DeserializeEnemy()
    {
        var path = Application.dataPath + "/9fb32941ee9242cd8f8b0637184263fa" + endPath;
        DataEnemySerialized dataDefault;
        if (File.Exists(path))
        {
            using (var readerRelease = new FileStream(path, FileMode.Open))
            {
                var binFormat = new BinaryFormatter { Binder = new SaveBinder() };
                dataDefault = (DataEnemySerialized)binFormat.Deserialize(readerRelease);
            }
        }
        else
        {
            DataEnemySerialized data = new DataEnemySerialized();
            Debug.Log("Нет файла DeserializeEnemy");
            return data;
        }
        return dataDefault;
    }

    // ---------------------  КАРТИНКИ ------------------  //
    public static void SerializeGraphics(DataGraphicsSerializer data)
    {
        var path = Application.dataPath + "/9eb32941ee9242cd8f8b0637184263fa" + endPath;
        using (var writerRelease = new FileStream(path, FileMode.OpenOrCreate))
        {
            var binFormat = new BinaryFormatter();
            binFormat.Serialize(writerRelease, data);
        }
    }

     public static DataGraphicsSerializer DeserializeGraphics()
    {
        var path = Application.dataPath + "/9eb32941ee9242cd8f8b0637184263fa" + endPath;
        DataGraphicsSerializer dataDefault;
        if (File.Exists(path))
        {
            using (var readerRelease = new FileStream(path, FileMode.Open))
            {
                var binFormat = new BinaryFormatter { Binder = new SaveBinder() };
                dataDefault = (DataGraphicsSerializer)binFormat.Deserialize(readerRelease);
            }
        }
        else
        {
            // Unlike the other loaders, a missing graphics file yields null, so callers must check
            // for it before use.
            return null;
        }
        return dataDefault;
    }
    
}
