// Inspector helpers: ReadOnlyValueAtribute marks a field the inspector shows but doesn't let edit.
using System;

public static class EditorHelper
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyValueAtribute : Attribute
    {
    }
}
