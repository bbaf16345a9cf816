// Stand-in for UnitySerializer's (whydoidoit) JSON API: the work is handed to Newtonsoft.Json. Saved are public
// fields and public read-write properties, except members marked [DoNotSerialize]; readonly fields are written
// but not read back; reading into an object replaces its members' values (lists and dictionaries included).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Serialization
{
    public static class UnitySerializer
    {
        sealed class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                foreach (FieldInfo f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (!f.IsDefined(typeof(DoNotSerialize), true))
                        members.Add(f);
                foreach (PropertyInfo p in objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    if (p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                        && !p.IsDefined(typeof(DoNotSerialize), true))
                        members.Add(p);
                return members;
            }
        }

        static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string JSONSerialize(object item)
        {
            return JsonConvert.SerializeObject(item, s_settings);
        }

        public static void JSONDeserializeInto(string json, object target)
        {
            JsonConvert.PopulateObject(json, target, s_settings);
        }
    }
}
