using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Keeps the save models: one XML file per model type, persistentDataPath/TypeName.xml,
/// written with XmlSerializer. Each model is read from disk once and then served from the cache.
/// </summary>
public class OGDatastore : Singleton<OGDatastore> {

    private readonly Dictionary<Type, object> m_models = new Dictionary<Type, object>();
    private GameDb m_gameDb;

    private bool m_logEnabled;
    public bool LogEnabled {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public GameDb GameDb {
        get { return m_gameDb; }
    }

    #region Public Methods
    /// <summary>
    /// Loads the game db, or creates it when there is no file yet. A created one is virgin (the
    /// field's default), so OGEngineDmz.InitGameDb takes the new-user path; InitGameDb then clears
    /// the flag and saves.
    /// </summary>
    public void Init() {
        m_gameDb = GetModel<GameDb>();
    }

    public void SaveGameDbToDisk() {
        SaveModelToDisk<GameDb>();
    }

    public T GetModel<T>() where T : new() {
        object model;
        if (!m_models.TryGetValue(typeof(T), out model)) {
            model = LoadFromDisk(typeof(T));
            if (model == null) {
                model = new T();
            }
            m_models[typeof(T)] = model;
        }
        return (T)model;
    }

    public void SaveModelToDisk<T>() {
        object model;
        if (m_models.TryGetValue(typeof(T), out model)) {
            WriteToDisk(typeof(T), model);
        } else {
            Debug.LogWarning("[ OGDatastore ] " + typeof(T).Name + " is not loaded, nothing to save.");
        }
    }
    #endregion

    #region Disk
    private static string PathOf(Type type) {
        return Path.Combine(Application.persistentDataPath, type.Name + ".xml");
    }

    /// <summary>
    /// Returns null when there is no file, or when it cannot be read (logged as an error).
    /// </summary>
    private object LoadFromDisk(Type type) {
        string path = PathOf(type);
        if (!File.Exists(path)) {
            if (LogEnabled)
                Debug.Log("[ OGDatastore ] No file for " + type.Name + ", created a new one.");
            return null;
        }
        try {
            using (var reader = new StreamReader(path)) {
                object model = new XmlSerializer(type).Deserialize(reader);
                if (LogEnabled)
                    Debug.Log("[ OGDatastore ] Loaded " + path);
                return model;
            }
        } catch (Exception ex) {
            Debug.LogError("[ OGDatastore ] Cannot read " + path + ": " + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Writes to a temporary file first, so an interrupted write leaves the previous save intact.
    /// </summary>
    private void WriteToDisk(Type type, object model) {
        string path = PathOf(type);
        string tempPath = path + ".tmp";
        using (var writer = new StreamWriter(tempPath)) {
            new XmlSerializer(type).Serialize(writer, model);
        }
        File.Move(tempPath, path, true);
        if (LogEnabled)
            Debug.Log("[ OGDatastore ] Saved " + path);
    }
    #endregion

    #region OGEngine
    public void _OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            foreach (var pair in m_models) {
                WriteToDisk(pair.Key, pair.Value);
            }
        }
    }
    #endregion

    #region Backdoor
    public void _PrintModelFromCache<T>() {
        object model;
        if (m_models.TryGetValue(typeof(T), out model)) {
            using (var writer = new StringWriter()) {
                new XmlSerializer(typeof(T)).Serialize(writer, model);
                Debug.Log("[ OGDatastore ] " + typeof(T).Name + ":\n" + writer.ToString());
            }
        } else {
            Debug.Log("[ OGDatastore ] " + typeof(T).Name + " is not in the cache.");
        }
    }

    public void _RegisterBackdoor() {
        OG.Backdoor.AddTitle("[ OGDatastore ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate {
            OG.Datastore.LogEnabled = !OG.Datastore.LogEnabled;
            OGUtil.SendStatusToBackdoor("OGDatastore Log Enabled = " + OG.Datastore.LogEnabled);
        });
    }
    #endregion
}
