// Stand-in for UnityEngine.SystemLanguage, RuntimePlatform and the Android bridge (compiles only; never called here).
using System;

namespace UnityEngine {
    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public class AndroidJavaObject {
        public AndroidJavaObject(string p_className, params object[] p_args) { throw new NotSupportedException("Android only"); }
        protected AndroidJavaObject() { }
        public T Call<T>(string p_method, params object[] p_args) { throw new NotSupportedException("Android only"); }
        public T GetStatic<T>(string p_field) { throw new NotSupportedException("Android only"); }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string p_className) { throw new NotSupportedException("Android only"); }
    }
}
