// Stand-in for the phone's Java side (AndroidJavaObject, AndroidJavaClass). There is no Java here:
// each object keeps the calls made on it; a call that returns an object returns a new stand-in
// named after the method and holding its arguments; GetStatic keeps one value per class and field.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> statics = new Dictionary<string, object>();

        public readonly string className;
        public readonly object[] args;
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) { calls.Add(new KeyValuePair<string, object[]>(methodName, args)); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return (ReturnType)(object)new AndroidJavaObject(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Call<ReturnType>(methodName, args); }

        /// <summary>A string field reads as its own name; an object field is a stand-in object.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            string key = className + "." + fieldName;
            if (!statics.ContainsKey(key)) statics[key] = typeof(FieldType) == typeof(string) ? (object)fieldName : new AndroidJavaObject(key);
            return (FieldType)statics[key];
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
