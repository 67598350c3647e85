using System;
using System.Collections.Generic;
using UnityEngine;
using Wellezo.Core.JsonUtil;
using Wellezo.Core.Util;

namespace Wellezo.Core.UnityUtil
{
    /// <summary>
    /// Immutable snapshot of one plugin response. Data and Error may each be null.
    /// </summary>
    public class PluginCallbackResult
    {
        public string CallbackId { get; private set; }
        public string Data { get; private set; }
        public string Error { get; private set; }
        
        public PluginCallbackResult(string callbackId, string data, string error = null)
        {
            this.CallbackId = callbackId;
            this.Data = data;
            this.Error = error;
        }
    }
    
	/// <summary>
    /// Defines a class that is responsible for passing data back from a plugin (DLL) to unity code.
    /// Register a callback with a corresponding id. When a plugin is finished executing it should send a message to the
    /// PluginCallbackBridge game object's InvokeCallback method with some data packaged as a JSON string.
    /// </summary>
    public class PluginCallbackBridge : MonoBehaviour
    {
        // The callback id is the string id used to identify a specific callback from a dictionary
        private struct PluginCallback
        {
            public bool DontUnregisterOnCallback;
            public Action<PluginCallbackResult> Callback;
        }

        private static PluginCallbackBridge instance;
        private Dictionary<string, PluginCallback> callbacks = new Dictionary<string, PluginCallback>();
        private int callbackIndex = 0;
        
        /// <summary>
        /// Lazily creates the bridge so callers never need one placed in a scene. Native code can
        /// only reach the bridge by object name, so it must exist before any plugin replies.
        /// </summary>
        private static PluginCallbackBridge Instance {
            get
            {    
                // Ensure that there is always a PluginCallbackBridge object created.
                if (instance == null)
                {
                    GameObject gameObject = new GameObject();
                    
                    // AddComponent runs Awake immediately, which assigns instance and sets the
                    // object name before this assignment repeats it.
                    instance = gameObject.AddComponent<PluginCallbackBridge>();
                    
                    // Setting the hideFlags makes this game object un-savable to a scene. This can help prevent accidental garbage left over on a scene.
                    DontDestroyOnLoad(instance);
                    // HideAndDontSave keeps the object out of the hierarchy and out of saved
                    // scenes.
                    instance.hideFlags = HideFlags.HideAndDontSave;
                }
                
                return instance;
            }
        }

        private void Awake()
        {
            // A second bridge destroys its whole game object, so only the first one receives
            // plugin messages.
            if (instance != null)
            {
                Debug.LogWarning("There should only be one instance of PluginCallbackBridge. Removing this one.");
                Destroy(this.gameObject);
            }
            else
            {
                instance = this;
                // Native code addresses messages by this exact name, so changing it breaks every
                // plugin reply.
                name = "PluginCallbackBridge"; // explicitly set name so there is no syntax mistakes when using plugins
            }
        }
        
        private void OnDestroy()
        {
        	// Clearing the static lets the next Instance access build a fresh bridge. Callbacks
        	// registered on the destroyed one are lost with it. A destroyed duplicate leaves the
        	// first bridge in place.
        	if (instance == this)
        		instance = null;
        }
        
        /* Registers a callback.
        * 
        * @param callback A function accepting a PluginCallbackResult as a parameter.
        * @param dontUnregisterOnCallback By default callbacks are unregistered once the callback function is called. Set true to leave callback registered after first call.
        * 
        * @return callback ID
        */
        public static string RegisterCallback(Action<PluginCallbackResult> callback, bool dontUnregisterOnCallback = false)
        {
            // Ids are sequential integers as strings: "1", "2", and so on. Dictionary.Add would
            // throw on a duplicate. A recreated bridge restarts at "1".
            PluginCallbackBridge.Instance.callbackIndex++;
            
            string callbackId = PluginCallbackBridge.Instance.callbackIndex.ToString();
            PluginCallbackBridge.Instance.callbacks.Add(callbackId, new PluginCallback() { DontUnregisterOnCallback = dontUnregisterOnCallback, Callback = callback });
            
            return callbackId;
        }
        
        /// <summary>
        /// Unregisters a callback from the plugin callback dictionary.
        /// </summary>
        /// <param name="callbackId">The callback identifier.</param>
        public static bool UnregisterCallback(string callbackId)
        {
            bool success = PluginCallbackBridge.Instance.callbacks.Remove(callbackId);
            
            if (!success)
            {
                Debug.LogWarning("The callback identified by " + callbackId + " was not found. Did not remove anything.");
            }
            
            return success;
        }
        
        /* Invokes a callback by passing the JSON parsed data to a registered callback. If the callback is done only once, unregisters the callback.
        * 
        * @param rawResponse A JSON encoded string with callbackId, data and error properties.
        */
        private void InvokeCallback(String rawResponse)
        {
            // Reached only by message from native code; nothing in C# calls it. Expects a JSON
            // object such as {"callbackId":"3","data":"...","error":null}.
            var response = Json.Deserialize(rawResponse) as Dictionary<string, object>;
            // A response without callbackId throws here, and no callback runs.
            var callbackId = CollectionsUtil.GetStringOrThrow(response, "callbackId");
            var data = CollectionsUtil.GetString(response, "data");
            var error = CollectionsUtil.GetString(response, "error");
            
            PluginCallback callbackEntry;
            
            if (callbacks.TryGetValue(callbackId, out callbackEntry))
            {
                // The callback runs before removal. If it throws, a one-shot entry stays
                // registered.
                callbackEntry.Callback(new PluginCallbackResult(callbackId, data, error));
                
                if (!callbackEntry.DontUnregisterOnCallback)
                {
                    callbacks.Remove(callbackId);
                }
            }
            else
            {
                // A late or duplicate reply for an already-removed id only logs; it never throws.
                Debug.LogWarning("Callback with ID " + callbackId + " cannot be found. This may have been unregistered purposely, but notifying just in case not. Called with data: " + data + ", error: " + error);
            }
        }
    }
}
