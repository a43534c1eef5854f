/*
 * Keeps two arena values on the device as one JSON string under a fixed PlayerPrefs key: the id of
 * the last defense record announced and a ticket ready time. The model is loaded lazily on the
 * first read or write, and every property set rewrites the whole JSON.
 */
using System;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;
using LitJson;

namespace RedArena
{
    public class ArenaDataStore
    {
        private const string PREF_KEY = "RedArena.ArenaDataStore";

        private SerializableDataModel dataModel;
        
        private class SerializableDataModel
        {
            public string f1 { get; set; }
            public DateTime f2 { get; set; } = DateTime.MinValue;
        }

        public string lastNoticeRecordId
        {
            get { return source.f1; }
            set { ModifyValue(() => { source.f1 = value; }); }
        }
        
        public DateTime addTicketReadyTime
        {
            get { return source.f2; }
            set { ModifyValue(() => { source.f2 = value; }); }
        }

        private SerializableDataModel source
        {
            get
            {
                if (dataModel == null)
                {
                    dataModel = DeserializeDataModel();
                }
                return dataModel;
            }
        }

        /// <summary>
        /// The setter runs through source first, which guarantees dataModel is loaded before
        /// SaveDataToPlayerPrefs serializes it.
        /// </summary>
        private void ModifyValue(Action action)
        {
            action();
            SaveDataToPlayerPrefs();
        }

        private void SaveDataToPlayerPrefs()
        {
           PlayerPrefs.SetString(PREF_KEY, JsonMapper.ToJson(dataModel));
        }
        
        private SerializableDataModel DeserializeDataModel()
        {
            SerializableDataModel model = null;
            try
            {
                model = JsonMapper.ToObject<SerializableDataModel>(PlayerPrefs.GetString(PREF_KEY));
            }
            catch (Exception)
            {
                model = null;
            }

            // A missing key, JSON that fails to parse or a null result all fall back to a fresh
            // model with f1 null and f2 DateTime.MinValue.
            if (model == null)
            {
                model = new SerializableDataModel();
            }

            return model;
        }
    }
}
