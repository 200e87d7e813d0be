// Stand-in for UnityScript's runtime (UnityScript.Lang), which the decompiled scripts call to loop
// over a GameObject's or Transform's children.
using System.Collections;
using UnityEngine;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj)
        {
            return ((IEnumerable)(obj is GameObject g ? g.transform : obj)).GetEnumerator();
        }

        // Writes a changed value-type item back into its collection; a reference item needs nothing.
        public static void Update(IEnumerator e, object item) { }
    }
}
