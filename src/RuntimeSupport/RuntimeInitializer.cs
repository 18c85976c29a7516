/*
 * Declares an internal class whose static method, instance constructor and static constructor all
 * have empty bodies and are marked NoInlining.
 */
namespace RuntimeSupport {
    internal class RuntimeInitializer {
        static bool initialized;
        
        /// <summary>
        /// NoInlining makes the JIT keep each call to this empty method as a separate call instead
        /// of folding it into the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize() {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RuntimeInitializer() {
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static RuntimeInitializer() {
        }
    }
}
