/*
 * Static null checks. The parameter is typed object, so a destroyed Unity object still counts as
 * not null.
 */
using UnityEngine;

namespace PririTo
{
    public class UnityUtils
    {
        public static bool NotNull(object obj)
        {
            return obj != null;
        }

        public static bool IsNull(object obj)
        {
            return obj == null;
        }


    }
}
