/*
 * Parameterless exception that marks a database as illegal; App.Main catches it to show a
 * dedicated error message.
 */
namespace Drabera.Data
{
    using System;
    using System.Runtime.CompilerServices;

    public class IllegalDBException : Exception
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IllegalDBException()
            :base()
        {

        }
    }
}
