// Stand-in for Boo's runtime (Boo.Lang.Runtime), which NuGet does not serve: value coercion only.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static object Coerce(object value, Type toType)
        {
            return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }
    }
}
