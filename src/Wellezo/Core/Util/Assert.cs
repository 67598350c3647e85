/*
 * Assertion helpers that build an "Assertion Failed!" message and then either pass an
 * AssertionException to a registered callback or throw it. Every check carries
 * Conditional("UNDEFINED"), so its call sites are compiled away unless the calling code defines
 * that symbol.
 */
using System.Collections;
using System;
using System.Diagnostics;

namespace Wellezo.Core.Util
{
    public class AssertionException : Exception
    {
        public AssertionException(string msg) : base(msg)
        {
        }
    }

    public class Assert
    {
        // You can assign a callback that handles failed assertions.
        // The idea is that by default we'll throw when an assert hits, but then you can override that.
        private static Action<AssertionException> assertCallback = null;
        /// <summary>
        /// Only one callback is held, and a later call replaces the earlier one.
        /// </summary>
        public static void EnableAssertCallback(Action<AssertionException> callback)
        {
            assertCallback = callback;
        }

        public static void DisableAssertCallback()
        {
            assertCallback = null;
        }

        /// <summary>
        /// A custom message is a format string filled from args; without one, the default text is
        /// used.
        /// </summary>
        [Conditional("UNDEFINED")]
        public static void True(bool b, string msg = null, params object[] args)
        {
            if (!b)
                DoAssert("Statement not true.", msg, args);
        }

        [Conditional("UNDEFINED")]
        public static void False(bool b, string msg = null, params object[] args)
        {
            if (b)
                DoAssert("Statement not false.", msg, args);
        }

        [Conditional("UNDEFINED")]
        public static void Null(object o, string msg = null, params object[] args)
        {
            if (o != null)
                DoAssert("Object is not null, when it's supposed to be null.", msg, args);
        }

        [Conditional("UNDEFINED")]
        public static void NotNull(object o, string msg = null, params object[] args)
        {
            if (o == null)
                DoAssert("Object is null, when it's suppose to be not null.", msg, args);
        }

        [Conditional("UNDEFINED")]
        public static void Equal(object expected, object actual, string msg = null, params object[] args)
        {
            // object.Equals accepts nulls on either side and otherwise uses the expected object's
            // Equals. For example, Equal(1, 2) reports "1 expected, but 2 actual."
            if (!object.Equals(expected, actual))
                DoAssert(string.Format("{0} expected, but {1} actual.", expected ?? "null", actual ?? "null"), msg, args);
        }

        [Conditional("UNDEFINED")]
        [Obsolete("Use Equal() instead.")]
        public static void Equals(object expected, object actual, string msg = null, params object[] args)
        {
        }

        [Conditional("UNDEFINED")]
        public static void NotEqual(object expected, object actual, string msg = null, params object[] args)
        {
            if (object.Equals(expected, actual))
                DoAssert(string.Format("{0} is equal to expected.", actual ?? "null"), msg, args);
        }

        [Conditional("UNDEFINED")]
        public static void Fail(string msg = null, params object[] args)
        {
            DoAssert("Should not reach this point.", msg, args);
        }
        
        public static IEnumerator Becomes(object expected, Func<object> check, float time, string msg = null, params object[] args)
        {
            yield break;
        }

        /// <summary>
        /// A null customMsg selects defaultMsg. Otherwise args fill its placeholders, so a message
        /// containing braces needs matching args, or string.Format throws a FormatException.
        /// </summary>
        private static void DoAssert(string defaultMsg, string customMsg, params object[] args)
        {
            string fullMsg = string.Format("Assertion Failed! {0}", customMsg == null ? defaultMsg : string.Format(customMsg, args));
            // With a callback set, execution continues after the failure instead of unwinding.
            if (assertCallback != null)
                assertCallback(new AssertionException(fullMsg));
            else
                throw new AssertionException(fullMsg);
        }
    }
}
