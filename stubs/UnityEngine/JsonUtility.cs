// Stand-in for UnityEngine.JsonUtility, through Newtonsoft.Json: fields only (public or [SerializeField], not [NonSerialized]), as Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
    public static class JsonUtility {
        class FieldResolver : DefaultContractResolver {
            protected override List<MemberInfo> GetSerializableMembers(Type p_type) {
                var members = new List<MemberInfo>();
                // Base class fields first.
                for(Type t = p_type; t != null && t != typeof(object); t = t.BaseType) {
                    var own = new List<MemberInfo>();
                    foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Field types and readonly are not checked here: Newtonsoft writes
                        // readonly fields, dictionaries and fields of classes without
                        // [Serializable], all of which Unity's JsonUtility skips.
                        if((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) {
                            own.Add(f);
                        }
                    }
                    members.InsertRange(0, own);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo p_member, MemberSerialization p_serialization) {
                JsonProperty property = base.CreateProperty(p_member, p_serialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        static readonly JsonSerializerSettings _settings = new JsonSerializerSettings {
            ContractResolver = new FieldResolver(), ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object p_object) => JsonConvert.SerializeObject(p_object, Formatting.None, _settings);
        public static void FromJsonOverwrite(string p_json, object p_object) => JsonConvert.PopulateObject(p_json, p_object, _settings);
    }
}
