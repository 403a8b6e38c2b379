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
			var rValue = new List<MemberInfo>();
			for(Type t = p_type; t != null && t != typeof(object); t = t.BaseType) {
				var own = new List<MemberInfo>();
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) { own.Add(f); }
				}
				rValue.InsertRange(0, own);
			}
			return rValue;
		}
		protected override JsonProperty CreateProperty(MemberInfo p_member, MemberSerialization p_ms) {
			JsonProperty p = base.CreateProperty(p_member, p_ms);
			p.Readable = p.Writable = true;
			return p;
		}
	}

	static readonly JsonSerializerSettings _settings = new JsonSerializerSettings {
		ContractResolver = new FieldResolver(), ObjectCreationHandling = ObjectCreationHandling.Replace
	};

	public static string ToJson(object p_object, bool p_pretty = false) {
		return JsonConvert.SerializeObject(p_object, p_pretty ? Formatting.Indented : Formatting.None, _settings);
	}
	public static T FromJson<T>(string p_json) { return JsonConvert.DeserializeObject<T>(p_json, _settings); }
	public static void FromJsonOverwrite(string p_json, object p_object) { JsonConvert.PopulateObject(p_json, p_object, _settings); }
}
}
