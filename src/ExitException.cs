/*
 * Declares a parameterless exception type that carries no message or extra data.
 */
using System;

namespace StopMusic
{
    public class ExitException : Exception
    {
        public ExitException()
            : base()
        {
        }
    }
}
