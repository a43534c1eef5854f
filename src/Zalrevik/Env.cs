/*
 * Gives static access to one shared, lazily built configuration environment for a Unity app. On
 * the first read of sharedInstance, it loads JSON text assets from Resources into property
 * sources, with "default" at the bottom and each active profile stacked above it. After that first
 * build, profile and multiEnabled settings are no longer read, so they must be set before any call
 * to Get, GetProperties or sharedInstance. GetProperties fills a new object's fields that are
 * marked with Value from the same shared lookup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;

namespace Zalrevik {
    public class Env {
        /// <summary>
        /// Chooses the layout at build time. When true, one asset holds every profile. When false,
        /// each profile has its own asset.
        /// </summary>
        public static bool multiEnabled {
            set { _multiEnabled = value; }
            get { return _multiEnabled; }
        }

        /// <summary>
        /// Write-only shortcut that replaces the profile list with a one-element array.
        /// </summary>
        public static string activeProfile { set { activeProfiles = new string[] { value }; } }
        private static string[] _activeProfiles = new string[0];
        private static bool _multiEnabled = true;

        private static IEnvironment _instance;

        public static string[] activeProfiles { get { return _activeProfiles; } set { _activeProfiles = value; } }
        /// <summary>
        /// Built once and never reset, so later changes to activeProfiles or multiEnabled do not
        /// reach an environment that already exists.
        /// </summary>
        public static IEnvironment sharedInstance {
            get {
                if (_instance == null) {
                    _instance = _buildEnv();
                }

                return _instance;
            }
        }
        
        public static string Get(string key) {
            return sharedInstance.GetProperty(key);
        }
        
        /// <summary>
        /// Creates T through Activator, which needs a public parameterless constructor. It then
        /// visits every field (the filter accepts all of them). Fields carrying Value with a
        /// non-null Key get the string from Get, which is null when the key is absent. The field's
        /// type must accept a string, or SetValue throws. Other fields keep the values the
        /// constructor gave them.
        /// </summary>
        public static T GetProperties<T>() {
            var t = typeof(T);
            var config = (T)System.Activator.CreateInstance(t);

            ReflectionUtils.DoWithFields(t, field => {
                var valueAttribute = ReflectionUtils.GetCustomAttribute<Value>(field, false);
                if (valueAttribute != null && valueAttribute.Key != null) {
                    field.SetValue(config, Get(valueAttribute.Key));
                }
            }, field => {
                return true;
            });

            return config;
        }

        /// <summary>
        /// AddFirst puts each newer source in front, and the resolver takes the first match. For
        /// profiles ["dev", "local"] the list ends as [local, dev, default], so a key present in
        /// both dev and local resolves to local's value.
        /// </summary>
        private static AbstractEnvironment _buildEnv() {
            var e = new StandardEnvironment();
            if (_multiEnabled) {
                var dict = _loadAsMultiDictionary("Config/AppMulti");
                var defaultDict = (IDictionary)dict["default"];
                e.propertySources.AddFirst(new MapPropertySource("default", defaultDict));

                foreach (var p in _activeProfiles)
                {
                    // In the combined file, a profile with no section is skipped without warning.
                    if (!dict.Contains(p))
                    {
                        continue;
                    }

                    var profileDict = (IDictionary)dict[p];
                    e.propertySources.AddFirst(new MapPropertySource(p, profileDict));
                }
            } else {
                // Each profile loads its own asset by name. For example, profile "dev" reads
                // Config/App-dev, and the base values come from Config/App-default.
                const string prefix = "Config/App-";

                e.propertySources.AddFirst(new MapPropertySource("default", _loadAsDictionary(prefix + "default")));
                foreach (var p in _activeProfiles) {
                    var profileDict = _loadAsDictionary(prefix + p);
                    e.propertySources.AddFirst(new MapPropertySource(p, profileDict));
                }
            }
            
            // Records every requested profile, including ones skipped for having no section, so
            // ActiveProfiles shows the request rather than what was loaded.
            e.SetActiveProfiles(_activeProfiles);
            
            _dump(e);
            
            return e;
        }

        /// <summary>
        /// Flattens a top-level JSON object into a string-to-string map. Each value is stored as
        /// its ToString text, so numbers and booleans become strings.
        /// </summary>
        private static IDictionary _loadAsDictionary(string path) {
            var json = JsonMapper.ToObject(((Resources.Load(path) as TextAsset)).ToString());
            IDictionary config = new Dictionary<string, string>();
            foreach (var key in json.Keys) {
                config[key] = json[key].ToString();
            }

            return config;
        }
        
        /// <summary>
        /// Reads two levels: each top-level key is a profile name, and its object becomes that
        /// profile's string-to-string map inside the returned map.
        /// </summary>
        private static IDictionary _loadAsMultiDictionary(string path) {
            var json = JsonMapper.ToObject(((Resources.Load(path) as TextAsset)).ToString());
            IDictionary config = new Dictionary<string, object>();
            foreach (var key in json.Keys) {
                var envConfig = json[key];
                IDictionary envProperties = new Dictionary<string, string>();
                config[key] = envProperties;
                foreach (var propertyKey in envConfig.Keys) {
                    envProperties[propertyKey] = envConfig[propertyKey].ToString();
                }
            }

            return config;
        }
        
        
        /// <summary>
        /// Builds a single log entry. First it gives one section per enumerable source. Then it
        /// gives a "result" section with the sorted union of all keys, with duplicates across
        /// sources removed by the set.
        /// </summary>
        private static void _dump(StandardEnvironment env) {
            ISet<string> keys = new HashSet<string>();
            foreach (PropertySource propertySource in env.propertySources) {
                if (propertySource is EnumerablePropertySource) {
                    var propertyNames = ((EnumerablePropertySource)propertySource).GetPropertyNames();
                    CollectionUtils.AddAll(keys, propertyNames);
                }
            }

            var sortedKeys = new List<string>(keys);
            sortedKeys.Sort();

            StringBuilder sb = new StringBuilder();
            sb.Append("[Env] Dump \n");

            sb.AppendFormat("activeProfile: {0} \n", ObjectUtils.NullSafeToString(env.ActiveProfiles, true));

            foreach (PropertySource propertySource in env.propertySources) {
                if (propertySource is EnumerablePropertySource) {
                    sb.AppendFormat("#################  {0} ################# \n", propertySource.Name);
                    var propertyNames = ((EnumerablePropertySource)propertySource).GetPropertyNames();
                    foreach (string property in propertyNames) {
                        // The value printed is the resolved winner from env, not this source's own
                        // entry. So a key overridden by a higher source shows the overriding value
                        // in every section.
                        sb.AppendFormat("{0} = {1}\n", property, env.GetProperty(property));
                    }

                    sb.Append("\n\n");
                }
            }

            sb.Append("#################  result ################# \n");
            foreach (string key in sortedKeys) {
                sb.AppendFormat("{0} = {1}\n", key, env.GetProperty(key));
            }

            sb.Append("\n\n");


            Debug.Log(sb);
        }
    }
}
