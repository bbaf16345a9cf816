// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass: there is no Android (Java VM) here, so they
// throw, and the game's own catch blocks and fallbacks run.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Throws for any class name, unlike Unity on an Android device, where this constructor
        /// creates the Java object through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            throw NoJava(className);
        }

        protected AndroidJavaObject(string className, bool isClass)
        {
            throw NoJava(className);
        }

        static Exception NoJava(string className)
        {
            return new Exception("AndroidJavaObject: no Java VM on this platform (" + className + ")");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public void Call(string methodName, params object[] args) { throw NoJava(methodName); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { throw NoJava(methodName); }
        public FieldType Get<FieldType>(string fieldName) { throw NoJava(fieldName); }
        public FieldType GetStatic<FieldType>(string fieldName) { throw NoJava(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
