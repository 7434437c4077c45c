/*
 * Debug-only hooks for assertions, garbage-collection watching and profiling. Every method carries
 * the Conditional attribute, so a call is compiled into the caller only when the caller's build
 * defines the named symbol. When the symbol is missing, the whole call is left out, including the
 * evaluation of its arguments, so arguments must not carry side effects the program relies on.
 */
namespace Briletro
{
    using System;
    using System.Diagnostics;

    public static class Assert
    {
        [Conditional("ASSERT_ENABLED")]
        public static void IsTrue(bool condition, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsTrue(bool condition) { }

        [Conditional("ASSERT_ENABLED")]
        public static void IsFalse(bool condition, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsFalse(bool condition) { }

        [Conditional("ASSERT_ENABLED")]
        public static void IsNull(object value, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsNull(object value) { }

        [Conditional("ASSERT_ENABLED")]
        public static void IsNotNull(object value, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsNotNull(object value) { }

        /// <summary>
        /// AreSame and AreNotSame take object parameters, so value types passed here are boxed at
        /// each call that is compiled in.
        /// </summary>
        [Conditional("ASSERT_ENABLED")]
        public static void AreSame(object expected, object actual, string message)
        {
        }

        [Conditional("ASSERT_ENABLED")]
        public static void AreSame(object expected, object actual) { }

        [Conditional("ASSERT_ENABLED")]
        public static void AreNotSame(object notExpected, object actual, string message)
        {
        }
        [Conditional("ASSERT_ENABLED")]
        public static void AreNotSame(object notExpected, object actual) { }

        /// <summary>
        /// AreEqual and AreNotEqual are generic, so both arguments share one type T inferred at the
        /// call site, and value types are not boxed.
        /// </summary>
        [Conditional("ASSERT_ENABLED")]
        public static void AreEqual<T>(T expected, T actual, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void AreEqual<T>(T expected, T actual) { }

        [Conditional("ASSERT_ENABLED")]
        public static void AreNotEqual<T>(T notExpected, T actual, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void AreNotEqual<T>(T notExpected, T actual) { }

        [Conditional("ASSERT_ENABLED")]
        public static void IsInstanceOfType(object value, Type expectedType, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsInstanceOfType(object value, Type expectedType) { }

        [Conditional("ASSERT_ENABLED")]
        public static void IsNotInstanceOfType(object value, Type wrongType, string message) { }
        [Conditional("ASSERT_ENABLED")]
        public static void IsNotInstanceOfType(object value, Type wrongType) { }

        [Conditional("ASSERT_ENABLED")]
        public static void Fail() { }
        [Conditional("ASSERT_ENABLED")]
        public static void Fail(string message) { }


        /// <summary>
        /// Failed is private and also conditional, so calls to it from inside this class are
        /// dropped under the same symbol rule as the public checks.
        /// </summary>
        [Conditional("ASSERT_ENABLED")]
        private static void Failed(string assertName, string message) { }
    }

    public static class DebugGCWatcher
    {
        /// <summary>
        /// Register and Update depend on GC_CHECK_ENABLED rather than ASSERT_ENABLED, so GC
        /// watching can be switched on apart from assertions.
        /// </summary>
        [Conditional("GC_CHECK_ENABLED")]
        public static void Register(object key) { }
        [Conditional("GC_CHECK_ENABLED")]
        public static void Update() { }
    }

    public static class DebugProfiler
    {
        /// <summary>
        /// The profiler methods use _DEBUG, a third symbol separate from the two above.
        /// </summary>
        [Conditional("_DEBUG")]
        public static void Start() { }

        [Conditional("_DEBUG")]
        public static void Begin(string eventId) { }

        [Conditional("_DEBUG")]
        public static void End() { }
    }
}
