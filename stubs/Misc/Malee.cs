// Stand-in for the Malee ReorderableList editor package: ReorderableArray is a plain, serializable list.
using System;
using System.Collections.Generic;

namespace Malee
{
    [Serializable]
    public class ReorderableArray<T> : List<T> { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReorderableAttribute : Attribute { }
}
