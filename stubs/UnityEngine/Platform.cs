// Stand-in for UnityEngine.SystemLanguage, RuntimePlatform and the Android bridge (compiles only; never called here).
using System;

namespace UnityEngine {
    // The values the scripts and tests name, with Unity's numbers.
    public enum SystemLanguage { English = 10, French = 14, Unknown = 42 }

    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public class AndroidJavaObject {
        protected AndroidJavaObject() { }

        public T Call<T>(string p_method, params object[] p_args) {
            throw new NotSupportedException("Android only");
        }

        public T GetStatic<T>(string p_field) {
            throw new NotSupportedException("Android only");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string p_className) {
            throw new NotSupportedException("Android only");
        }
    }
}
