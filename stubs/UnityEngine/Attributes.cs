// Stand-in for Unity's editor and serialization attributes; they only mark code.
using System;

namespace UnityEngine {
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute {
        public AddComponentMenu(string p_menu, int p_order = 0) { }
    }

    // GameObject.AddComponent adds the required component first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public Type m_Type0;

        /// <summary>
        /// Only a one-type constructor exists here. Unity's RequireComponent also takes two or
        /// three types.
        /// </summary>
        public RequireComponent(Type p_type) {
            m_Type0 = p_type;
        }
    }

    // The scripts also put it on methods.
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization {
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute {
        public string oldName { get; }

        public FormerlySerializedAsAttribute(string p_oldName) {
            oldName = p_oldName;
        }
    }
}
