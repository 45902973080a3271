// Stand-in for Odin Inspector (Sirenix.OdinInspector): its attributes only shape the editor, so
// here they have no effect at run time. Not Odin's code.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : ScriptableObject
    {
    }

    public sealed class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title)
        {
        }
    }

    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name)
        {
        }
    }

    public sealed class DisableInEditorModeAttribute : Attribute
    {
    }

    public sealed class DisableInPlayModeAttribute : Attribute
    {
    }

    public sealed class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition)
        {
        }
    }

    public sealed class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, object optionalValue)
        {
        }
    }
}
